/*
 * Builds SQL Server query text for listing users, listing the roles a caller may pick from, and
 * listing and counting visit photos, with each result shaped by the caller's role code. Every
 * builder compares the role code against string literals and picks one branch; a code matching
 * none of them, null included, reaches a final else. Caller values such as office, area, business
 * line and user code are passed through SqlText and spliced into quoted literals. getUserQuery and
 * getCountUserQuery use the same joins and filters for each role, as do getImgQuery and
 * getCountImgQuery, so the rows or count from one match the rows of the other. The methods return
 * strings and do not run them.
 */
using System;
using System.Security.Cryptography;
using LQ_MSEC.DbUtility;

namespace RalsaTec
{
	public partial class PowerCommon
	{
		/// <summary>
		/// Doubles every apostrophe so the value stays inside a T-SQL '...' literal: O'Neil becomes
		/// O''Neil. This holds only when the caller wraps the result in single quotes, as every use
		/// here does. Null is returned as null, and C# concatenation turns it into an empty string,
		/// so a null office or area gives a filter such as f.ofccode=''.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns one SELECT over t_b_user with a rowindex column, picking joins and filters from
		/// roleCode. Role 13 narrows to the caller's office, role 14 to the caller's area, and role
		/// 18 to users whose role is 18. Roles 15, 16, 17, 1, 20, 27 and any other code list every
		/// user.
		/// </summary>
		public static string getUserQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe, string userOffice, string userDepCode)
	{
	
		string sql="";
		// Role 13 uses inner joins throughout, so a user missing a company, business-line, role,
		// office or area row is left out, as is any user outside userOffice.
		if(roleCode=="13")//BOSS//
		{
			// row_number numbers the rows 1, 2, 3 and so on in username order, whatever ORDER BY a
			// caller adds around this text.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			// INVENTORYID and the date, IMSI and memo columns further on are unqualified, so a
			// joined table that gains a column with the same name would make the query fail as
			// ambiguous.
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			// onename comes from the derived table "one" below; it is the real name of the user
			// whose username is stored as onecode in a t_b_user_l row whose usercode is this user.
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.Nplace,a.email,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            // Style 120 of convert renders yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
            // yyyy-mm-dd part; a null date stays null.
            sql += @" ,convert(varchar(10),birthday,120)as birthday,IMSI,convert(varchar(10),UserHTdate,120) as UserHTdate, jkState ,convert(varchar(10),userboard,120) as userboard,convert(varchar(10),outdate,120) as outdate,userXueli,Usernation,cMemo from t_b_user a  ";
			sql+=@"  inner join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" inner join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" inner join t_b_role r on a.[role]=r.roleid  ";
			// The office test sits in the inner join's ON clause, so it filters users just as a
			// WHERE test would.
			sql+="  inner join t_b_office f on a.useroffice=f.ofccode and f.ofccode='"+SqlText(userOffice)+"'";
			sql+="  inner join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            // The right join keeps every t_b_user row even when it has no t_b_user_l row, but then
            // usercode is null and the outer join finds no match, leaving onename null. A user
            // with two link rows appears twice in the result.
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			// "1=1" gives every branch a WHERE clause that the shared " and ..." text after the if
			// chain can extend. The listed username is always excluded.
			sql+="   where 1=1 and a.username!='100004'";
			
		}
		else if(roleCode=="14")//办事处经理//
		{
			// Role 14 keeps the inner joins of role 13 but filters on the caller's area instead of
			// the office.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,a.Nplace,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" ,convert(varchar(10),birthday,120)as birthday,IMSI,convert(varchar(10),UserHTdate,120) as UserHTdate, jkState ,convert(varchar(10),userboard,120) as userboard,convert(varchar(10),outdate,120) as outdate,userXueli,Usernation,cMemo from t_b_user a  ";
			sql+=@"  inner join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" inner join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" inner join t_b_role r on a.[role]=r.roleid  ";
			sql+="  inner join t_b_office f on a.useroffice=f.ofccode ";
			// With userAreaCode null, SqlText returns null and this becomes ar.areacode='', which
			// matches only an empty area code.
			sql+="  inner join t_b_area  ar on ar.areacode=a.userarea and ar.areacode='"+SqlText(userAreaCode)+"'";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";

			

			
		}
		else if(roleCode=="15"|| roleCode=="16")//经理//
		{
			// Roles 15 and 16 switch every join to a left join, so no user is dropped for lacking
			// a related row; the isnull wrappers then give '' for those names, while rolename is
			// not wrapped and comes back null.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,a.Nplace,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" ,convert(varchar(10),birthday,120)as birthday,IMSI,convert(varchar(10),UserHTdate,120) as UserHTdate, jkState ,convert(varchar(10),userboard,120) as userboard,convert(varchar(10),outdate,120) as outdate,userXueli,Usernation,cMemo from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";

			

			
		}
		else if(roleCode=="18")//礼品员级别//
		{
			// Role 18 uses the open left joins of the manager branch but adds a role filter to its
			// WHERE clause.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,a.Nplace,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" ,convert(varchar(10),birthday,120)as birthday,IMSI,convert(varchar(10),UserHTdate,120) as UserHTdate, jkState ,convert(varchar(10),userboard,120) as userboard,convert(varchar(10),outdate,120) as outdate,userXueli,Usernation,cMemo from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			// [role] is compared with the number 18 here, while the joins above compare it with
			// r.roleid; only rows whose role is 18 remain.
			sql+="   where 1=1 and a.username!='100004' and a.[role]=18 ";

			

			
		}
		else if(roleCode=="17"|| roleCode=="1"||roleCode=="20" || roleCode=="27")//管理员//
		{
			// Codes 17, 1, 20 and 27 share one branch with no caller-specific filter.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,a.Nplace,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" ,convert(varchar(10),birthday,120)as birthday,IMSI,convert(varchar(10),UserHTdate,120) as UserHTdate, jkState ,convert(varchar(10),userboard,120) as userboard,convert(varchar(10),outdate,120) as outdate,userXueli,Usernation,cMemo from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";

			

			
		}
		else
		{
			// Reached by any code not listed above, including null and the empty string; it builds
			// the same unfiltered query as the admin branch.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,a.Nplace,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" ,convert(varchar(10),birthday,120)as birthday,IMSI,convert(varchar(10),UserHTdate,120) as UserHTdate, jkState ,convert(varchar(10),userboard,120) as userboard,convert(varchar(10),outdate,120) as outdate,userXueli,Usernation,cMemo from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";
		}
		
		// Appended after every branch, which is why each branch must end inside its WHERE clause;
		// rows with state '4' are never listed.
		sql+=" and a.state!='4'";
		return sql;
	}	
		/// <summary>
		/// Returns a row-level select, not an aggregate; it drops the date and profile columns of
		/// getUserQuery but keeps its joins and filters per role. Role 18 falls through to the final
		/// else, which restricts it to users of role 18 as getUserQuery does.
		/// </summary>
		public static string getCountUserQuery(string roleCode,string userAreaCode,string userIncCode, string userBusLe, string userOffice)
	{
	
		string sql="";
		// Each branch here repeats the joins and WHERE tests of the matching getUserQuery branch,
		// so both methods return the same set of users for any role code.
		if(roleCode=="13")//BOSS//
		{
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			// The column list stops at onename and InDanceName: Nplace, the converted dates, IMSI,
			// education, nation and memo columns are not selected.
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" from t_b_user a  ";
			sql+=@"  inner join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" inner join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode";
			sql+=" inner join t_b_role r on a.[role]=r.roleid  ";
			sql+="  inner join t_b_office f on a.useroffice=f.ofccode and f.ofccode='"+SqlText(userOffice)+"'";
			sql+="  inner join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";

		}
		else if(roleCode=="14")//办事处经理//
		{
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" from t_b_user a  ";
			sql+=@"  inner join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" inner join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" inner join t_b_role r on a.[role]=r.roleid  ";
			sql+="  inner join t_b_office f on a.useroffice=f.ofccode ";
			// As in getUserQuery, role 14 keeps only users whose area row matches userAreaCode.
			sql+="  inner join t_b_area  ar on ar.areacode=a.userarea and ar.areacode='"+SqlText(userAreaCode)+"'";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";
			
		}
		else if(roleCode=="15"|| roleCode=="16")//经理//
		{
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			// Left joins, as in getUserQuery, so users missing a company, business, role, office
			// or area row are counted as they are listed.
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode and tk.BusLeCode in (select BusLeCode from t_b_businesssalle )";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";
			
			sql+="   where 1=1 and a.username!='100004'";

		}
		else if(roleCode=="17"|| roleCode=="1"||roleCode=="20" || roleCode=="27")//管理员//
		{
			// Admin codes get the open left-join query with no caller-specific filter.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";

			sql+="   where 1=1 and a.username!='100004'";


		}
		else
		{
			// Role 18 is handled inside this else branch rather than in a branch of its own.
			sql=@"select row_number() over(order by a.username) as rowindex,";
			sql+=@" a.UserName,r.rolename,a.userphoto,a.userSFZnum,a.rank, ";
			sql+=@" a.Userpwd,a.realname,a.Correlative,isnull(INVENTORYID,'') as INVENTORYID,";
			sql+=@" a.State,isnull(c.IncName,'') as IncName ,isnull(f.ofcname,'') as ofcname,";
			sql+=@" isnull(ar.areaname,'') as areaname ,a.sex,a.qq,a.email,one.realname as onename,isnull(bumen.InDanceName,'') InDanceName";
            sql += @" from t_b_user a  ";
			sql+=@"  left join t_b_Inc c ON a.userInc=c.IncCode ";
			sql+=" left join t_b_BusinessSalle tk ON a.BusLeCode=tk.BusLeCode ";
			sql+=" left join t_b_role r on a.[role]=r.roleid  ";
			sql+="  left join t_b_office f on a.useroffice=f.ofccode ";
			sql+="  left join t_b_area  ar on ar.areacode=a.userarea";
            sql += " left join T_B_Intendance bumen on a.userbumen=bumen.InDanceCode";
            sql += " left join ";
            sql += " (";
            sql += "      select l.*,u.realname from t_b_user_l l ";
            sql += "       right join t_b_user u on u.username=l.onecode ";
            sql += "  )one on one.usercode = a.username";

			sql+="   where 1=1 and a.username!='100004'";
			// The role 18 test runs after the WHERE clause exists, so its " and" text is valid
			// SQL.
			if(roleCode=="18")//礼品员级别//
			{
				sql+=" and a.[role]=18 ";
			}
		}
		
		// Same trailing state filter as getUserQuery, keeping the two row sets equal.
		sql+=" and a.state!='4'";
		return sql;
	}

