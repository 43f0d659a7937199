/*
 * Builds SQL text for listing and counting offices and lines, narrowing each query by the caller's
 * role code; no method runs the SQL, each only returns a string. Every public method picks one of
 * six branches on roleCode: roles 13 and 12 pin one office code, role 14 pins an area code, roles
 * 15 and 16 pin a business-area code, and the remaining listed roles and any other value, null
 * included, get no scope. Each scope value passes through EscapeSqlLiteral before being placed
 * between single quotes. The list builders number rows with row_number() as rowindex. Each count
 * builder repeats the joins and filters of one list builder.
 */
using System;

namespace RalsaTec
{
    public partial class PowerCommon
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal in the
            // generated SQL without ending it early: a'b becomes a''b, which SQL reads back as
            // a'b. Null is returned as null, and C# concatenation then treats it as an empty
            // string, so a null code yields the literal '' in the query.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取营业厅SQL语句
        /// </summary>
        /// <param name="roleCode">角色编号</param>
        /// <param name="userAreaCode">区域编号</param>
        /// <param name="userIncCode">分公司编号</param>
        /// <param name="userBusLe">营业区编号</param>
        /// <param name="userOffice">营业厅编号</param>
        /// <returns>营业厅SQL语句</returns>
        public static string getOfficeQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {

            // Starts empty but is always replaced by exactly one branch below, because the final
            // else catches every roleCode not listed, so the method never returns an empty string.
            string officeQuery = "";
            // Roles are compared as exact strings with ==, so "13" matches but " 13" or "013" does
            // not; such values, and null, fall through to the unscoped else branch. Roles 13 and
            // 12 narrow to one office, 14 to one area, and 15 and 16 to one business area.
            if (roleCode == "13") //营业厅助理
            {
                // rowindex numbers offices newest first by createdate, so rowindex 1 is the most
                // recently created office. The numbering is computed after the joins and filters,
                // so it runs 1..n over exactly the rows this statement returns.
                officeQuery = "Select row_number() over(order by tb.createdate desc) as rowindex,"
                +" tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                +" from t_b_Office tb";
                // The joins walk up from office to area (tc), from area to business area (ti) and
                // from business area to t_b_inc (tk). Each is an inner join, so an office whose
                // area, business area or t_b_inc row is missing drops out of the result rather
                // than showing null names.
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode";
                // The user join matches tb.usercode to tu.username and is also inner, so an office
                // with no matching user row is dropped; getOfficeQuery1 left joins on the office
                // code and role 13 instead. For role 13 the trailing condition then narrows to the
                // single office userOffice.
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " inner join t_B_user tu on tb.usercode=tu.username where 1=1 " 
                + " and tb.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
            }
            else if (roleCode == "14") //小区LIM
            {
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,"
                +@"tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Office tb";
                // The area filter sits in the inner join's ON clause, which removes the same rows
                // a WHERE condition would, so only offices in userAreaCode remain. A null
                // userAreaCode becomes '' and matches only an area whose code is the empty string.
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode and tc.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " inner join t_B_user tu on tb.usercode=tu.username where 1=1  ";
            }
            else if (roleCode == "15" || roleCode == "16") //营业区LIM/营业区长
            { 
                officeQuery = "Select row_number() over(order by tb.createdate desc) as rowindex,"
                +" tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                +" from t_b_Office tb";
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                // Roles 15 and 16 filter on the business-area join instead, so offices in every
                // area under userBusLe are kept; e.g. two areas with three offices each under that
                // business area give six candidate offices before the user join.
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode and ti.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "'";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " inner join t_B_user tu on tb.usercode=tu.username where 1=1  " ;
            }
            else if (roleCode == "17" || roleCode == "1" ||roleCode == "20" || roleCode == "27")
            {
                // Roles 17, 1, 20 and 27 get no scope filter and build text identical to the final
                // else branch, so editing only one of the two makes these roles diverge from
                // unlisted roles.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                + " from t_b_Office tb";
            
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode ";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";
            }
            else if (roleCode == "12") //渠道
            {
                // Role 12 builds the same statement as role 13: an unscoped join chain closed by
                // the tb.ofcCode condition that pins the single office userOffice.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                + " from t_b_Office tb";
            
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " inner join t_B_user tu on tb.usercode=tu.username where 1=1"
                + " and tb.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
            }
            else
            {
                // Any other role, null included, lands here and gets every office that has
                // matching area, business area, t_b_inc and user rows.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                + " from t_b_Office tb";
            
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode ";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";
            }

            // The where clause starts with 1=1, so a further ' and ...' condition stays valid
            // whether or not the branch already added the office condition.
            return officeQuery;
        }

