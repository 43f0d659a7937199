/*
 * Builds SQL Server query text for a work-check report over daily call-on records, a list and
 * count of check definitions, and the statement pair that records a user's login. Each query
 * builder branches on the role code. It narrows rows to the user's office, area or business branch
 * by adding an equality test to one inner join's ON clause. The roles 17, 1, 20 and 27, and any
 * unmatched code, get no such test. Every user value passes through EscapeSqlValue before it is
 * placed between single quotes. The builders only return strings and run nothing, so executing
 * them and adding conditions after the trailing "where 1=1" is left to the caller.
 */
using System;
using System.Collections;
using System.Text;

using RalsaTec;


namespace RalsaTec
{
    public partial class PowerCommon
    {
        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        private static string EscapeSqlValue(string value)
        {
            // Doubling each single quote keeps the value inside one T-SQL string literal: "ab'c"
            // becomes "ab''c", which the server reads back as ab'c. A null input returns null, and
            // C# string concatenation treats null as empty, so the callers then emit '' as the
            // compared literal.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 获取工作检查表SQL语句
        /// <summary>
        /// 获取工作检查表SQL语句
        /// </summary>
        /// <param name="roleCode">角色</param>
        /// <param name="userAreaCode">区域编码</param>
        /// <param name="userIncCode">战区编码</param>
        /// <param name="userBusLe">商分编码</param>     
        /// <param name="userOffice">局点编码</param> 
        public static string getWorkCheckQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Each branch appends one complete statement in order, so the builder holds exactly
            // one SELECT when ToString runs.
            StringBuilder strSql = new StringBuilder();

            //主管局领导默认查看局点
            if (roleCode == "13")
            {
                // rowindex numbers the result rows 1, 2, 3 in telname order, and the server picks
                // the order among rows with equal telname. The CASE keeps a zero shldCount from
                // reaching the division. In this method it yields '0%' for roles 13 and 14 and ''
                // in the other branches. Otherwise T-SQL STR turns the product into right-aligned
                // text of width 10 with no decimals, and '%' is appended.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '0%' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                // Each call-on row fans out into one row per protocol-middle record linked by
                // bdaily_callon_id. Because the join is inner, a call-on with no such record drops
                // out of the report.
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                // A terminal linked to two protocol codes in this middle table yields every
                // product line twice, once per protocol, with the same trtCount, shldCount and
                // realCount on each copy.
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                // The line-terminal and line joins only serve to reach the office. A terminal on
                // two lines under the same office appears once per line.
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                // Placing the office test in the ON clause of an inner join removes non-matching
                // rows just as a WHERE test would. Only rows whose line belongs to userOffice
                // survive.
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode and tn.ofcCode='" + EscapeSqlValue(userOffice) + "'");
                // "where 1=1" is always true, so further conditions can be appended as " and ..."
                // without checking whether a WHERE already exists.
                strSql.Append("  where 1=1 ");
            }
            //商分管理员默认查看区域
            else if (roleCode == "14")
            {
                // This branch uses the same select list as role 13, including the '0%' text for a
                // zero shldCount.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '0%' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                // For this role, as for 13 and 12, the office is reached through the line's office
                // code (tm.ofcCode).
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode ");
                // The area filter sits one join further out than role 13's office filter. Any
                // office whose areacode equals userAreaCode qualifies, so every office and line in
                // that area is included.
                strSql.Append(" inner join  t_b_area ta on tn.areacode=ta.areacode and ta.areacode='" + EscapeSqlValue(userAreaCode) + "'");
                strSql.Append("  where 1=1 ");
            }
            //管理员和代理商管理员默认查看所在商分管理以及下属区域以及局点
            else if (roleCode == "15" || roleCode == "16")
            {
                // From this branch on, a zero shldCount yields an empty string rather than '0%'.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode ");
                // The area itself is not filtered here; the restriction comes from the
                // business-branch join that follows.
                strSql.Append(" inner join  t_b_area ta on tn.areacode=ta.areacode ");
                // This branch joins through the business-branch table. A row stays only if its
                // area's BusLeCode is the user's.
                strSql.Append(" inner join t_b_businesssalle tp on ta.BusLeCode=tp.BusLeCode and tp.BusLeCode='" + EscapeSqlValue(userBusLe) + "'");
                strSql.Append("  where 1=1  ");
            }
            //省级管理员和省级管理员查看全局
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // This branch omits the line, office and area joins entirely. Terminals with no
                // line assignment therefore still appear, and no user code is read. The SQL text
                // is identical to the else branch below.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append("  where 1=1 ");
            }
            //普通局点人员查看个人数据
            else if (roleCode == "12")
            {
                // This branch produces the same text as role 13, including the test on userOffice,
                // except that a zero shldCount gives '' rather than '0%'.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode and tn.ofcCode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append("  where 1=1 ");
            }
            else
            {
                // Any role code not listed above, including null, lands here and gets the unscoped
                // query of the global branch.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append("  where 1=1 ");            
            }

