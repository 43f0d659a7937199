/*
 * Builds SQL query text that scopes lookup lists, listing queries and count queries to the
 * caller's role. Roles 12 to 16 get a filter on one of the user's own codes (company, business
 * division, area or office), chosen per method. Roles 17, 1, 20 and 27 get unfiltered text, and so
 * do most other roles. Each method only returns a string and runs nothing itself. Each user value
 * placed inside a quoted literal first passes through safeSql, which doubles apostrophes so that
 * the value stays inside its quotes.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace RalsaTec{public partial class PowerCommon {
/// <summary>
/// Returns active company rows (inccode, incname, ID). Roles 12 to 16 see only the row whose
/// inccode equals userIncCode. All other role codes, named admins or not, get the same unfiltered
/// text, because the last two branches build identical strings.
/// </summary>
public static string getIncIng(string roleCode,string userIncCode){
string Group_sql="";
if(roleCode=="13" || roleCode=="14" || roleCode=="15" || roleCode=="16" || roleCode=="12"){//办事处、区域管理员、经营部经理、经营部管理员
 // With userIncCode "a'b", safeSql yields "a''b", so the text ends inccode='a''b' and state=1 and
 // the database compares against a'b.
 Group_sql="select inccode,incname,ID from t_b_inc where inccode='"+safeSql(userIncCode)+"' and state=1";
}
else if(roleCode=="17"  || roleCode == "1" || roleCode=="20" || roleCode == "27" ){//10级管理员 或是系统管理员
 Group_sql="select inccode,incname,ID from t_b_inc where state=1";
}
else {//销售员、序时员、促销员等
 Group_sql="select inccode,incname,ID from t_b_inc where state=1";
}
return Group_sql;}
/// <summary>
/// Returns business-division rows with state 1. Roles 12 to 16 are limited to userBusLe. The
/// other branches carry no user value in the text.
/// </summary>
public static string getBusLeIng(string roleCode,string userIncCode,string userBusLe){
string Group_sql="";
// Roles 13, 14, 15, 16 and 12 each build the same text, so the order of these checks does not
// change the result. If userBusLe is null, safeSql returns null and C# concatenation treats it as
// empty, so the literal becomes '' and matches only rows with an empty code.
if(roleCode=="13" ){
 Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.BusLeCode='"+safeSql(userBusLe)+"' and tb.state=1";
}
 else if(roleCode=="14" ){
 Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.BusLeCode='"+safeSql(userBusLe)+"' and tb.state=1";
}
else if(roleCode=="15"  ){
 Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.BusLeCode='"+safeSql(userBusLe)+"' and tb.state=1";
}
else if(roleCode=="16" ){
 Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.BusLeCode='"+safeSql(userBusLe)+"' and tb.state=1";
}
else if(roleCode=="17" || roleCode=="1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
 Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.state=1";
}
else if(roleCode=="12" ){
 Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.BusLeCode='"+safeSql(userBusLe)+"' and tb.state=1";
}else{
// Any role code not listed above, including null, reaches this branch and gets the same unfiltered
// text as the admin branch.
Group_sql="select tb.BusLeCode,tb.BusLeName,tb.ID from t_b_BusinessSalle tb where tb.state=1";
}
return Group_sql;}
/// <summary>
/// Returns active area rows (areacode, areaname, ID). Roles 13, 14 and 12 narrow by the user's area
/// code, while roles 15 and 16 narrow by the business-division code stored on the area row, so they
/// see every area in their division. userIncCode never reaches the text.
/// </summary>
public static string getAreaIng(string roleCode,string userAreaCode,string userIncCode,string userBusLe){
string Group_sql="";
if( roleCode=="13" ){
 Group_sql="select tb.areacode,tb.areaname,ID from t_b_area tb where tb.areacode='"+safeSql(userAreaCode)+"' and tb.state=1";
}
else if(roleCode=="14" ){
 Group_sql="select tb.areacode,tb.areaname,ID from t_b_area tb where tb.areacode='"+safeSql(userAreaCode)+"' and tb.state=1";
}
else if(roleCode=="15" || roleCode=="16" ){
 // The filter is on t_b_area's own BusLeCode column, so no join is needed to scope areas to a
 // division.
 Group_sql="select tb.areacode,tb.areaname,ID from t_b_area tb where  tb.BusLeCode='"+safeSql(userBusLe)+"' and tb.state=1";
}
else if( roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
 Group_sql="select tb.areacode,tb.areaname,ID from t_b_area tb  where  tb.state=1";
}
else{
// Role 12 is tested inside the final else, after the admin check, but it still reaches this branch
// because no earlier branch matches "12".
if(roleCode=="12"){
 Group_sql="select tb.areacode,tb.areaname,ID from t_b_area tb where tb.areacode='"+safeSql(userAreaCode)+"' and tb.state=1";
}else{
 Group_sql="select tb.areacode,tb.areaname,ID from t_b_area tb  where  tb.state=1";}
}
return Group_sql;}
/// <summary>
/// Returns office rows (ofcCode, ofcName, ID) scoped by role: roles 13 and 12 get their own office,
/// role 14 gets offices in their area, and roles 15 and 16 get offices in their business division.
/// The narrowing in the 14 and 15/16 branches comes from inner joins, and those two branches add no
/// state condition, so inactive offices appear there too.
/// </summary>
public static string getOfficeIng(string roleCode,string userAreaCode,string userIncCode,string userBusLe,string userOffice){
string Group_sql="";
if( roleCode=="13" ){
 Group_sql="select ta.ofcCode,ta.ofcName,ID from t_b_Office ta where ta.ofcCode='"+safeSql(userOffice)+"' and ta.state=1";
}
else if(roleCode=="14" ){
 Group_sql="select ta.ofcCode,ta.ofcName,ta.ID from t_b_Office ta";
 // The area filter sits in the join condition. With an inner join this keeps only offices whose
 // areacode equals userAreaCode, the same as filtering in WHERE. The trailing where 1=1 leaves
 // room for text starting with " and".
 Group_sql=Group_sql+" inner join  t_b_area tb on ta.areacode=tb.areacode and tb.areacode='"+safeSql(userAreaCode)+"' where 1=1";
}
else if(roleCode=="15" || roleCode=="16" ){
 Group_sql="select ofcCode,ofcName,ta.ID from t_b_Office ta";
  Group_sql+=" inner join  t_b_area tb on ta.areacode=tb.areacode ";
 // The two inner joins chain office to area to business division. An office is kept only when its
 // area belongs to the division named by userBusLe.
 Group_sql+=" inner join t_b_businesssalle tc on tb.BusLeCode=tc.BusLeCode and tc.BusLeCode='"+safeSql(userBusLe)+"' where 1=1";
}
else if( roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
Group_sql="select ta.ofcCode,ta.ofcName,ta.ID from t_b_Office ta where  ta.state=1";
}
else{
if(roleCode=="12"){
 Group_sql="select ta.ofcCode,ta.ofcName,ta.ID from t_b_Office ta where ta.ofcCode='"+safeSql(userOffice)+"' and ta.state=1";
}else{
 Group_sql="select ta.ofcCode,ta.ofcName,ta.ID from t_b_Office ta where  ta.state=1";}
}
return Group_sql;}
/// <summary>
/// Returns users with role 12 (username, realname, ID) whose userOffice contains offic. The role
/// decides one extra equality filter: office for 13 and 12, area for 14, business division for 15
/// and 16, none for the admin codes and other roles.
/// </summary>
public static string getOfficeUserIng(string roleCode,string userAreaCode,string userIncCode,string userBusLe,string userOffice,string offic){
string Group_sql="";
if( roleCode=="13" ){
 // offic is wrapped in % for a LIKE match. safeSql escapes only apostrophes, so % or _ inside
 // offic still act as wildcards. An empty or null offic gives like '%%', which matches every
 // non-null userOffice.
 Group_sql="select username,realname,ID from t_b_user where userOffice='"+safeSql(userOffice)+"' and userOffice like '%"+safeSql(offic)+"%' and role=12";
}
else if(roleCode=="14" ){
 Group_sql="select username,realname,ID from t_b_user where userArea='"+safeSql(userAreaCode)+"' and userOffice like '%"+safeSql(offic)+"%' and role=12";
}
else if(roleCode=="15" || roleCode=="16" ){
 Group_sql="select username,realname,ID from t_b_user where BusLeCode='"+safeSql(userBusLe)+"'  and userOffice like '%"+safeSql(offic)+"%' and role=12";
}
else if( roleCode == "17" || roleCode == "1"  || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
 Group_sql="select username,realname,ID from t_b_user where  userOffice like '%"+safeSql(offic)+"%' and role=12";
}
else{
if(roleCode=="12"){
 Group_sql="select username,realname,ID from t_b_user where userOffice='"+safeSql(userOffice)+"' and userOffice like '%"+safeSql(offic)+"%' and role=12";
}else{
 Group_sql="select username,realname,ID from t_b_user where  userOffice like '%"+safeSql(offic)+"%' and role=12";}
}
return Group_sql;}
/// <summary>
/// Returns Userphoto, username and realname from t_b_user with no role or state condition. Users
/// are narrowed by office for roles 13 and 12, by area for 14 and by business division for 15 and
/// 16. Every branch ends in a WHERE clause, so text beginning with " and" can be appended.
/// </summary>
public static string getUserIng(string roleCode,string userAreaCode,string userIncCode,string userBusLe,string userOffice){
string Group_sql="";
if( roleCode=="13" ){
 Group_sql="select Userphoto,username,realname from t_b_user where userOffice='"+safeSql(userOffice)+"' ";
}
else if(roleCode=="14" ){
 Group_sql="select Userphoto,username,realname from t_b_user where userArea='"+safeSql(userAreaCode)+"' ";
}
else if(roleCode=="15" || roleCode=="16" ){
 Group_sql="select Userphoto,username,realname from t_b_user where BusLeCode='"+safeSql(userBusLe)+"' ";
}
else if( roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
 // where 1=1 is always true, so it only serves as the point to which further " and" conditions
 // attach.
 Group_sql="select Userphoto,username,realname from t_b_user where  1=1";
}
else{
if(roleCode=="12"){
 Group_sql="select Userphoto,username,realname from t_b_user where userOffice='"+safeSql(userOffice)+"' ";
}else{
 Group_sql="select Userphoto,username,realname from t_b_user where  1=1";}
}
return Group_sql;}

/// <summary>
/// Builds a listing of areas with their division name, company name and the user linked through the
/// area's usercode. Roles 13, 14 and 12 get only their own area, and roles 15 and 16 get areas in
/// their division. The text ends after where 1=1 with no ORDER BY, so further conditions can
/// follow.
/// </summary>
public static string getAreaQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe){
string Group_sql="";
if(roleCode=="13" ){
 // rowindex numbers the result rows from 1 in AreaCode order, so a caller can select a numbered
 // range in an outer query.
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 // All three joins are inner joins, so an area drops out of the result if its division, that
 // division's company, or a user whose username equals tb.usercode is missing.
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}else if(roleCode=="14"){
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}
else if(roleCode=="15" || roleCode=="16")
{
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 // For roles 15 and 16 the division filter sits in the inner join condition, which keeps only
 // areas whose division code equals userBusLe.
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode and ti.BusLeCode='"+safeSql(userBusLe)+"'";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";
}
 else if(roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";
 }else{
 if(roleCode=="12"){
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.areacode='"+safeSql(userAreaCode)+"'";
}else{
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";}
}
return Group_sql;}
/// <summary>
/// Has the same role scoping and columns as getAreaQuery, but the user comes from a left join on
/// users whose userarea is the area code and whose role is '14', not from the area's usercode.
/// </summary>
public static string getAreaQuery1(string roleCode,string userAreaCode,string userIncCode,string userBusLe){
string Group_sql="";
if(roleCode=="13" ){
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 // Because the join is a left join, an area with no role-14 user is still listed, with null
 // realname and Userphoto. An area with two such users appears twice, with two rowindex values.
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}else if(roleCode=="14"){
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}
else if(roleCode=="15" || roleCode=="16")
{
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode and ti.BusLeCode='"+safeSql(userBusLe)+"'";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1 ";
}
 else if(roleCode == "17" || roleCode == "1"  || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1 ";
 }else{
 if(roleCode=="12"){
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1 and tb.areacode='"+safeSql(userAreaCode)+"'";
}else{
 Group_sql="Select row_number() over(order by tb.AreaCode) as rowindex, tb.AreaCode,tb.AreaName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1 ";}
}
return Group_sql;}

/// <summary>
/// Counts rows using the same joins and role filters as getAreaQuery1, including the left join to
/// role-14 users. The count therefore matches that listing row for row, duplicates included, and
/// not the inner-join listing from getAreaQuery. The column is named T_count.
/// </summary>
public static string getCountAreaQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe){
string Group_sql="";
if(roleCode=="13" ){
 Group_sql="Select count(*)T_count from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 // Example: if area A01 has two role-14 users and the caller is role 13 in A01, count(*) returns
 // 2, not 1.
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}else if(roleCode=="14"){
 Group_sql="Select count(*)T_count from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}
else if(roleCode=="15" || roleCode=="16")
{
 Group_sql="Select count(*)T_count from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode and ti.BusLeCode='"+safeSql(userBusLe)+"'";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1  ";
}
 else if(roleCode == "17" || roleCode == "1"  || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select count(*)T_count from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1 ";
 }else{
 if(roleCode=="12"){
 Group_sql="Select count(*)T_count from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql=Group_sql+" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1  and tb.areacode='"+safeSql(userAreaCode)+"'";
}else{
 Group_sql="Select count(*)T_count from t_b_Area tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  left join t_B_user tu on tb.AreaCode=tu.userarea  and tu.role='14' where 1=1 ";}
}
return Group_sql;}
/// <summary>
/// Builds a listing of active t_b_Intendance rows with division, company and the user from
/// usercode, numbered newest first by createdate. Only roles 15 and 16 are narrowed, to their
/// division. All other roles, including 12 to 14, get the unfiltered text, and userAreaCode and
/// userIncCode are unused.
/// </summary>
public static string getIntendanceQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe){
string Group_sql="";

if(roleCode=="15" || roleCode=="16" )
{
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.InDanceCode,tb.InDanceName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Intendance tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode and ti.BusLeCode='"+safeSql(userBusLe)+"'";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.state=1 ";
}else if(roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.InDanceCode,tb.InDanceName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Intendance tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.state=1 ";
 }else{
 // This text is identical to the admin branch, so every role other than 15 and 16 sees all active
 // rows.
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.InDanceCode,tb.InDanceName,ti.BusLeName,tk.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_Intendance tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.state=1 ";
}
return Group_sql;}
/// <summary>
/// Counts with the same joins, state filter and role split as getIntendanceQuery, so the total
/// agrees with that listing's row count for the same arguments.
/// </summary>
public static string getCountIntendanceQuery(string roleCode,string userAreaCode,string userIncCode,string userBusLe){
string Group_sql="";

if(roleCode=="15" || roleCode=="16" )
{
 Group_sql="Select count(*)T_count from t_b_Intendance tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode and ti.BusLeCode='"+safeSql(userBusLe)+"'";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.state=1 ";
}
 else if(roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select count(*)T_count from t_b_Intendance tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.state=1 ";
 }else{
 Group_sql="Select count(*)T_count from t_b_Intendance tb ";
 Group_sql+=" inner join t_b_BusinessSalle ti on tb.BusLeCode=ti.BusLeCode";
 Group_sql+=" inner join t_b_inc tk on ti.inccode=tk.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.state=1 ";}

return Group_sql;}

/// <summary>
/// Builds a listing of business divisions with company name and the user from usercode, numbered
/// newest first by createdate. Roles 12 to 16 all get only the division in userBusLe, and admin
/// codes and other roles get every division. Unlike getBusLeIng, no state filter is applied, and
/// the inner join to t_b_user drops divisions whose usercode matches no username.
/// </summary>
public static string getBusLeQuery(string roleCode,string userIncCode,string userBusLe){
string Group_sql="";
if(roleCode=="13" ){
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.BusLeCode,tb.BusLeName,ti.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_BusinessSalle tb";
 Group_sql=Group_sql+" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}else if(roleCode=="14" ){
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.BusLeCode,tb.BusLeName,ti.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_BusinessSalle tb";
 Group_sql=Group_sql+" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}
else if(roleCode=="15" || roleCode=="16")
{
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.BusLeCode,tb.BusLeName,ti.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_BusinessSalle tb";
 Group_sql+=" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}
 else if(roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.BusLeCode,tb.BusLeName,ti.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_BusinessSalle tb";
 Group_sql+=" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";
 }else{
 if(roleCode=="12"){
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.BusLeCode,tb.BusLeName,ti.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_BusinessSalle tb";
 Group_sql=Group_sql+" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}else{
 Group_sql="Select row_number() over(order by tb.createdate desc) as rowindex, tb.BusLeCode,tb.BusLeName,ti.incname,tu.realname,tb.other,tb.state,tu.Userphoto from t_b_BusinessSalle tb";
 Group_sql+=" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";}
}
return Group_sql;}
/// <summary>
/// Counts with the same joins and role filters as getBusLeQuery. Each division joins at most as
/// many rows as there are users with its usercode as username, so the count matches that listing.
/// </summary>
public static string getCountBusLeQuery(string roleCode,string userIncCode,string userBusLe){
string Group_sql="";
if(roleCode=="13" ){
 Group_sql="Select count(*)T_count from t_b_BusinessSalle tb";
 Group_sql=Group_sql+" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}else if(roleCode=="14" ){
 Group_sql="Select count(*)T_count from t_b_BusinessSalle tb";
 Group_sql=Group_sql+" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}
else if(roleCode=="15" || roleCode=="16")
{
 Group_sql="Select count(*)T_count from t_b_BusinessSalle tb";
 Group_sql+=" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}
 else if(roleCode == "17" || roleCode == "1" || roleCode=="20" || roleCode == "27"){//10级管理员 或是系统管理员
  Group_sql="Select count(*)T_count from t_b_BusinessSalle tb";
 Group_sql+=" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";
 }else{
 if(roleCode=="12"){
 Group_sql="Select count(*)T_count from t_b_BusinessSalle tb";
 Group_sql=Group_sql+" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1  and tb.BusLeCode='"+safeSql(userBusLe)+"'";
}else{
 Group_sql="Select count(*)T_count from t_b_BusinessSalle tb";
 Group_sql+=" inner join t_b_inc ti on tb.inccode=ti.inccode  inner join t_B_user tu on tb.usercode=tu.username where 1=1 ";}
}
return Group_sql;}

/// <summary>
/// Doubles each apostrophe so that a value placed between single quotes in SQL text cannot end the
/// literal early. For example, ab' becomes ab'', which the database reads back as ab'. No other
/// character is changed.
/// </summary>
private static string safeSql(string value){
// A null input returns null rather than throwing. Callers concatenate the result, and C# turns a
// null operand into an empty string, so the literal becomes ''.
if(value==null){ return null; }
return value.Replace("'","''");}

}}