        /// <summary>
        /// 获取营业厅SQL语句(左联接usercode=null)
        /// </summary>
        /// <param name="roleCode">角色编号</param>
        /// <param name="userAreaCode">区域编号</param>
        /// <param name="userIncCode">分公司编号</param>
        /// <param name="userBusLe">营业区编号</param>
        /// <param name="userOffice">营业厅编号</param>
        /// <returns>营业厅SQL语句</returns>
        public static string getOfficeQuery1(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
        
            // Mirrors getOfficeQuery branch for branch, with one difference: the user is left
            // joined by office code and role 13 rather than inner joined by tb.usercode, so each
            // office is paired with its role-13 users or with nulls.
            string officeQuery = "";
            if (roleCode == "13") //营业厅助理
            {
                // Everything before the user join is the same inner chain as getOfficeQuery, so an
                // office still needs area, business area and t_b_inc rows to appear. role=13 sits
                // in the ON clause, not in WHERE: an office with no role-13 user is kept with
                // tu.realname and tu.Userphoto null, whereas a WHERE condition would drop it. An
                // office with two role-13 users appears twice, and rowindex counts both rows.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                +" tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                +" from t_b_Office tb"
                +" inner join  t_b_Area tc on tb.areacode=tc.areacode "
                +" inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode"
                +" inner join t_b_inc tk on ti.inccode=tk.inccode "
                +" left join t_B_user tu on tb.ofccode=tu.useroffice and role=13  where 1=1 " 
                +" and tb.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
            }
            else if (roleCode == "14") //小区LIM
            {
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                +" tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                +" from t_b_Office tb";
                // Role 14 combines the area filter with the left user join; e.g. an area with
                // three offices, one of which has two role-13 users, yields four rows.
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode and tc.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode"
                + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1  ";

            }
            else if (roleCode == "15" || roleCode == "16") //营业区LIM/营业区长
            {
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                    + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                    + " from t_b_Office tb";
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                // The business-area filter is on an inner join, so it still removes offices
                // outside userBusLe even though the later user join is a left join.
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode and ti.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "'";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1  ";
            }
            else if (roleCode == "17" || roleCode=="1"|| roleCode == "20" || roleCode == "27")
            {
                // Unscoped roles 17, 1, 20 and 27; same text as the else branch below.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                + " from t_b_Office tb"
                +" inner join  t_b_Area tc on tb.areacode=tc.areacode "
                +" inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode "
                +" inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1 ";
          
            }
            else if (roleCode == "12") //渠道
            {
                // Role 12 again matches role 13 exactly, ending with the single-office condition
                // on tb.ofcCode.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                    + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                    + " from t_b_Office tb";
            
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1" 
                +" and tb.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";

            }
            else
            {
                // Fallback for any unlisted or null role: every office with area, business area
                // and t_b_inc rows, each paired with its role-13 users or with nulls.
                officeQuery = "Select row_number() over(order by  tb.createdate desc) as rowindex,"
                + " tb.ofcCode,tb.ofcName,tc.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto"
                + " from t_b_Office tb";
            
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode ";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1 ";

            }
            // getCountOfficeQuery repeats these joins and filters branch for branch, so its
            // T_count equals the number of rows this statement returns for the same arguments.
            return officeQuery;
        }
        /// <summary>
        /// 获取营业厅数量SQL语句
        /// </summary>
        /// <param name="roleCode">角色编号</param>
        /// <param name="userAreaCode">区域编号</param>
        /// <param name="userIncCode">分公司编号</param>
        /// <param name="userBusLe">营业区编号</param>
        /// <param name="userOffice">营业厅编号</param>
        /// <returns>营业厅数量SQL语句</returns>
        public static string getCountOfficeQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Counts rather than lists, using the left user join of getOfficeQuery1 rather than
            // the inner join of getOfficeQuery. The total therefore includes offices without a
            // role-13 user and counts an office once for each role-13 user it has.
            string officeQuery = "";
            if (roleCode == "13") //营业厅助理
            {
                // count(*)T_count names the single result column T_count without AS. count(*)
                // counts joined rows, not distinct offices, so one office with two role-13 users
                // adds 2.
                officeQuery = "Select count(*)T_count from t_b_Office tb";
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 where 1=1 " 
                +" and tb.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
            }
            else if (roleCode == "14") //小区LIM
            {

                officeQuery = @"Select count(*)T_count from t_b_Office tb";
                // Role 14 counts only offices in userAreaCode, through the area filter in the ON
                // clause.
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode and tc.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode"
                + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1  ";
            }
            else if (roleCode == "15" || roleCode == "16") //营业区LIM/营业区长
            {
                officeQuery = "Select count(*)T_count from t_b_Office tb";
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                // Roles 15 and 16 count only offices under business area userBusLe.
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode and ti.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "'";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1 ";

            }
            else if (roleCode == "17" || roleCode == "1" ||roleCode == "20" || roleCode == "27")
            {
                // No scope: counts every office reachable through the inner chain, the same text
                // as the else branch.
                officeQuery = "Select count(*)T_count from t_b_Office tb";
                
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode ";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1 ";

            }
            else if (roleCode == "12") //渠道
            {
                // Role 12 counts the single office userOffice. The result is 0 when the office or
                // its area chain is missing, 1 when it has zero or one role-13 user, and n when it
                // has n of them.
                officeQuery = "Select count(*)T_count from t_b_Office tb";
                
                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1" 
                +" and tb.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
            }
            else
            {
                // Fallback for any unlisted or null role, counting all offices with a complete
                // chain.
                officeQuery = "Select count(*)T_count from t_b_Office tb";

                officeQuery = officeQuery + " inner join  t_b_Area tc on tb.areacode=tc.areacode ";
                officeQuery = officeQuery + " inner join t_b_BusinessSalle ti on tc.BusLeCode=ti.BusLeCode ";
                officeQuery = officeQuery + " inner join t_b_inc tk on ti.inccode=tk.inccode "
                + " left join t_B_user tu on tb.ofccode=tu.useroffice and role=13 " 
                +" where 1=1 ";
            }