	/// <summary>
	/// Returns a SELECT of roleid and rolename from t_B_role rows with bflag=1, minus a NOT IN list
	/// that depends on the caller's role. Any role code not named in a list stays visible. For
	/// example, caller 16 excludes 20, 27, 17, 1, 15 and 16, so it still sees 14, 13, 12, 18 and
	/// every other flagged role.
	/// </summary>
	public static string GetRolePower(string RoleId)
	{
		string sql="";
		//管理员//
		if(RoleId=="1" || RoleId=="20")
		{
			// Codes 1 and 20 hide only role 1, so 20 can see its own code.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(1) ";
		}
		else if (RoleId=="17")
		{
			// Role 17 hides 20, 17 and 1, including its own code.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,17,1)";	
		}
		//片长以上就看自己有什么队员//
		else if (RoleId=="27")
		{
			// Role 27 adds 27 to the list of roles that 17 hides.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1)";	
		}
		else if(RoleId=="15")
		{
			// Role 15 also hides 15.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1,15)";	
		}
		else if (RoleId=="16")
		{
			// Role 16 also hides 15 and 16.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1,15,16)";	
		}
		//客户经理//
		else if(RoleId=="14")
		{
			// Role 14 additionally hides its own code.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1,15,16,14)";	
		}
		else if (RoleId=="13")
		{
			// Role 13's list leaves out 13 and adds 18, so 13 sees itself but not 18.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1,15,16,14,18)";	
		}
		else if (RoleId=="12")
		{
			// Role 12's list hides 13 and 18 but not 12.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1,15,16,14,13,18)";	
		}
		else if (RoleId=="18")
		{
			// Role 18, the lowest, may assign only role 18.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid not in(20,27,17,1,15,16,14,13,12)";	
		}
		else
		{
			// Any other code, null included, gets the same result as codes 1 and 20, written as
			// roleid!=1.
			sql="select roleid,rolename from t_B_role where bflag=1 and roleid!=1";
		}
		return sql;

	}
		/// <param name="roleCode">角色代码</param>
		/// <param name="userAreaCode">用戶區域代碼</param>
		/// <param name="userIncCode">用戶公司代碼</param>
		/// <param name="userBusLe">用戶常規代碼（KA/非KA）</param>
		/// <param name="userOffice">用戶辦事處代碼</param>
		/// <param name="usercode">登錄用戶代碼</param>
		/// <returns>ImgSql</returns>
	public static string getImgQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe,string userOffice,string usercode)
	{
	
		// Returns a paged-style photo list ordered newest first. The inner joins mean a photo
		// appears only when its call record and that call's terminal both exist.
		string sql="";
		// Role 13 sees only photos whose terminal belongs to userOffice; the uploader's own office
		// is not checked.
		if(roleCode=="13")//BOSS//
		{
			// Photos with equal SCDate are numbered in no fixed order relative to each other.
			sql=@"select  row_number() over(order by photo.SCDate desc) as rowindex, u.realname,photo.Photocode,area.Areaname,o.ofcname,t.Telname,photo.SCDate,photo.PhotoName ,";
			// Only PhotoType values 0, 1 and 2 get a text label; any other value, or null, yields
			// a null PhotoType.
			sql+=@" case when PhotoType=0 then '店招' when PhotoType=1 then '吧台' when PhotoType=2 then '堆头'  end as PhotoType ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode and t.ofccode='"+SqlText(userOffice)+"'";
			// The uploader is matched by Phonecode; with this left join a photo whose uploader is
			// missing still appears, with null name, area and office.
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			// Iflag is unqualified, so it must stay unique among the joined tables' columns or the
			// query fails as ambiguous.
			sql+=" where Iflag=1";
		}
		else if(roleCode=="14")//办事处经理//
		{
			sql=@"select  row_number() over(order by photo.SCDate desc) as rowindex, u.realname,photo.Photocode,area.Areaname,o.ofcname,t.Telname,photo.SCDate,photo.PhotoName ,";
			sql+=@" case when PhotoType=0 then '店招' when PhotoType=1 then '吧台' when PhotoType=2 then '堆头'  end as PhotoType ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			// This inner join tests u.userarea, so a photo with no matching uploader, or an
			// uploader from another area, is dropped even though the user join above is a left
			// join.
			sql+=" inner join t_b_Area  area on u.userarea=area.Areacode and area.Areacode='"+SqlText(userAreaCode)+"'";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="15"|| roleCode=="16")//经理//
		{
			sql=@"select  row_number() over(order by photo.SCDate desc) as rowindex, u.realname,photo.Photocode,area.Areaname,o.ofcname,t.Telname,photo.SCDate,photo.PhotoName ,";
			sql+=@" case when PhotoType=0 then '店招' when PhotoType=1 then '吧台' when PhotoType=2 then '堆头'  end as PhotoType ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			// Because the business-line join below is inner, a photo whose uploader or uploader's
			// company is missing is dropped as well.
			sql+=" left join t_B_inc ti on u.userinc=ti.inccode ";
			// The business-line join is inner, so only photos of users in the caller's business
			// line are returned.
			sql+=" inner join t_b_businesssalle te on ti.BusLeCode=te.BusLeCode and te.BusLeCode='"+SqlText(userBusLe)+"'";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="17"|| roleCode=="1"||roleCode=="20" || roleCode=="27")//管理员//
		{
			// Admin codes see all photos that pass the call-record and terminal joins.
			sql=@"select  row_number() over(order by photo.SCDate desc) as rowindex, u.realname,photo.Photocode,area.Areaname,o.ofcname,t.Telname,photo.SCDate,photo.PhotoName ,";
			sql+=@" case when PhotoType=0 then '店招' when PhotoType=1 then '吧台' when PhotoType=2 then '堆头'  end as PhotoType ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="12")//礼品员//
		{
            // Role 12 sees only photos taken at terminals in userOffice whose businesscode equals
            // the caller's own user code.
            sql = @"select  row_number() over(order by photo.SCDate desc) as rowindex, u.realname,photo.Photocode,area.Areaname,o.ofcname,t.Telname,photo.SCDate,photo.PhotoName ,";
			sql+=@" case when PhotoType=0 then '店招' when PhotoType=1 then '吧台' when PhotoType=2 then '堆头'  end as PhotoType ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode and t.ofccode='"+SqlText(userOffice)+"' and t.businesscode='"+SqlText(usercode)+"'";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode ";
			sql+=" where Iflag=1";
		}
		else 
		{
			// Any other code, including 18 and null, sees photos unfiltered, just as the admin
			// codes do.
			sql=@"select  row_number() over(order by photo.SCDate desc) as rowindex, u.realname,photo.Photocode,area.Areaname,o.ofcname,t.Telname,photo.SCDate,photo.PhotoName ,";
			sql+=@" case when PhotoType=0 then '店招' when PhotoType=1 then '吧台' when PhotoType=2 then '堆头'  end as PhotoType ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}

		return sql;
	}
		/// <summary>
		/// 获得查看图片列表的行数
		/// </summary>
		/// <param name="roleCode">角色代码</param>
		/// <param name="userAreaCode">用戶區域代碼</param>
		/// <param name="userIncCode">用戶公司代碼</param>
		/// <param name="userBusLe">用戶常規代碼（KA/非KA）</param>
		/// <param name="userOffice">用戶辦事處代碼</param>
		/// <param name="usercode">登錄用戶代碼</param>
		/// <returns>ImgSql</returns>
	public static string getCountImgQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe,string userOffice,string usercode)
	{
	
		// Each branch repeats the joins and filters of the matching getImgQuery branch, so T_count
		// equals the number of rows that query returns for the same arguments.
		string sql="";
		if(roleCode=="13")//BOSS//
		{
			// Returns one row with one column, T_count.
			sql=@"select count(*)T_count ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode and t.ofccode='"+SqlText(userOffice)+"'";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="14")//办事处经理//
		{
			sql=@"select count(*)T_count ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			// As in the list query, this inner join on the uploader's area drops photos with no
			// uploader or an uploader from another area.
			sql+=" inner join t_b_Area  area on u.userarea=area.Areacode and area.Areacode='"+SqlText(userAreaCode)+"'";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="15"|| roleCode=="16")//经理//
		{
			sql=@"select count(*)T_count ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_B_inc ti on u.userinc=ti.inccode ";
			// Only photos whose uploader's company belongs to userBusLe are counted.
			sql+=" inner join t_b_businesssalle te on ti.BusLeCode=te.BusLeCode and te.BusLeCode='"+SqlText(userBusLe)+"'";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="17"|| roleCode=="1"||roleCode=="20" || roleCode=="27")//管理员//
		{
			sql=@"select count(*)T_count ";
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}
		else if(roleCode=="12")//礼品员//
		{
            // Counts only photos at terminals in the caller's office whose businesscode is the
            // caller's user code.
            sql = @"select count(*)T_count ";  
			sql+=@"   from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode and t.ofccode='"+SqlText(userOffice)+"' and t.businesscode='"+SqlText(usercode)+"'";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode ";
			sql+=" where Iflag=1";
		}
		else
		{
			// Codes matching no branch count every photo that has a call record and a terminal.
			sql=@"select count(*)T_count ";
			sql+=@"  from dbo.T_B_Photo photo ";
			sql+=" inner join t_b_daily_callon c on photo.seecode=c.id";
			sql+=" inner join T_b_Terminal t on c.terminalcode=t.Telcode ";
			sql+=" left join t_b_user u on photo.Phonecode=u.username  ";
			sql+=" left join t_b_Area  area on u.userarea=area.Areacode ";
			sql+=" left join t_b_office  o on u.useroffice = o.ofcCode";
			sql+=" where Iflag=1";
		}

		return sql;
	}
	}
}
