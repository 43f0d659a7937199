/*
 * Builds SQL query strings for dealer and terminal lookups, scoped by the caller's role code; no
 * method runs a query, and each returns text for the caller to execute. Every public method picks
 * one branch by comparing roleCode with fixed codes. Codes 13 and 12 limit rows by office code,
 * and 14 limits them by area through office-to-area joins. Codes 15 and 16 join on to the
 * business-line table and, in most methods, compare it with userBusLe, while 17, 1, 20, 27 and any
 * other value, null included, get no scope filter. Text values pass through EscapeSqlText and
 * level numbers through ToSqlNumber before being concatenated, and each count builder repeats the
 * joins and filters of its list builder so totals match the listed rows.
 */
using System;
using System.Data.SqlClient;

namespace RalsaTec
{
    /// <summary>
    /// 权限公共类
    /// </summary>
    public partial class PowerCommon
    {
        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles every single quote so the value stays inside the surrounding '...' literal;
            // for example it's becomes it''s. Without this, a quote in the value would end the
            // literal early and change the statement. Null comes back as null, and C#
            // concatenation then inserts an empty string, so the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 只允许整数写入SQL,否则写入NULL
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            // Turns a level value into an integer literal or the keyword NULL, so only digits and
            // a sign can reach the numeric positions of the SQL text.
            int number;
            // Trim removes surrounding spaces before parsing: " 2 " gives 2. Text such as "2a", an
            // empty string, or a number outside the int range such as "99999999999" fails TryParse
            // and falls through.
            if (value != null && int.TryParse(value.Trim(), out number))
            {
                // Writes the parsed value back out rather than the input, so "+2" or "002" both
                // become 2.
                return number.ToString();
            }
            // In a comparison such as DlerLevel=NULL, standard SQL yields unknown rather than
            // true, so a bad level makes the query return no rows instead of failing.
            return "NULL";
        }

        #region  根据角色状态获取所属的经销商
        /// <summary>
        /// 根据角色状态获取所属的经销商
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">用户的网点</param>
        /// <returns></returns>
        public static string getOneDealerIng(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string DlerLevel)
        {
            // Returns dealers of one level within the role's scope. The branch is chosen by exact,
            // case-sensitive string equality, so a null or unknown roleCode lands in the final
            // else and gets the unscoped query.
            string dealerQuery = "";
            if (roleCode == "13")
            {  //表示网点角色
                // Office scope by the dealer's own ofcCode, limited to state 1. With DlerLevel "1"
                // the tail reads DlerLevel=1; with "abc" it reads DlerLevel=NULL and matches
                // nothing.
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 and DlerLevel=" + ToSqlNumber(DlerLevel) + "";
            }
            else if (roleCode == "14")
            {
                //表示区域角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                // Joins dealer to office and office to area, and compares the area code inside the
                // join condition, which with inner joins filters the same as a where clause. This
                // branch has no state condition, so dealers of any state are returned.
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                // ta.DlerLevel is qualified here, but DlerLevel and ParentDlerCode in the select
                // list are not; they resolve to the dealer table as long as the joined tables have
                // no columns of the same name.
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode and tb.areacode='" + EscapeSqlText(userAreaCode) + "' where ta.DlerLevel=" + ToSqlNumber(DlerLevel) + "";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                // Same dealer-to-office-to-area chain as the area branch, but without an area
                // filter; the scope comes from the business-line join that follows.
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                // The trailing space keeps the next appended fragment from running into
                // tb.areacode.
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode ";
                // Limited to the user's business line; the inner joins also drop dealers whose
                // office, area or business line has no match.
                dealerQuery += " inner join t_b_businesssalle td on tb.BusLeCode=td.BusLeCode and td.BusLeCode='" + EscapeSqlText(userBusLe) + "' where ta.DlerLevel=" + ToSqlNumber(DlerLevel) + "";
            }
            else if (roleCode == "17" || roleCode == "1"||roleCode=="20"||roleCode=="27")
            {
                //表示管理员,系统管理员,系统人员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 and DlerLevel=" + ToSqlNumber(DlerLevel) + "";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 and DlerLevel=" + ToSqlNumber(DlerLevel) + "";
            }
            else
            {
                //表示管理员,系统管理员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 and DlerLevel=" + ToSqlNumber(DlerLevel) + "";
            }


            // The string is returned unexecuted; an empty string is never returned, because every
            // path assigns a query.
            return dealerQuery;
        }
        #endregion

