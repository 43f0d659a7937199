/*
 * Builds SQL query text for lines, users and terminals, with a scope that depends on the caller's
 * role code. Each method compares roleCode against fixed string codes and adds an office, area or
 * business-line condition to one base query. Roles 13 and 12 filter by office, role 14 by area,
 * and roles 15 and 16 by business line. Roles 17, 1, 20 and 27, and most unmatched codes, get no
 * scope condition. The methods only return strings; callers execute them. List and count methods
 * that share a subject use the same joins, so a count can be paired with its list query.
 */
using System;

namespace RalsaTec
{
    ///这里用作判断用户登录的权限而设置的类
    public partial class PowerCommon
    {
        /// <summary>
        /// 获取用户登录权限的统计值
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <returns></returns>
        public static string getCountLineUserQuery (string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // lineQuery begins empty and every branch below replaces it with a complete statement,
            // so the method always returns one full count query.
            string lineQuery = "";
            // roleCode is matched with string equality, so "013" or " 13" does not match here and
            // falls through to the final else. A null roleCode matches no branch and also reaches
            // the else.
            if (roleCode == "13")
            {
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                // The office condition sits in the ON clause of an inner join, so it removes lines
                // whose office code differs from userOffice just as a WHERE condition would.
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + SqlText(userOffice) + "'";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                // The line user and user joins are left joins, so a line with no t_B_LineUser row
                // is still counted. A line with several line users is counted once per user.
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                // 1=1 is always true, so every condition after it can start with "and". tb.state=1
                // keeps only lines whose state is 1 in every branch.
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "14")
            {
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                // For role 14 the scope moves from the office to the area: a line is counted when
                // its office belongs to the area userAreaCode.
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode and tc.areacode='" + SqlText(userAreaCode) + "'";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                // Roles 15 and 16 share this branch, limited to the user's business line.
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + SqlText(userBusLe) + "'";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // Roles 17, 1, 20 and 27 get the base joins with no scope condition, so they count
                // all lines with state 1 that have a full office, area, business line and inc
                // chain.
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "12")
            {
                // Role 12 builds the same office-scoped SQL as role 13.
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + SqlText(userOffice) + "'";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else
            {
                // Any other role code, null included, gets the same unscoped query as the 17, 1,
                // 20, 27 group.
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            // The joins and scope conditions match getSearchLineTerminal for the same role, except
            // that this query has no line-name filter.
            return lineQuery;
        }

        /// <summary>
        /// 按用户名或姓名模糊查询用户的SQL语句
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <param name="strUser">模糊查询的用户名或真实姓名</param>
        /// <returns></returns>
        public static string getLineUser(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice,string strUser)
        {
            // Each branch starts from the same search on t_b_user joined to t_b_role, then appends
            // the caller's scope and a fixed tr.roleid=12 condition. Only users whose role joins a
            // t_b_role row appear.
            string sqlUserQuery = "";
            if (roleCode == "13")
            {
                // strUser is wrapped in % on both sides, so the search is a substring match. For
                // example, "ab" matches username "abc" or realname "cab". The parentheses keep the
                // OR together, so the conditions appended later apply to both alternatives.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Role 13 keeps users whose userOffice equals the caller's office, and only those
                // whose role id is 12.
                sqlUserQuery += "and userOffice ='" + SqlText(userOffice) + "' and tr.roleid=12  ";
            }
            else if (roleCode == "14")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Role 14 compares userarea with userAreaCode by exact equality.
                sqlUserQuery += "and userarea ='" + SqlText(userAreaCode) + "' and tr.roleid=12  ";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Roles 15 and 16 have no area or office condition here, only their business line
                // and role 12.
                sqlUserQuery += "and BusLeCode='" + SqlText(userBusLe) + "' and tr.roleid=12  ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // Roles 17, 1, 20 and 27 add only the role id condition, so role-12 users from
                // every office, area and business line can match.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                sqlUserQuery += " and tr.roleid=12  ";
            }
            else if (roleCode == "12")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Role 12 builds the same office-scoped query as role 13.
                sqlUserQuery += "and userOffice ='" + SqlText(userOffice) + "' and tr.roleid=12  ";
            }
            else
            {
                // Unlisted role codes get the same unscoped role-12 search as the 17, 1, 20, 27
                // group.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                sqlUserQuery += " and tr.roleid=12  ";
            }
            // The result is a select * over both tables, so the caller receives every column of
            // t_b_user and t_b_role.
            return sqlUserQuery;

        }