            return officeQuery;
        }
        /// <summary>
        /// 获取线路SQL语句
        /// </summary>
        /// <param name="roleCode">角色编号</param>
        /// <param name="userAreaCode">区域编号</param>
        /// <param name="userIncCode">分公司编号</param>
        /// <param name="userBusLe">营业区编号</param>
        /// <param name="userOffice">营业厅编号</param>
        /// <returns>线路SQL语句</returns>
        public static string getLineQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Lists lines in state '1', each paired with a user assigned through t_B_LineUser.
            // Role scoping follows the office queries, with each filter placed on the join to the
            // table that holds that code.
            string lineQuery = "";
            if (roleCode == "13") //营业厅助理
            {
                // Aliases here are the reverse of the office queries: tk is t_b_BusinessSalle and
                // ti is t_b_inc, so a join or column copied between the two families needs its
                // aliases swapped. rowindex follows linecode ascending, not creation date.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex,"
                + " tb.linecode,tb.lineName,tb.createDate,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                // Role 13 pins the line's office to userOffice on the office join; because the
                // join is inner, lines of other offices drop out.
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
                // Area, business area and t_b_inc are reached through the office's areacode, not
                // through any column of the line itself.
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                // The line-user and user joins are both inner. A line with no assigned user is
                // left out, and a line with two users appears twice with the same linecode; e.g.
                // line L1 with users A and B takes rowindex 1 and 2.
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                // The state condition is tested in WHERE on the line itself, so lines in any other
                // state never appear, whatever the role.
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "14") //小区LIM
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex,"
                    + " tb.linecode,tb.lineName,tb.createDate,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                    + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                // Role 14 filters on the area join, keeping lines whose office lies in
                // userAreaCode.
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode and tc.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "15" || roleCode == "16") //营业区LIM/营业区长
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex,"
                + " tb.linecode,tb.lineName,tb.createDate,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                // Roles 15 and 16 filter on the business-area join, keeping lines whose office's
                // area belongs to userBusLe.
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "'";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "17" || roleCode == "1" ||roleCode == "20" || roleCode == "27")
            {
                // Unscoped roles; identical to the else branch.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex,"
                + " tb.linecode,tb.lineName,tb.createDate,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "12") //渠道
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex,"
                + " tb.linecode,tb.lineName,tb.createDate,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                // Role 12 uses the same office filter as role 13.
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else
            {
                // Fallback for unlisted or null roles: every line in state '1' that has at least
                // one resolvable user.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex,"
                    + " tb.linecode,tb.lineName,tb.createDate,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                    + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }

            return lineQuery;
        }

        /// <summary>
        /// 获取线路数量SQL语句
        /// </summary>
        /// <param name="roleCode">角色编号</param>
        /// <param name="userAreaCode">区域编号</param>
        /// <param name="userIncCode">分公司编号</param>
        /// <param name="userBusLe">营业区编号</param>
        /// <param name="userOffice">营业厅编号</param>
        /// <returns>线路数量SQL语句</returns>
        public static string getCountLineQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Each branch repeats the inner joins, filter and state condition of the matching
            // getLineQuery branch, so T_count equals the number of rows that query returns for the
            // same arguments.
            string lineQuery = "";
            if (roleCode == "13") //营业厅助理
            {
                // count(*) counts line-user pairs, not lines: a line with three assigned users
                // adds 3 to T_count, matching its three rows in getLineQuery.
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                // Role 13 counts only lines of office userOffice.
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "14") //小区LIM
            {

                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                // Role 14 counts lines of offices in userAreaCode.
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode and tc.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";

            }
            else if (roleCode == "15" || roleCode == "16") //营业区LIM/营业区长
            {
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                // Roles 15 and 16 count lines under business area userBusLe.
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "'";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "17" || roleCode == "1" ||roleCode == "20" || roleCode == "27")
            {
                // No scope; same text as the else branch.
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else if (roleCode == "12") //渠道
            {
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                // Role 12 uses the same office filter as role 13.
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }
            else
            {
                // Fallback for unlisted or null roles, counting all line-user pairs in state '1'.
                lineQuery = "Select count(*)T_count from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " inner join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " inner join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state = '1'";
            }

            return lineQuery;
        }

        /// <summary>
        /// 获取线路用户SQL语句
        /// </summary>
        /// <param name="roleCode">角色编号</param>
        /// <param name="userAreaCode">区域编号</param>
        /// <param name="userIncCode">分公司编号</param>
        /// <param name="userBusLe">营业区编号</param>
        /// <param name="userOffice">营业厅编号</param>
        /// <returns>线路用户SQL语句</returns>
        public static string getLineUserQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            // Uses the same role scoping and office chain as getLineQuery, but the line-user and
            // user joins are left joins and createDate is not selected, so every line in scope
            // with state 1 appears at least once.
            string lineQuery = "";
            if (roleCode == "13") //营业厅助理
            {
                // rowindex orders by linecode, so all rows of one line get consecutive numbers;
                // e.g. L1 with no user and L2 with two users give rowindex 1 for L1, with null
                // realname, and 2 and 3 for L2.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                // The left joins to t_B_LineUser and t_B_user keep a line with no line user, with
                // null user columns.
                lineQuery = lineQuery + " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                // The state condition is on tb, the side the left joins preserve, so it filters
                // lines without discarding user-less ones; a WHERE condition on a tp or tu column
                // would drop those rows again.
                lineQuery = lineQuery + " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "14") //小区LIM
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                // Role 14 keeps lines whose office lies in userAreaCode, with or without users.
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode and tc.areacode='" + EscapeSqlLiteral(userAreaCode) + "'";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "15" || roleCode == "16") //营业区LIM/营业区长
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                // Roles 15 and 16 keep lines under business area userBusLe, with or without users.
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode and tk.BusLeCode='" + EscapeSqlLiteral(userBusLe) + "'";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "17" || roleCode == "1" ||roleCode == "20" || roleCode == "27")
            {
                // Unscoped roles; same text as the else branch.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else if (roleCode == "12") //渠道
            {
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                + " from t_b_Line tb ";
                // Role 12 uses the same office filter as role 13.
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode and te.ofcCode='" + EscapeSqlLiteral(userOffice) + "'";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }
            else
            {
                // Fallback for unlisted or null roles: every line in scope with state 1, each
                // paired with its users or with nulls.
                lineQuery = "Select row_number() over(order by tb.linecode) as rowindex, tb.linecode,tb.lineName,tk.BusLeName,ti.incname,tu.realname,te.ofcname,tb.other,tb.state,tu.Userphoto,tc.areaname"
                    + " from t_b_Line tb ";
                lineQuery = lineQuery + " inner join t_b_office te on tb.ofcCode=te.ofcCode ";
                lineQuery = lineQuery + " inner join  t_b_Area tc on te.areacode=tc.areacode ";
                lineQuery = lineQuery + " inner join  t_b_BusinessSalle tk on tc.BusLeCode=tk.BusLeCode ";
                lineQuery = lineQuery + " inner join t_b_inc ti on tk.inccode=ti.inccode ";
                lineQuery = lineQuery + " left join t_B_LineUser tp on tp.linecode=tb.linecode ";
                lineQuery = lineQuery + " left join t_B_user tu on tp.usercode=tu.username where 1=1 and tb.state=1";
            }

            return lineQuery;
        }
    }
}