        #region  根据角色状态获取所属的经销商
        /// <summary>
        /// 根据角色状态获取所属的经销商
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">用户的网点</param>
        /// <param name="dlercode">给定的父经销商的编码</param>
        /// <returns></returns>

        public static string getDealerIng(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice,string dlercode)
        {
            // Same role branches as getOneDealerIng, but it looks up one dealer by its code
            // instead of by level. A code outside the role's scope yields an empty result, which
            // lets the caller tell whether the user may see that dealer.
            string dealerQuery = "";
            if (roleCode == "13")
            {  //表示网点角色
                // For office scope the dealer must belong to the user's office, be in state 1 and
                // have the given code; all three must hold.
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1  and dlercode='" + EscapeSqlText(dlercode) + "'";
            }
            else if (roleCode == "14")
            {
                //表示区域角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                // No state condition here, so a dealer in any state is found as long as its office
                // lies in the user's area.
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode and tb.areacode='" + EscapeSqlText(userAreaCode) + "' where ta.dlercode='" + EscapeSqlText(dlercode) + "'";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode ";
                // The business-line code is compared inside the join; a dealer whose area has no
                // matching business-line row is dropped by the inner join.
                dealerQuery += " inner join t_b_businesssalle tk on tb.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + EscapeSqlText(userBusLe) + "' where ta.dlercode='" + EscapeSqlText(dlercode) + "'";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                //表示管理员,系统管理员,系统人员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 and dlercode='" + EscapeSqlText(dlercode) + "'";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 and dlercode='" + EscapeSqlText(dlercode) + "'";
            }
            else
            {
                //表示管理员,系统管理员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 and dlercode='" + EscapeSqlText(dlercode) + "'";
            }


            // Returns the query text built by whichever branch matched.
            return dealerQuery;
        }
        #endregion

        #region  根据角色状态获取所属的经销商
        /// <summary>
        /// 根据角色状态获取所属的经销商
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">用户的网点</param>
        /// <returns></returns>
        public static string getDealerIng1(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Lists every state-1 dealer in the role's scope, with no level or code filter. Only
            // the code-12 branch also restricts rows, by comparing BussiceCode with usercode.
            string dealerQuery = "";
            if (roleCode == "13")
            {  //表示网点角色
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 ";
            }
            else if (roleCode == "14")
            {
                //表示区域角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                // 1=1 is always true; the text ends in a form to which further " and ..."
                // conditions can be appended.
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode and tb.areacode='" + EscapeSqlText(userAreaCode) + "' where 1=1 and ta.state=1";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode ";
                // The comparison uses tb.BusLeCode, the area side, rather than tk; because the
                // join already equates the two columns, the effect is the same.
                dealerQuery += " inner join t_b_businesssalle tk on tb.BusLeCode=tk.BusLeCode and tb.BusLeCode='" + EscapeSqlText(userBusLe) + "' where 1=1 and ta.state=1";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                //表示管理员,系统管理员,系统人员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 ";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 and BussiceCode='" + EscapeSqlText(usercode) + "'";
            }
            else
            {
                //表示管理员,系统管理员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 ";
            }

            // Returns the query text; in this method only the code-12 branch uses usercode.
            return dealerQuery;
        }
        #endregion


        #region  根据角色查询经销商

