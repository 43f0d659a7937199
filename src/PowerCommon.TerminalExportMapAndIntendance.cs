/*
 * Builds SQL query text for listing and counting terminals, dealers, users and intention users,
 * with the rows each query can reach chosen by the caller's role code. Each method runs an if/else
 * chain of string comparisons on roleCode, concatenates a base select, a fixed chain of joins and
 * a role-dependent scope condition, and returns the text without running it. Office, area,
 * business-line and user codes pass through EscapeSqlLiteral and are placed inside single quotes.
 * Two count builders repeat the joins and scoping of the terminal and intention-user list queries.
 * Every returned string ends inside a where clause, so a caller can append more " and ..."
 * conditions.
 */
using System;
using System.Linq;

namespace RalsaTec
{
    public partial class PowerCommon
    {
        /// <summary>
        /// 录入营服中心终端查询SQL
        /// </summary>
        public static string getTelQueryForExport(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Starts empty, but every branch of the chain below assigns it, so the method never
            // returns an empty string.
            string strQueryTel = "";
            // roleCode is matched as an exact string. A null or unlisted value such as "99"
            // reaches the final else and gets the unscoped query.
            if (roleCode == "13")
            {
                // rowindex counts from 1 at the newest createDate because of the descending order.
                // TelFlag turns telState 0, 1 and 2 into three text labels; any other value, or
                // null, gives a null TelFlag. The embedded "\r\n\t..." is only whitespace to SQL.
                strQueryTel = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tl.TelPtltypeName,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser,tb.TelLMName,tb.TelLMHandSet,"
                                    + "\r\n\t\t\t\t\t\ttb.TelLMtel,tb.TelLMQQ,tb.TelLMEmail,TelLMBirthday from t_b_terminal tm ";
                // The inner join drops any terminal whose TelTypeCode has no row in
                // t_b_TerminalType.
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                // The protocol chain goes through the middle table with left joins. A terminal
                // without a protocol still appears, with a null TelPtltypeName. A terminal linked
                // to two protocols appears twice, each row with its own rowindex.
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                // The contact table is also left joined. A terminal with no contact gets null
                // contact columns, and one with several contacts repeats once per contact.
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode left join t_b_TerminalLinkMan tb on tb.telcode=tm.telcode";
                // The office code sits in an inner join's ON clause, so it filters rows. Example:
                // userOffice "A01" produces "tm.ofccode='A01' where 1=1", and only terminals of
                // office A01 remain.
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tm.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1";
            }
            else if (roleCode == "14")
            {

                // Same columns as the role 13 branch, but TelPtltypeName follows TelTypeName here.
                // Anything reading columns by index sees a different layout per role.
                strQueryTel = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser,tb.TelLMName,tb.TelLMHandSet,"
                                    + "\r\n\t\t\t\t\t\ttb.TelLMtel,tb.TelLMQQ,tb.TelLMEmail,TelLMBirthday from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // The contact left join sits between the office and area joins. The area join
                // refers only to tc, so this order does not change which rows match.
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode  left join t_b_TerminalLinkMan tb on tb.telcode=tm.telcode";
                // The area scope follows terminal to office to area. Only terminals whose office
                // has areacode equal to userAreaCode pass the inner join.
                strQueryTel += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSqlLiteral(userAreaCode) + "' where 1=1";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                // Roles 15 and 16 go one level higher: terminals whose office's area is in the
                // user's business line.
                strQueryTel = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser,tb.TelLMName,tb.TelLMHandSet,"
                                    + "\r\n\t\t\t\t\t\ttb.TelLMtel,tb.TelLMQQ,tb.TelLMEmail,TelLMBirthday from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                strQueryTel += " inner join  t_b_area td on tc.areacode=td.areacode left join t_b_TerminalLinkMan tb on tb.telcode=tm.telcode";
                // The inner join needs the area's BusLeCode to equal userBusLe. Terminals whose
                // office, area or business line row is missing are dropped.
                strQueryTel += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "' where 1=1";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {

                // These four role codes get no office, area or business-line join. Every terminal
                // with a known type is returned.
                strQueryTel = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser,tb.TelLMName,tb.TelLMHandSet,"
                                    + "\r\n\t\t\t\t\t\ttb.TelLMtel,tb.TelLMQQ,tb.TelLMEmail,TelLMBirthday from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                // The contact join comes before the protocol type join here. Each left join refers
                // only to aliases already joined (tm, tj), so the rows are the same as in the
                // other branches.
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode left join t_b_TerminalLinkMan tb on tb.telcode=tm.telcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // The only condition is 1=1, so any narrowing must come from text the caller
                // appends.
                strQueryTel += " where 1=1";
            }
            else if (roleCode == "12")
            {

                // The role 12 column order differs again: TelTypeName comes before ofccode, and
                // TelPtltypeName comes after TelName.
                strQueryTel = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tp.TelTypeName,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tm.TelName,tl.TelPtltypeName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser,tb.TelLMName,tb.TelLMHandSet,"
                                    + "\r\n\t\t\t\t\t\ttb.TelLMtel,tb.TelLMQQ,tb.TelLMEmail,TelLMBirthday from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode left join t_b_TerminalLinkMan tb on tb.telcode=tm.telcode";
                // Role 12 is narrowed twice: by office in the join and by BusinessCode in the
                // where clause. Example: userOffice "A01" and usercode "u7" leave only A01
                // terminals whose BusinessCode is "u7".
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1 and tm.BusinessCode='" + EscapeSqlLiteral(usercode) + "'";
            }
            else
            {
                // The fallback builds the same unscoped query as the 17/1/20/27 branch, apart from
                // where the contact join appears.
                strQueryTel = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser,tb.TelLMName,tb.TelLMHandSet,"
                                    + "\r\n\t\t\t\t\t\ttb.TelLMtel,tb.TelLMQQ,tb.TelLMEmail,TelLMBirthday from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode left join t_b_TerminalLinkMan tb on tb.telcode=tm.telcode";
                strQueryTel += " where 1=1";
            }
            // Only text is returned; executing and paging it are left to the caller.
            return strQueryTel;
        }
        /// <summary>
        /// 营服中心终端查询SQL
        /// </summary>
        public static string getCountTelQuery1(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Counts rows for the same role scopes as the terminal list builders.
            string strQueryTel = "";
            if (roleCode == "13")
            {
                // Gives one row with the column T_count. Unlike getTelQueryForExport, there is no
                // t_b_TerminalLinkMan join, so the counted rows are terminal-protocol
                // combinations.
                strQueryTel = " select count(*)T_count from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // This compares tc.ofccode, while the export query compares tm.ofccode. The join
                // equates the two, so the filter is the same.
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1";
            }
            else if (roleCode == "14")
            {
                strQueryTel = " select count(*)T_count from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                // Area scope: only terminals whose office's area equals userAreaCode are counted.
                strQueryTel += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSqlLiteral(userAreaCode) + "' where 1=1";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                strQueryTel = " select count(*)T_count from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode" ;
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                strQueryTel += " inner join  t_b_area td on tc.areacode=td.areacode ";
                // Business-line scope: counts terminals whose office's area belongs to userBusLe.
                strQueryTel += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "' where 1=1";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                strQueryTel = " select count(*)T_count from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // No scope join, so every terminal with a known type is counted, once per protocol
                // link.
                strQueryTel += " where 1=1";
            }
            else if (roleCode == "12")
            {
                strQueryTel = " select count(*)T_count from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // As in the role 12 list query, the office filter and the BusinessCode filter both
                // apply.
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1 and tm.BusinessCode='" + EscapeSqlLiteral(usercode) + "'";
            }
            else
            {
                strQueryTel = " select count(*)T_count from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // Fallback count with no scope, the same text as the 17/1/20/27 branch.
                strQueryTel += " where 1=1";
            }
            // Returns the count SQL without running it.
            return strQueryTel;
        }
        /// <summary>
        /// 录入营推舞台活动查询终端
        /// </summary>
        public static string getTelUser(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string strUser)
        {
            // Builds a user lookup of username and realname. The role list is fixed at ids 12 and
            // 13 whatever the caller's role.
            string strSelect = "";
            if (roleCode == "13")
            {

                // Users are joined to roles on tu.role = tr.roleid. Users whose role id has no
                // t_b_role row are excluded.
                strSelect = "select username,realname from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where ";
                // Role 13 sees role 12 and 13 users whose userOffice equals its own office.
                strSelect += " userOffice ='" + EscapeSqlLiteral(userOffice) + "' and tr.roleid in (12,13)  ";
            }
            else if (roleCode == "14")
            {
                strSelect = "select username,realname from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where ";
                // Role 14 widens to all role 12 and 13 users of its area.
                strSelect += " userarea ='" + EscapeSqlLiteral(userAreaCode) + "' and tr.roleid in (12,13)  ";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                strSelect = "select username,realname from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where ";
                // Roles 15 and 16 keep users of their own business line.
                strSelect += " BusLeCode='" + EscapeSqlLiteral(userBusLe) + "' and tr.roleid in (12,13)  ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                strSelect = "select username,realname from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where ";
                // No scope: all users with role 12 or 13.
                strSelect += " tr.roleid in (12,13)  ";
            }
            else if (roleCode == "12")
            {
                strSelect = "select username,realname from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where ";
                // Role 12 narrows to rows whose username equals strUser, within its office, so it
                // sees only entries for that one name.
                strSelect += " userOffice ='" + EscapeSqlLiteral(userOffice) + "' and username='" + EscapeSqlLiteral(strUser) + "'and  tr.roleid in (12,13)  ";
            }
            else
            {
                strSelect = "select username,realname from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where ";
                // The fallback lists all role 12 and 13 users, the same as the 17/1/20/27 branch.
                strSelect += " tr.roleid in (12,13)  ";
            }
            // Unlike the other builders this string has no "where 1=1", but it still ends inside a
            // where condition.
            return strSelect;
        }
        /// <summary>
        /// 录入营推舞台查询代理商
        /// </summary>
        public static string getDealerQuery1(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Dealer lookup that returns only DlerCode and DlerName, scoped by role.
            string strQueryDealer = "";
            // Roles 13 and 12 share the office-scoped branch. No usercode filter is applied here,
            // unlike in the terminal queries.
            if (roleCode == "13" || roleCode == "12")
            {
                strQueryDealer = " select tb.DlerCode,tb.DlerName from t_b_Dealer tb ";
                // The inner join keeps only dealers whose ofccode equals userOffice.
                strQueryDealer += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1";
            }
            else if (roleCode == "14")
            {
                strQueryDealer = " select tb.DlerCode,tb.DlerName from t_b_Dealer tb ";
                strQueryDealer += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                // Dealer to office to area: keeps dealers whose office lies in userAreaCode.
                strQueryDealer += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSqlLiteral(userAreaCode) + "' where 1=1";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                strQueryDealer = " select tb.DlerCode,tb.DlerName from t_b_Dealer tb ";
                strQueryDealer += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                strQueryDealer += " inner join  t_b_area td on tc.areacode=td.areacode ";
                // Keeps dealers whose office's area belongs to userBusLe.
                strQueryDealer += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "' where 1=1";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // No join at all: every dealer is returned.
                strQueryDealer = " select tb.DlerCode,tb.DlerName from t_b_Dealer tb where 1=1";
            }
            else
            {
                // The fallback text is identical to the branch above.
                strQueryDealer = " select tb.DlerCode,tb.DlerName from t_b_Dealer tb where 1=1";
            }
            return strQueryDealer;
        }
        /// <summary>
        /// 终端地图查询SQL
        /// </summary>
        public static string getTelQueryMap(string roleCode, string userAreaCode,string userIncCode,string userBusLe,string userOffice,string usercode)
        {
            // Same role scopes as getTelQueryForExport, but for map data.
            string strQueryTel="";
            if (roleCode == "13")
            {
                // tm.* returns every terminal column plus the type name. rowindex is ordered by
                // TelCode, not by creation date as in the export query. The protocol joins add no
                // columns but still repeat a terminal once per protocol link.
                strQueryTel = " select row_number() over (order by tm.TelCode) as rowindex,tm.*,tp.TelTypeName from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // Office scope on tm.ofccode, as in the role 13 export query.
                strQueryTel +=" inner join t_B_office tc on tm.ofccode=tc.ofccode and tm.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1";

            }
            else if (roleCode == "14")
            {
                strQueryTel = " select row_number() over (order by tm.TelCode) as rowindex,tm.*,tp.TelTypeName from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                // Area scope: terminals whose office's area is userAreaCode.
                strQueryTel +=" inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSqlLiteral(userAreaCode)+"' where 1=1";
            }
            else if (roleCode == "15" ||roleCode== "16")
            {
                strQueryTel = " select row_number() over (order by tm.TelCode) as rowindex,tm.*,tp.TelTypeName from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                strQueryTel +=" inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                strQueryTel +=" inner join  t_b_area td on tc.areacode=td.areacode ";
                // Business-line scope through office, area and t_b_businesssalle.
                strQueryTel +=" inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "' where 1=1";
            }
            else if (roleCode == "17" ||roleCode == "1"||roleCode== "20"||roleCode=="27")
            {
                
                strQueryTel = " select row_number() over (order by tm.TelCode) as rowindex,tm.*,tp.TelTypeName from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // Unscoped: all terminals with a known type.
                strQueryTel +=" where 1=1";
            }
            else if (roleCode == "12")
            {
                
                strQueryTel = " select row_number() over (order by tm.TelCode) as rowindex,tm.*,tp.TelTypeName from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // Office plus tm.BusinessCode = usercode, matching role 12 in the other terminal
                // builders.
                strQueryTel += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tc.ofccode='" + EscapeSqlLiteral(userOffice) + "' where 1=1 and tm.BusinessCode='"+EscapeSqlLiteral(usercode)+"'";
            }
            else
            {
                strQueryTel = " select row_number() over (order by tm.TelCode) as rowindex,tm.*,tp.TelTypeName from t_b_terminal tm ";
                strQueryTel += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode";
                strQueryTel += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                strQueryTel += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                strQueryTel += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // The fallback is the same unscoped query.
                strQueryTel += " where 1=1";
            }
            // The returned text still ends in "where 1=1" or a BusinessCode condition, ready for
            // appended filters.
            return strQueryTel;

        }

        #region 意向用户用户分配相关查询

        /// <summary>
        /// 意向用户用户分配相关查询
        /// </summary>
        public static string getIntendanceUserOfficeQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Lists intention users with their assigned office and its area, business line and inc
            // names.
            string strQueryUser = "";
            // Every branch here starts from t_B_user and uses only left joins.
            if (roleCode == "13")
            {
                // rowindex is ordered by tb.ofccode. Users with no office link, or whose link is
                // dropped by the scope conditions below, get a null ofccode.
                strQueryUser = "select row_number() over(order by tb.ofccode) as rowindex,tb.ofccode,tb.ofcname,td.areaname,tk.buslename,ti.incname,tu.realname,tu.Userphoto,tb.other,tu.username from t_B_user tu  ";
                // The middle table links username to office codes. A user with no link appears
                // once with null office data; a user with two links appears twice.
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                // Because the office code is in a left join's ON clause, users linked to other
                // offices are still returned, with the office, area, business-line and inc columns
                // null.
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode and tb.ofccode='" + EscapeSqlLiteral(userOffice) + "'";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                // The real row filter is tu.role=18, so only users with role id 18 are listed,
                // whatever the caller's role.
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode  where 1=1 and tu.role=18 ";
            }
            else if (roleCode == "14")
            {
                strQueryUser = "select row_number() over(order by tb.ofccode) as rowindex,tb.ofccode,tb.ofcname,td.areaname,tk.buslename,ti.incname,tu.realname,tu.Userphoto,tb.other,tu.username from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                // The area code is also matched inside a left join. A non-matching area leaves td
                // and the later tk and ti columns null while keeping the user row.
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode and td.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode  where 1=1 and tu.role=18 ";


            }



            else if (roleCode == "15" || roleCode == "16")
            {
                strQueryUser = "select row_number() over(order by tb.ofccode) as rowindex,tb.ofccode,tb.ofcname,td.areaname,tk.buslename,ti.incname,tu.realname,tu.Userphoto,tb.other,tu.username from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                // For roles 15 and 16 the business-line join has an extra subquery condition on
                // t_b_businesssalle, and userBusLe is not used.
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode and tk.BusLeCode in (select BusLeCode from t_b_businesssalle )";
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode  where 1=1 and tu.role=18 ";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                strQueryUser = "select row_number() over(order by tb.ofccode) as rowindex,tb.ofccode,tb.ofcname,td.areaname,tk.buslename,ti.incname,tu.realname,tu.Userphoto,tb.other,tu.username from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                // Unscoped: every role 18 user with whatever office chain it has.
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode   where 1=1 and tu.role=18 ";
            }
            else
            {
                strQueryUser = "select row_number() over(order by tb.ofccode) as rowindex,tb.ofccode,tb.ofcname,td.areaname,tk.buslename,ti.incname,tu.realname,tu.Userphoto,tb.other,tu.username from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                // The fallback text matches the 17/1/20/27 branch.
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode   where 1=1 and tu.role=18 ";
            }
            // The text ends with "and tu.role=18 ", so callers can keep appending and-clauses.
            return strQueryUser;
        }
        /// <summary>
        /// 意向用户用户分配相关统计查询
        /// </summary>
        public static string getCountIntendanceUserOfficeUserQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Counts intention users for the same role scopes as getIntendanceUserOfficeQuery.
            string strQueryUser = "";
            if (roleCode == "13")
            {
                // The joins and where clause match the list query for the same role, so T_count
                // equals its row count, counting each office link separately.
                strQueryUser = "select count(*)T_count from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode and tb.ofccode='" + EscapeSqlLiteral(userOffice) + "'";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode  where 1=1 and tu.role=18 ";
            }
            else if (roleCode == "14")
            {
                strQueryUser = "select count(*)T_count from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                // As in the list query, the area condition is inside a left join and does not
                // remove user rows.
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode and td.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode  where 1=1 and tu.role=18 ";


            }


            else if (roleCode == "15" || roleCode == "16")
            {
                strQueryUser = "select count(*)T_count from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                // The same subquery condition as the roles 15/16 list branch, so the counts agree.
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode and tk.BusLeCode in (select BusLeCode from t_b_businesssalle )";
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode  where 1=1 and tu.role=18 ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                strQueryUser = "select count(*)T_count from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                // Counts all role 18 users with their office-link rows.
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode   where 1=1 and tu.role=18 ";
            }
            else
            {
                strQueryUser = "select count(*)T_count from t_B_user tu  ";
                strQueryUser += " left join t_b_IntendanceUserOffice_middle tp on tu.username=tp.usercode ";
                strQueryUser += " left join t_b_office tb on tp.ofccode=tb.ofccode";
                strQueryUser += " left join  t_b_area td on tb.areacode=td.areacode";
                strQueryUser += " left join  t_b_BusinessSalle tk on td.BusLeCode=tk.BusLeCode ";
                strQueryUser += " left join t_b_inc ti on tk.inccode=ti.inccode   where 1=1 and tu.role=18 ";
            }
            // Returns the single-row count query text.
            return strQueryUser;
        }
        #endregion

    }
}