            return strSql.ToString();
        }
        #endregion

        #region 获取工作检查表总数量
        /// <summary>
        /// 获取工作检查表总数量
        /// </summary>
        /// <param name="roleCode">角色</param>
        /// <param name="userAreaCode">区域编码</param>
        /// <param name="userIncCode">战区编码</param>
        /// <param name="userBusLe">商分编码</param>     
        /// <param name="userOffice">局点编码</param> 
        public static string getCountWorkCheckQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // This method returns the same row-level select, joins and role scopes as
            // getWorkCheckQuery. The only textual difference is that every branch here, including
            // roles 13 and 14, yields '' for a zero shldCount.
            StringBuilder strSql = new StringBuilder();

            //主管局领导默认查看局点
            if (roleCode == "13")
            {
                // This matches getWorkCheckQuery's role 13 branch except for the '' zero text; the
                // office test still sits on the t_b_Office join.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode and tn.ofcCode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append("  where 1=1 ");
            }
           //户部商户营业商分管理员默认查看区域
            else if (roleCode == "14")
            {
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode ");
                // The area scope keeps only offices of the user's area, reached through the line
                // and office joins.
                strSql.Append(" inner join  t_b_area ta on tn.areacode=ta.areacode and ta.areacode='" + EscapeSqlValue(userAreaCode) + "'");
                strSql.Append("  where 1=1 ");
            }
            //管理员和代理商默认查看所在商分管理以及下属区域以及局点
            else if (roleCode == "15" || roleCode == "16")
            {
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode ");
                strSql.Append(" inner join  t_b_area ta on tn.areacode=ta.areacode ");
                // The business-branch scope keeps areas whose BusLeCode equals userBusLe, and
                // through them all their offices and lines.
                strSql.Append(" inner join t_b_businesssalle tp on ta.BusLeCode=tp.BusLeCode and tp.BusLeCode='" + EscapeSqlValue(userBusLe) + "'");
                strSql.Append("  where 1=1  ");
            }
            //省级管理员和省级管理员查看全局
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // There is no line, office or area join here, so this branch neither filters by
                // user nor drops terminals that lack a line.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append("  where 1=1 ");
            }
            //普通局点人员查看个人数据
            else if (roleCode == "12")
            {
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append(" inner join T_b_LineTemainal tl on td.TelCode=tl.TelCode ");
                strSql.Append(" inner join T_b_Line tm on tl.LineCode=tm.LineCode ");
                // This uses the same office filter as role 13, so both roles produce identical
                // text in this method.
                strSql.Append(" inner join t_b_Office tn on tm.ofcCode=tn.ofcCode and tn.ofcCode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append("  where 1=1 ");
            }
            else
            {
                // Unlisted or null role codes get the unfiltered query, the same text as the
                // global branch.
                strSql.Append("select row_number() over(order by td.telname) as rowindex,te.ProductName,tj.TelPtlName,tk.TelPtltypeName,td.telname,tc.trtCount,tc.shldCount,tc.realCount,case tc.shldCount when 0 then '' else str((tc.realCount/tc.shldCount)*100)+'%' end as contrast from  t_b_daily_callon tb ");
                strSql.Append(" inner join t_o_daily_protocol_middle tc on tc.bdaily_callon_id=tb.id ");
                strSql.Append(" inner join t_b_terminal td on td.telcode=tb.terminalCode ");
                strSql.Append(" inner join t_b_Product te on tc.prod_id=te.id ");
                strSql.Append(" inner join t_o_TermainalProtocol_middle tf on tb.terminalCode=tf.TelCode ");
                strSql.Append(" inner join t_b_TerminalProtocol tj on tf.TelPtlCode=tj.TelPtlCode ");
                strSql.Append(" inner join t_b_TerminalProtocoltype tk on tj.TelPtlTypeCode=tk.TelPtlTypeCode ");
                strSql.Append("  where 1=1 ");             
            }

            return strSql.ToString();
        }
        #endregion

        /// <summary>
        /// 获取检查流程定义SQL语句
        /// </summary>
        /// <param name="roleCode">角色</param>
        /// <param name="userAreaCode">区域编码</param>
        /// <param name="userIncCode">战区编码</param>
        /// <param name="userBusLe">商分编码</param>     
        /// <param name="userOffice">局点编码</param> 
        public static string getCheckFlowQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // This builds a numbered list of check definitions, showing office, area, business
            // branch, t_b_inc and check type names. It is scoped by role in the same pattern as
            // the work-check queries, but it starts from the definition's own ofccode instead of
            // going through terminals and lines.
            StringBuilder strSql = new StringBuilder();

            //主管局领导默认查看局点
            if (roleCode == "13")
            {
                // rowindex follows Checkcode order. Every join is inner, so a definition whose
                // office, area, business branch, t_b_inc row or check type is missing is left out
                // of the list.
                strSql.Append("Select row_number() over(order by tb.Checkcode) as rowindex, tb.Checkcode,tc.ofcname,td.areaname,te.buslename,tf.incname,tk.ChecTypeName from T_B_CHECK_Define tb ");
                // The office scope is tested on the first join, directly against the definition's
                // own ofccode.
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
                //商分管理员默认查看区域
            else if (roleCode == "14")
            {
                strSql.Append("Select row_number() over(order by tb.Checkcode) as rowindex, tb.Checkcode,tc.ofcname,td.areaname,te.buslename,tf.incname,tk.ChecTypeName from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                // The area scope keeps definitions of any office whose areacode equals
                // userAreaCode.
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSqlValue(userAreaCode) + "'");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
                //管理员和代理商管理员默认查看所在商分管理以及下属区域以及局点
            else if (roleCode == "15" || roleCode == "16")
            {
                strSql.Append("Select row_number() over(order by tb.Checkcode) as rowindex, tb.Checkcode,tc.ofcname,td.areaname,te.buslename,tf.incname,tk.ChecTypeName from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                // The business-branch join keeps only areas whose BusLeCode is the user's.
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSqlValue(userBusLe) + "'");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
                //省级管理员和省级管理员查看全局
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // No code of the user is read here, but the inner joins still drop definitions
                // with a broken chain.
                strSql.Append("Select row_number() over(order by tb.Checkcode) as rowindex, tb.Checkcode,tc.ofcname,td.areaname,te.buslename,tf.incname,tk.ChecTypeName from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            //普通局点人员
            else if (roleCode == "12")
            {
                strSql.Append("Select row_number() over(order by tb.Checkcode) as rowindex, tb.Checkcode,tc.ofcname,td.areaname,te.buslename,tf.incname,tk.ChecTypeName from T_B_CHECK_Define tb ");
                // Role 12 gets the same office scope as role 13, so both produce identical text.
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            else
            {
                // Unlisted or null role codes fall back to the unscoped text, identical to the
                // global branch.
                strSql.Append("Select row_number() over(order by tb.Checkcode) as rowindex, tb.Checkcode,tc.ofcname,td.areaname,te.buslename,tf.incname,tk.ChecTypeName from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");

            }

            return strSql.ToString();
        }
        #region 根据权限级别获取检查流程定义记录数量
        /// <summary>
        /// 获取检查流程定义记录数量
        /// </summary>
        /// <param name="roleCode">角色编码</param>
        /// <param name="userAreaCode">区域编码</param>
        /// <param name="userIncCode">战区编码</param>
        /// <param name="userBusLe">商分编码</param>     
        /// <param name="userOffice">局点编码</param>        
        /// <returns></returns>
        public static string getCountCheckFlowQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // This mirrors getCheckFlowQuery branch by branch, with the same tables, joins and
            // scope tests; only the select list is replaced by count(*). That keeps T_count equal
            // to the number of rows the list query returns for the same inputs. Changing a join or
            // filter in one method without the other breaks that match. Example: with 3
            // definitions under userOffice, role 13 gives rowindex 1 to 3 in the list and T_count
            // 3 here.
            StringBuilder strSql = new StringBuilder();

            //主管局领导默认查看局点
            if (roleCode == "13")
            {
                // T_count is a column alias written without AS. The result is a single row with
                // one integer column, which is 0 when no definitions match.
                strSql.Append("Select count(*)T_count from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            //商分管理员默认查看区域
            else if (roleCode == "14")
            {
                strSql.Append("Select count(*)T_count from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                // This is the same area test as getCheckFlowQuery's role 14 branch.
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSqlValue(userAreaCode) + "'");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            //管理员和代理商管理员默认查看所在商分管理以及下属区域以及局点
            else if (roleCode == "15" || roleCode == "16")
            {
                strSql.Append("Select count(*)T_count from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                // This is the same business-branch test as getCheckFlowQuery's roles 15 and 16.
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSqlValue(userBusLe) + "'");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            //省级管理员和省级管理员查看全局
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // This is the global scope, and no user code is read.
                strSql.Append("Select count(*)T_count from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            //普通局点人员
            else if (roleCode == "12")
            {
                strSql.Append("Select count(*)T_count from T_B_CHECK_Define tb ");
                // This is the same office test as role 13, so roles 12 and 13 count the same rows.
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlValue(userOffice) + "'");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");
            }
            else
            {
                // This is the fallback for unlisted or null role codes, matching the list query's
                // else branch.
                strSql.Append("Select count(*)T_count from T_B_CHECK_Define tb ");
                strSql.Append(" inner join t_B_office tc on tb.ofccode=tc.ofccode ");
                strSql.Append(" inner join  t_b_area td on tc.areacode=td.areacode ");
                strSql.Append(" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode ");
                strSql.Append(" inner join t_b_inc tf on te.inccode=tf.inccode  ");
                strSql.Append(" inner join t_b_checktype tk on tb.ChecktypeCode=tk.ChecTypeCode where 1=1 ");

            }

            return strSql.ToString();
        }

        #endregion 

        #region 在线用户登录SQL方法
        /// <summary>
        /// 在线用户登录SQL方法
        /// </summary>
        /// <param name="userCode">用户编码</param>
        /// <returns></returns>
        public static ArrayList getExecLoginCount(String userCode)
        {
            // The method returns the statements as strings in run order rather than executing
            // them, and the ArrayList holds exactly two entries.
            ArrayList sqlArray = new ArrayList();
            // This statement must run before the insert. Removing the user's old rows first leaves
            // exactly one row per userCode holding the newest login time.
            // The list order is the order the statements are meant to run: the delete at index 0,
            // then the insert at index 1.
            sqlArray.Add("delete t_b_LoginDate where userCode='" + EscapeSqlValue(userCode) + "'");
            // getdate() takes its value from the database server's clock when the insert runs, not
            // from this process. userCode is escaped the same way as in the delete, so both
            // statements target the same literal value.
            sqlArray.Add("insert into t_b_LoginDate(userCode,lastLogin) values('" + EscapeSqlValue(userCode) + "',getdate())");
            return sqlArray;
        }
        #endregion




    }

   


  
}