        /// <summary>
        /// 根据角色查询经销商
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">网点</param>
        /// <returns></returns>
        public static string getDealerQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Builds the dealer list with display columns: office, area, business-line and company
            // names, plus text labels in place of the level and state codes. Each branch filters
            // to state '1' and differs only in scope.
            string dealerQuery = "";
            if (roleCode == "13")
            {  //表示网点角色

                // row_number numbers rows by createDate, newest first: with three dealers created
                // on successive days, the newest gets rowindex 1 and the oldest 3. The CASE
                // expressions map level 1 and 2 to labels; any other level gives NULL, since CASE
                // without ELSE returns NULL. Because only state '1' rows are kept, the state
                // column always shows the label for 1.
                dealerQuery = "Select row_number() over(order by tb.createDate desc) as rowindex,tb.createDate,tb.ofccode,tc.ofcname,tk.buslename, tb.DlerCode,tb.DlerShort,te.incname,(case tb.DlerLevel when 1 then '一级经销商' when 2 then '二级经销商' end) DlerLevel,tb.DlerHandset, tb.Dleruser,td.areaname,tb.DlerOther,(case tb.state when 1 then '启用' when 0 then '禁用' end) state,tb.DlerName from t_b_Dealer tb";
                // Office scope is applied in the join condition, on the office table's code.
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlText(userOffice) + "'";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                // All four joins are inner, so a dealer is listed only if its office, area,
                // business line and company rows all exist.
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                // The dealer's state is compared with the string '1'; the same condition ends
                // every branch of this method and of getCountDealerQuery.
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";

            }
            else if (roleCode == "14")
            {
                //表示区域角色
                dealerQuery = "Select row_number() over(order by tb.createDate desc) as rowindex,tb.createDate,tb.ofccode,tc.ofcname,tk.buslename, tb.DlerCode,tb.DlerShort,te.incname,(case tb.DlerLevel when 1 then '一级经销商' when 2 then '二级经销商' end) DlerLevel,tb.DlerHandset, tb.Dleruser,td.areaname,tb.DlerOther,(case tb.state when 1 then '启用' when 0 then '禁用' end) state,tb.DlerName from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                // Area scope is compared in the area join, so the dealer's office must sit in that
                // area.
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode ='" + EscapeSqlText(userAreaCode) + "'";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                dealerQuery = "Select row_number() over(order by tb.createDate desc) as rowindex,tb.createDate,tb.ofccode,tc.ofcname,tk.buslename, tb.DlerCode,tb.DlerShort,te.incname,(case tb.DlerLevel when 1 then '一级经销商' when 2 then '二级经销商' end) DlerLevel,tb.DlerHandset, tb.Dleruser,td.areaname,tb.DlerOther,(case tb.state when 1 then '启用' when 0 then '禁用' end) state,tb.DlerName from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                // Limited to the user's business line.
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + EscapeSqlText(userBusLe) + "'";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                //表示管理员,系统管理员,系统人员
                dealerQuery = "Select row_number() over(order by tb.createDate desc) as rowindex,tb.createDate,tb.ofccode,tc.ofcname,tk.buslename, tb.DlerCode,tb.DlerShort,te.incname,(case tb.DlerLevel when 1 then '一级经销商' when 2 then '二级经销商' end) DlerLevel,tb.DlerHandset, tb.Dleruser,td.areaname,tb.DlerOther,(case tb.state when 1 then '启用' when 0 then '禁用' end) state,tb.DlerName from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                dealerQuery = "Select row_number() over(order by tb.createDate desc) as rowindex,tb.createDate,tb.ofccode,tc.ofcname,tk.buslename, tb.DlerCode,tb.DlerShort,te.incname,(case tb.DlerLevel when 1 then '一级经销商' when 2 then '二级经销商' end) DlerLevel,tb.DlerHandset, tb.Dleruser,td.areaname,tb.DlerOther,(case tb.state when 1 then '启用' when 0 then '禁用' end) state,tb.DlerName from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlText(userOffice) + "'";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                // Code 12 keeps the office scope and also requires tb.bussicecode to equal
                // usercode.
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.bussicecode='" + EscapeSqlText(usercode) + "' and tb.state = '1'";

            }
            else
            {
                //表示管理员,系统管理员
                dealerQuery = "Select row_number() over(order by tb.createDate desc) as rowindex,tb.createDate,tb.ofccode,tc.ofcname,tk.buslename, tb.DlerCode,tb.DlerShort,te.incname,(case tb.DlerLevel when 1 then '一级经销商' when 2 then '二级经销商' end) DlerLevel,tb.DlerHandset, tb.Dleruser,td.areaname,tb.DlerOther,(case tb.state when 1 then '启用' when 0 then '禁用' end) state,tb.DlerName from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";

            }