        /// <summary>
        /// 线路人员弹出框的SQL语句
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <param name="usercode"></param>
        /// <returns></returns>
        public static string getPieceAreaUser(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice,string strUser,string usercode)
        {
            // Every branch matches getLineUser except role 12, which here also restricts the
            // result to the caller's own username.
            string sqlUserQuery = "";
            if (roleCode == "13")
            {
                // Role 13 keeps role-12 users in the caller's office whose username or realname
                // contains strUser.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                sqlUserQuery += "and userOffice ='" + SqlText(userOffice) + "' and tr.roleid=12  ";
            }
            else if (roleCode == "14")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Exact equality on userarea; getPieceAreaUser1 uses a substring match for the
                // same role.
                sqlUserQuery += "and userarea='"+ SqlText(userAreaCode)+"' and tr.roleid=12  ";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Roles 15 and 16 keep role-12 users whose BusLeCode equals userBusLe.
                sqlUserQuery += "and BusLeCode='" + SqlText(userBusLe) + "' and tr.roleid=12  ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // No scope condition here, only the search text and role id 12.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                sqlUserQuery += " and tr.roleid=12  ";
            }
            else if (roleCode == "12")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // For role 12 all four conditions must hold: the text match, the office, role id
                // 12 and username equal to usercode. For example, with usercode "u01" and strUser
                // "x", the text match fails for "u01", so no row is returned.
                sqlUserQuery += "and userOffice ='" + SqlText(userOffice) + "' and tr.roleid=12 and tu.username='"+SqlText(usercode)+"' ";
            }
            else
            {
                // Unlisted role codes fall back to the unscoped role-12 search.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                sqlUserQuery += " and tr.roleid=12  ";
            }
            // The returned SQL has no ORDER BY, so row order is left to the database.
            return sqlUserQuery;

        }

        /// <summary>
        /// 线路人员的弹出框的SQL语句
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <param name="usercode"></param>
        /// <returns></returns>
        public static string getPieceAreaUser1(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string strUser, string usercode)
        {
            // The branches match getPieceAreaUser, but none of them adds tr.roleid=12, so users of
            // any role that joins t_b_role can match. Role 14's area check also becomes a
            // substring match.
            string sqlUserQuery = "";
            if (roleCode == "13")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Role 13 is limited by office only, with no role id condition.
                sqlUserQuery += "and userOffice ='" + SqlText(userOffice) + "' ";
            }
            else if (roleCode == "14")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // userAreaCode is wrapped in %, so any userarea containing it matches. For
                // example, "01" matches both "01" and "0102".
                sqlUserQuery += "and userarea like'%"+SqlText(userAreaCode)+"%'  ";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Roles 15 and 16 are limited by business line only.
                sqlUserQuery += "and BusLeCode='" + SqlText(userBusLe) + "'   ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // Roles 17, 1, 20 and 27 get only the text search, so any user of any role whose
                // username or realname contains strUser matches.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
            }
            else if (roleCode == "12")
            {
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
                // Role 12 still requires username equal to usercode, alongside the office
                // condition.
                sqlUserQuery += "and userOffice ='" + SqlText(userOffice) + "' and tu.username='" + SqlText(usercode) + "' ";
            }
            else
            {
                // Unlisted role codes get the bare text search, the same as the 17, 1, 20, 27
                // group.
                sqlUserQuery = "select * from t_b_user tu inner join t_b_role tr on tu.role=tr.roleid where (username like '%" + SqlText(strUser) + "%' or realname like '%" + SqlText(strUser) + "%')";
            }
            return sqlUserQuery;

        }

        /// <summary>
        /// 按线路名称模糊查询线路的sql 
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <param name="lineName">线路的名称（在线路下查找）</param>
        /// <returns></returns>
        public static string getSearchLineTerminal(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string lineName)
        {
            // The method uses the same joins and role scopes as getCountLineUserQuery, but selects
            // display columns, numbers the rows and adds a substring filter on the line name.
            string lineQuery = "";
            if (roleCode == "13")
            {
                // row_number() over tb.linecode numbers the rows 1, 2, 3 and so on in line-code
                // order. Because the line-user join can yield several rows per line, one linecode
                // can occupy consecutive rowindex values. tu.realname and tu.Userphoto are null
                // for a line with no line user.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + SqlText(userOffice) + "'";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                // lineName is wrapped in %, so "A1" keeps every line whose name contains "A1". The
                // filter comes after tb.state=1, so only lines with state 1 can match.
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1 and tb.linename like '%"+SqlText(lineName)+"%'";
            }
            else if (roleCode == "14")
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                // Role 14 restricts by area through the inner join to t_b_Area.
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode and tc.areacode='" + SqlText(userAreaCode) + "'";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1 and tb.linename like '%"+SqlText(lineName)+"%'";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                // Roles 15 and 16 restrict through the business-line join, so only lines under
                // userBusLe remain.
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + SqlText(userBusLe) + "'";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1 and tb.linename like '%" + SqlText(lineName) + "%'";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // Roles 17, 1, 20 and 27 search all lines with state 1, with no scope.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1 and tb.linename like '%" + SqlText(lineName) + "%'";
            }
            else if (roleCode == "12")
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname from t_b_Line tb ";
                // Role 12 uses the same office condition as role 13.
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + SqlText(userOffice) + "'";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1 and tb.linename like '%" + SqlText(lineName) + "%'";
            }
            else
            {
                // Unlisted role codes get the unscoped search.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname from t_b_Line tb ";
                lineQuery += " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery += " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery += " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery += " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery += " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery += " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1 and tb.linename like '%" + SqlText(lineName) + "%'";
            }
            // The rowindex column can be used to page the results when this query is wrapped by
            // its caller.
            return lineQuery;
        }

        /// <summary>
        /// 获取终端列表的SQL语句
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <param name="usercode"></param>
        /// <returns></returns>
        public static string getLineTerminalQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // The query starts from t_b_terminal and climbs from line to office, area, business
            // line and inc through left joins. Terminals with no line link therefore still appear,
            // with nulls in those columns, unless a role adds an inner join further up the chain.
            string terminalQuery = "";
            if (roleCode == "13")
            {
                // Terminals are numbered by TelCode. A terminal linked to several lines appears
                // once per link, and its TelCode then occupies consecutive rowindex values.
                terminalQuery = "Select row_number() over(order by tb.TelCode) as rowindex,ta.areaname,tj.incname,tc.TelTypeName,tk.BusLeName,te.linecode,te.lineName,tv.ofcname,tb.TelCode,tb.TelAddress,tb.Telname,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                // This is the only inner join in the base query: terminals whose type is missing
                // or whose type state is not 1 are excluded for every role.
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                // T_b_lineTemainal links a terminal to a line. Left-joining it keeps terminals
                // that have no line.
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                // Role 13 filters on the terminal's own ofccode column in WHERE, not on the office
                // reached through the line. A terminal with no line link is still listed if its
                // ofccode matches.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + SqlText(userOffice) + "' ";
            }
            else if (roleCode == "14")
            {
                terminalQuery = "Select row_number() over(order by tb.TelCode) as rowindex,ta.areaname,tj.incname,tc.TelTypeName,tk.BusLeName,te.linecode,te.lineName,tv.ofcname,tb.TelCode,tb.TelAddress,tb.Telname,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                // For role 14 the area condition sits in the ON clause of an inner join, so
                // terminals outside the area are dropped.
                terminalQuery += " inner join t_B_area ta on tv.areacode=ta.areacode and ta.areacode='" + SqlText(userAreaCode) + "'";
                // The area is reached only through the line's office. A terminal without a line
                // therefore has a null area code, fails the inner join above and is removed. The
                // joins that follow are left joins again.
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                terminalQuery = "Select row_number() over(order by tb.TelCode) as rowindex,ta.areaname,tj.incname,tc.TelTypeName,tk.BusLeName,te.linecode,te.lineName,tv.ofcname,tb.TelCode,tb.TelAddress,tb.Telname,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode ";
                // For roles 15 and 16 the business-line scope uses an inner join. Terminals with
                // no line chain, or whose area belongs to another business line, are dropped.
                terminalQuery += " inner join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + SqlText(userBusLe) + "'";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // Roles 17, 1, 20 and 27 list every terminal with TelFlag 1 and an active type,
                // including those not linked to any line.
                terminalQuery = "Select row_number() over(order by tb.TelCode) as rowindex,ta.areaname,tj.incname,tc.TelTypeName,tk.BusLeName,te.linecode,te.lineName,tv.ofcname,tb.TelCode,tb.TelAddress,tb.Telname,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode ";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "12")
            {
                terminalQuery = "Select row_number() over(order by tb.TelCode) as rowindex,ta.areaname,tj.incname,tc.TelTypeName,tk.BusLeName,te.linecode,te.lineName,tv.ofcname,tb.TelCode,tb.TelAddress,tb.Telname,tb.TelOther,tb.TelFlag from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                // Role 12 adds tb.BusinessCode equal to usercode on top of the office condition,
                // so only terminals carrying the caller's code in that column remain.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + SqlText(userOffice) + "' and tb.BusinessCode='"+SqlText(usercode)+"'";
            }
            // This method has no else branch. For any role code not listed above, including null,
            // terminalQuery stays as initialised and that value is returned.
            return terminalQuery;
        }

        /// <summary>
        /// 获取终端条数的统计SQL语句
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="userAreaCode"></param>
        /// <param name="userIncCode"></param>
        /// <param name="userBusLe"></param>
        /// <param name="userOffice"></param>
        /// <param name="usercode"></param>
        /// <returns></returns>
        public static string getCountLineTerminalQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Each listed role uses the same joins and conditions as getLineTerminalQuery, but
            // replaces the column list with count(*). The count therefore equals the number of
            // rows that list query returns for the same arguments.
            string terminalQuery = "";
            if (roleCode == "13")
            {
                // count(*) counts joined rows, not distinct terminals. A terminal linked to two
                // lines adds 2 to T_count.
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                // Role 13 counts terminals whose own ofccode equals userOffice, whether or not
                // they are linked to a line.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + SqlText(userOffice) + "' ";
            }
            else if (roleCode == "14")
            {
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                // As in the list query, this inner join drops terminals with no line link, so role
                // 14 counts only terminals reachable through a line in the area.
                terminalQuery += " inner join t_B_area ta on tv.areacode=ta.areacode and ta.areacode='" + SqlText(userAreaCode) + "'";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "15" || roleCode == "16")
            {
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode ";
                // The business-line inner join removes terminals outside userBusLe and those with
                // no line chain from the count.
                terminalQuery += " inner join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + SqlText(userBusLe) + "'";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode ";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                // Roles 17, 1, 20 and 27 count every terminal with TelFlag 1 and an active type.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            else if (roleCode == "12")
            {
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                // Role 12 counts only terminals in the caller's office whose BusinessCode equals
                // usercode.
                terminalQuery += "  where 1=1 and tb.TelFlag=1 and tb.ofccode='" + SqlText(userOffice) + "' and tb.BusinessCode='" + SqlText(usercode) + "'";
            }
            else
            {
                // Unlike getLineTerminalQuery, this method has a fallback. Unlisted role codes,
                // null included, receive the unscoped count.
                terminalQuery = "Select count(*) T_count from t_b_terminal tb ";
                terminalQuery += " inner join  t_b_TerminalType tc on tb.TelTypeCode=tc.TelTypeCode and tc.state=1";
                terminalQuery += " left join T_b_lineTemainal td on td.TelCode=tb.TelCode";
                terminalQuery += " left join t_b_line te on te.lineCode=td.lineCode";
                terminalQuery += " left join t_b_office tv on tv.ofcCode=te.ofcCode ";
                terminalQuery += " left join t_B_area ta on tv.areacode=ta.areacode ";
                terminalQuery += " left join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode ";
                terminalQuery += " left join t_b_inc tj on tk.inccode=tj.inccode ";
                terminalQuery += "  where 1=1 and tb.TelFlag=1 ";
            }
            // The caller reads the total from the T_count column of the single result row.
            return terminalQuery;
        }

    }
}