            // Returns the list query; the rowindex column is part of the select list.
            return dealerQuery;
        }

        #endregion


        #region  根据角色状态获取所属的经销商的总记录数
        /// <summary>
        /// 根据角色状态获取所属的经销商的总记录数
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">网点</param>
        /// <returns></returns>
        public static string getCountDealerQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Mirrors getDealerQuery branch for branch with the same joins and where clauses, so
            // for the same arguments T_count equals the number of rows the list query returns.
            string dealerQuery = "";
            if (roleCode == "13")
            {  //表示网点角色

                // count(*)T_count names the single result column T_count; SQL accepts the alias
                // directly after the closing parenthesis.
                dealerQuery = "Select count(*)T_count  from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlText(userOffice) + "'";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                // Like the list query, only dealers with state '1' are counted.
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";
            }
            else if (roleCode == "14")
            {
                //表示区域角色
                dealerQuery = "Select count(*)T_count  from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode ='" + EscapeSqlText(userAreaCode) + "'";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                dealerQuery = "Select count(*)T_count from  t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + EscapeSqlText(userBusLe) + "'";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";

            }
            else if (roleCode == "17" || roleCode == "1"||roleCode=="20"||roleCode=="27")
            {
                //表示管理员,系统管理员,系统人员
                dealerQuery = "Select count(*)T_count  from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                dealerQuery = "Select count(*)T_count  from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlText(userOffice) + "'";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                // As in the list query, code 12 adds the bussicecode comparison with usercode on
                // top of the office scope.
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and  tb.bussicecode='" + EscapeSqlText(usercode) + "' and tb.state = '1'";

            }
            else
            {
                //表示管理员,系统管理员
                dealerQuery = "Select count(*)T_count  from t_b_Dealer tb";
                dealerQuery += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                dealerQuery += " inner join  t_b_area td on tc.areacode=td.areacode ";
                dealerQuery += " inner join t_b_businesssalle tk on td.BusLeCode=tk.BusLeCode ";
                dealerQuery += " inner join t_b_inc te on tk.inccode=te.inccode  where 1=1  and tb.state = '1'";
            }

            // Returns a query that yields one row with one column.
            return dealerQuery;
        }
        #endregion



        #region  根据角色查询经销商
        /// <summary>
        /// 根据角色查询经销商
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">网点</param>
        /// <returns></returns>
        public static string getSeachDealerTel(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string DlerLevel, string DlerName)
        {
            // Like getOneDealerIng, but with an optional level filter and a partial-name match
            // added to every branch.
            string dealerQuery = "";
            if (roleCode == "13")
            {  //表示网点角色
                // Level 8 turns the level filter off. With DlerLevel "8" the condition reads (8=8
                // or(8!=8 and DlerLevel=8)), which is true for every row; with "2" it reduces to
                // DlerLevel=2; with "x" both sides compare NULL, so no row matches. A null
                // DlerName gives like '%%', which matches every non-null name, and any % or _ in
                // the name acts as a wildcard.
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 and (" + ToSqlNumber(DlerLevel) + "=8 or(" + ToSqlNumber(DlerLevel) + "!=8 and DlerLevel=" + ToSqlNumber(DlerLevel) + ")) and DlerName like '%" + EscapeSqlText(DlerName) + "%'";

            }
            else if (roleCode == "14")
            {
                //表示区域角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                // The area branch has no state condition, so dealers in any state that match the
                // level and name are returned.
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode and tb.areacode='" + EscapeSqlText(userAreaCode) + "' where (" + ToSqlNumber(DlerLevel) + "=8 or(" + ToSqlNumber(DlerLevel) + "!=8 and ta.DlerLevel=" + ToSqlNumber(DlerLevel) + ")) and ta.DlerName like '%" + EscapeSqlText(DlerName) + "%'";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                dealerQuery = "select ta.DlerCode,ta.DlerName,DlerLevel,ParentDlerCode from t_b_Dealer  ta";
                dealerQuery += " inner join t_B_office tc on ta.ofccode=tc.ofccode";
                dealerQuery += " inner join  t_b_area tb on tc.areacode=tb.areacode ";
                // This join keeps only dealers whose area links to a business-line row; the name
                // and level conditions follow in the where clause.
                dealerQuery += " inner join t_b_businesssalle tbc on tb.BusLeCode=tbc.BusLeCode  where (" + ToSqlNumber(DlerLevel) + "=8 or(" + ToSqlNumber(DlerLevel) + "!=8 and ta.DlerLevel=" + ToSqlNumber(DlerLevel) + ")) and ta.DlerName like '%" + EscapeSqlText(DlerName) + "%' ";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                //表示管理员,系统管理员 ,系统人员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 and (" + ToSqlNumber(DlerLevel) + "=8 or(" + ToSqlNumber(DlerLevel) + "!=8 and DlerLevel=" + ToSqlNumber(DlerLevel) + ")) and DlerName like '%" + EscapeSqlText(DlerName) + "%'";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where ofcCode='" + EscapeSqlText(userOffice) + "' and state=1 and (" + ToSqlNumber(DlerLevel) + "=8 or(" + ToSqlNumber(DlerLevel) + "!=8 and DlerLevel=" + ToSqlNumber(DlerLevel) + ")) and DlerName like '%" + EscapeSqlText(DlerName) + "%'";
            }
            else
            {
                //表示管理员,系统管理员
                dealerQuery = "select DlerCode,DlerName,DlerLevel,ParentDlerCode from t_b_Dealer where  state=1 and (" + ToSqlNumber(DlerLevel) + "=8 or(" + ToSqlNumber(DlerLevel) + "!=8 and DlerLevel=" + ToSqlNumber(DlerLevel) + ")) and DlerName like '%" + EscapeSqlText(DlerName) + "%'";
            }


            // Returns the search query text.
            return dealerQuery;

        }

        #endregion



        #region  网点营销人员的查询
        /// <summary>
        /// 根据角色查询经销商
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">网点</param>
        /// <returns></returns>
        public static string getDealerTelQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string BusinessCode)
        {
            // Builds the terminal list: only terminals with TelFlag=1 whose terminal type is in
            // state 1, each joined through the link table to its dealer. Where the dealer joins
            // stay left joins, a terminal with no linked dealer still appears, with null dealer
            // columns.
            string terminalQuery = "";
            if (roleCode == "13")
            {  //表示网点角色
                // rowindex numbers terminals newest createdate first. The level label comes from
                // the linked dealer, so it is NULL when no dealer is linked or its level is
                // neither 1 nor 2.
                terminalQuery = "Select row_number() over(order by tb.createdate desc) as rowindex,tb.TelCode,te.Dlercode,te.Dlername,tb.TelAddress,(case te.DlerLevel when 1 then '一级' when 2 then '二级' end) DlerLevel,tb.Telname,tc.TelTypeName,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                // A terminal linked to several dealers appears once per link.
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode";
                // Office scope uses the terminal's own ofccode, not the dealer's.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + EscapeSqlText(userOffice) + "'";

            }
            else if (roleCode == "14")
            {
                //表示区域角色
                terminalQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,tb.TelCode,te.Dlercode,te.Dlername,tb.TelAddress,(case te.DlerLevel when 1 then '一级' when 2 then '二级' end) DlerLevel,tb.Telname,tc.TelTypeName,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                // This inner join needs te.ofccode, which is null when no dealer is linked, so
                // here only terminals with a linked dealer remain. Scope then follows the dealer's
                // office rather than the terminal's.
                terminalQuery += " inner join t_B_office tj on te.ofccode=tj.ofccode";
                // The area code is compared on the office table's areacode column inside the area
                // join.
                terminalQuery += " inner join  t_b_area tk on tk.areacode=tj.areacode and tj.areacode='" + EscapeSqlText(userAreaCode) + "'";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                terminalQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,tb.TelCode,te.Dlercode,te.Dlername,tb.TelAddress,(case te.DlerLevel when 1 then '一级' when 2 then '二级' end) DlerLevel,tb.Telname,tc.TelTypeName,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += " inner join t_B_office tj on te.ofccode=tj.ofccode";
                terminalQuery += " inner join  t_b_area tk on tk.areacode=tj.areacode ";
                // Limited to the user's business line, reached through the dealer's office and
                // area.
                terminalQuery += " inner join t_b_businesssalle tl on tk.BusLeCode=tl.BusLeCode and tl.BusLeCode='" + EscapeSqlText(userBusLe) + "'";
                // After the dealer, office, area and business-line joins, only the TelFlag
                // condition remains in the where clause.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";

            }
            else if (roleCode == "17" || roleCode == "1"||roleCode=="20"||roleCode=="27")
            {
                //表示管理员,系统管理员 ,系统人员
                terminalQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,tb.TelCode,te.Dlercode,te.Dlername,tb.TelAddress,(case te.DlerLevel when 1 then '一级' when 2 then '二级' end) DlerLevel,tb.Telname,tc.TelTypeName,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                terminalQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,tb.TelCode,te.Dlercode,te.Dlername,tb.TelAddress,(case te.DlerLevel when 1 then '一级' when 2 then '二级' end) DlerLevel,tb.Telname,tc.TelTypeName,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                // Code 12 requires both the terminal's office code and its BusinessCode to match.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + EscapeSqlText(userOffice) + "' and tb.BusinessCode='" + EscapeSqlText(BusinessCode) + "'";

            }
            else
            {
                //表示管理员,系统管理员
                terminalQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,tb.TelCode,te.Dlercode,te.Dlername,tb.TelAddress,(case te.DlerLevel when 1 then '一级' when 2 then '二级' end) DlerLevel,tb.Telname,tc.TelTypeName,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }

            // Returns the terminal list query text.
            return terminalQuery;
        }

        #endregion



        #region  根据角色状态获取所属的网点营销人员的总记录数
        /// <summary>
        /// 根据角色状态获取所属的经销商的总记录数
        /// </summary>
        /// <param name="roleCode">角色类型</param>
        /// <param name="userIncCode">行的ID</param>
        /// <param name="userOffice">网点</param>
        /// <returns></returns>
        public static string getCountDealerTelQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string BusinessCode)
        {
            // Mirrors getDealerTelQuery branch for branch, so T_count matches the listed rows,
            // including the extra rows for terminals linked to several dealers.
            string terminalQuery = "";
            if (roleCode == "13")
            {  //表示网点角色
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + EscapeSqlText(userOffice) + "'"; ;
            }
            else if (roleCode == "14")
            {
                //表示区域角色
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                // As in the list query, this inner join drops terminals with no linked dealer from
                // the area count.
                terminalQuery += " inner join t_B_office tj on te.ofccode=tj.ofccode";
                terminalQuery += " inner join  t_b_area tk on tk.areacode=tj.areacode and tj.areacode='" + EscapeSqlText(userAreaCode) + "'";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                //表示行业角色或予行业角色
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += " inner join t_B_office tj on te.ofccode=tj.ofccode";
                terminalQuery += " inner join  t_b_area tk on tk.areacode=tj.areacode ";
                // Compares the business line inside the join, after the dealer's office and area
                // joins.
                terminalQuery += " inner join t_b_businesssalle tl on tk.BusLeCode=tl.BusLeCode and tl.BusLeCode='" + EscapeSqlText(userBusLe) + "'";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                //表示管理员,系统管理员 ,系统人员
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";

            }
            else if (roleCode == "12")
            {
                //表示业务员角色
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                // Code 12 counts only terminals matching both the office and BusinessCode values.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + EscapeSqlText(userOffice) + "' and tb.BusinessCode='" + EscapeSqlText(BusinessCode) + "'";

            }
            else
            {
                //表示管理员,系统管理员
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_o_DealerTermainal td on td.TerminalCode=tb.TelCode";
                terminalQuery += " left join t_b_Dealer te on te.DlerCode=td.DlerCode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }

            // Returns a query yielding one row with the T_count column.
            return terminalQuery;
        }
        #endregion
    }

}
