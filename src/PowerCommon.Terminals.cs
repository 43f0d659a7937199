/*
 * Builds SQL Server query text that lists or counts terminal records, limited to what the caller's
 * role code allows. Each public method chooses a branch by comparing roleCode with fixed strings.
 * Role 13 is limited by office, 14 by area, 15 and 16 by business line, and 12 by office and
 * business code. Role codes 17, 1 and 20, 27, and any other code, get no scope filter. Caller
 * values pass through EscapeSql before they are concatenated, and every statement ends in "where
 * 1=1", so a caller can append further conditions that start with "and". The methods only return
 * text and never open a connection.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
namespace RalsaTec
{
    public partial class PowerCommon
    {

        /// <summary>
        /// Doubles every single quote so that the value stays inside the '...' literal it is pasted
        /// into; for example, O'Neil becomes O''Neil. A null input returns null, and C# string
        /// concatenation treats null as empty, so a null code produces the literal '' in the SQL.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据用户角色获取终端查询语句
        /// </summary>
        public static String getTelQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice,string BusinessCode)
        {
            // Builds the terminal list query. Every branch selects the same seven columns in the
            // same order, so a reader of the result does not depend on the role. Only the join
            // chain and filter after the three shared joins change from branch to branch.
            string sql = "";

            // Role 13 limits terminals to the caller's office, reached through the terminal's
            // line.
            if (roleCode == "13")
            {
                // row_number numbers the rows newest first by createdate, so the most recently
                // created terminal gets rowindex 1.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tp.TelTypeName,tm.TelName,tm.TelAddress,tb.LineName,d.TelPtltypeName from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                // A terminal linked to two lines in T_b_LineTemainal produces two rows, one per
                // line. A terminal with no line still appears here, with a null LineName.
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += " left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                // This join is inner, and its condition needs tb.ofccode, so it drops terminals
                // with no line and terminals whose line belongs to another office. The earlier
                // left joins therefore behave like inner ones in this branch.
                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "' ";
                // The derived table d keeps the t_b_xycontent rows whose indexID is the highest
                // among a terminal's records whose XyTime..xyEndTime window contains getdate(). It
                // then attaches the protocol type name to those rows. Terminals with no currently
                // valid record still appear, with a null TelPtltypeName.
                sql += " left outer join  (SELECT  a.TelPtltypeName, b.tmnlCode \tFROM t_b_xycontent as b LEFT OUTER JOIN t_b_TerminalProtocoltype as a ON b.XyType = a.TelPtltypeCode where b.indexID in (select max(indexID) from dbo.t_b_xycontent where XyTime <= getdate() and xyEndTime >= getdate() group by  tmnlCode)) as d on tm.TelCode = d.tmnlCode where 1=1";

            }
            else if (roleCode == "14")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tp.TelTypeName,tm.TelName,tm.TelAddress,tb.LineName,d.TelPtltypeName from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " left outer join t_B_office tc on tb.ofccode=tc.ofccode ";
                // Role 14 limits terminals by area. The office join is left, but the inner area
                // join needs tc.areacode to equal the user's area, so terminals whose line or
                // office is missing are dropped.
                sql += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSql(userAreaCode) + "' ";
                sql += " left outer join  (SELECT  a.TelPtltypeName, b.tmnlCode \tFROM t_b_xycontent as b LEFT OUTER JOIN t_b_TerminalProtocoltype as a ON b.XyType = a.TelPtltypeCode where b.indexID in (select max(indexID) from dbo.t_b_xycontent where XyTime <= getdate() and xyEndTime >= getdate() group by  tmnlCode)) as d on tm.TelCode = d.tmnlCode where 1=1";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tp.TelTypeName,tm.TelName,tm.TelAddress,tb.LineName,d.TelPtltypeName from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " left outer join t_B_office tc on tb.ofccode=tc.ofccode ";
                sql += " left outer join  t_b_area td on tc.areacode=td.areacode ";
                // Roles 15 and 16 go one level further up: line to office, office to area, and
                // area to business line. The inner join on the user's BusLeCode decides which rows
                // remain.
                sql += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSql(userBusLe) + "' ";
                sql += " left outer join  (SELECT  a.TelPtltypeName, b.tmnlCode \tFROM t_b_xycontent as b LEFT OUTER JOIN t_b_TerminalProtocoltype as a ON b.XyType = a.TelPtltypeCode where b.indexID in (select max(indexID) from dbo.t_b_xycontent where XyTime <= getdate() and xyEndTime >= getdate() group by  tmnlCode)) as d on tm.TelCode = d.tmnlCode where 1=1";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // These four role codes get no scope join, so every terminal is listed. This text
                // is the same as the final else branch.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tp.TelTypeName,tm.TelName,tm.TelAddress,tb.LineName,d.TelPtltypeName from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";
                sql += " left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                // This is the same protocol subquery as in the other branches, so TelPtltypeName
                // means the same thing for every role.
                sql += " left outer join  (SELECT  a.TelPtltypeName, b.tmnlCode \tFROM t_b_xycontent as b LEFT OUTER JOIN t_b_TerminalProtocoltype as a ON b.XyType = a.TelPtltypeCode where b.indexID in (select max(indexID) from dbo.t_b_xycontent where XyTime <= getdate() and xyEndTime >= getdate() group by  tmnlCode)) as d on tm.TelCode = d.tmnlCode where 1=1";

            }
            else if (roleCode == "12")
            {

                // Role 12 is limited by business code rather than by the office join.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tp.TelTypeName,tm.TelName,tm.TelAddress,tb.LineName,d.TelPtltypeName from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";
                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                // The office condition sits in the ON clause of a left outer join, so it only
                // decides whether tc matches. It removes no rows, and no tc column is selected.
                sql += " left outer join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "'";
                // The only row filter in this branch is tm.BusinessCode equal to the escaped
                // BusinessCode argument. A null argument becomes '' through the concatenation.
                sql += " left outer join  (SELECT  a.TelPtltypeName, b.tmnlCode \tFROM t_b_xycontent as b LEFT OUTER JOIN t_b_TerminalProtocoltype as a ON b.XyType = a.TelPtltypeCode where b.indexID in (select max(indexID) from dbo.t_b_xycontent where XyTime <= getdate() and xyEndTime >= getdate() group by  tmnlCode)) as d on tm.TelCode = d.tmnlCode where 1=1 and tm.BusinessCode = '"+EscapeSql(BusinessCode)+"'";
            }
            else
            {
                // Any role code not named above, including null or an empty string, lands here and
                // lists all terminals without a scope filter.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tp.TelTypeName,tm.TelName,tm.TelAddress,tb.LineName,d.TelPtltypeName from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";
                sql += " left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " left outer join  (SELECT  a.TelPtltypeName, b.tmnlCode \tFROM t_b_xycontent as b LEFT OUTER JOIN t_b_TerminalProtocoltype as a ON b.XyType = a.TelPtltypeCode where b.indexID in (select max(indexID) from dbo.t_b_xycontent where XyTime <= getdate() and xyEndTime >= getdate() group by  tmnlCode)) as d on tm.TelCode = d.tmnlCode where 1=1";



            }
            // The returned text ends in "where 1=1", optionally followed by the role 12 business
            // filter. Appended conditions must begin with "and".
            return sql;
        }
        /// <summary>
        /// 根据用户角色获取终端总数查询语句
        /// </summary>
        public static String getCountTelQuery(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice,string BusinessCode)
        {
            // Builds the count query that pairs with getTelQuery. Each role branch repeats that
            // method's scope joins and filters but leaves out the protocol subquery d. Because d
            // is a left join, this does not by itself remove any terminals from the count.
            string sql = "";

            if (roleCode == "13")
            {
                // The single result column is aliased T_count. The alias follows count(*) with no
                // space, which T-SQL accepts.
                sql = " select count(*)T_count from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                // This has the same inner office join as the role 13 list query, so terminals with
                // no line, or with a line in another office, are not counted.
                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "' where 1=1";
            }
            else if (roleCode == "14")
            {
                sql = " select count(*)T_count from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " left outer join t_B_office tc on tb.ofccode=tc.ofccode ";
                // The area restriction comes from this inner join, as in the role 14 list query.
                // Terminals whose office or area chain is missing are excluded.
                sql += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSql(userAreaCode) + "' where 1=1";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sql = " select count(*)T_count from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " left outer join t_B_office tc on tb.ofccode=tc.ofccode ";
                sql += " left outer join  t_b_area td on tc.areacode=td.areacode ";
                // Only terminals whose area's business line equals userBusLe are counted. This
                // mirrors the role 15 and 16 list query.
                sql += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSql(userBusLe) + "' where 1=1";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                // The type and line joins match the list query's joins apart from the protocol
                // subquery.
                sql = " select count(*)T_count from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";
                // A terminal joined to several lines counts once per line, just as it appears once
                // per line in the list.
                sql += " left outer join t_b_line tb on ta.LineCode=tb.LineCode where 1=1";

            }
            else if (roleCode == "12")
            {
                // Role 12 counts through the same joins as its list query.
                sql = " select count(*)T_count from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  left outer join t_b_line tb on ta.LineCode=tb.LineCode ";
                // The left office join removes no rows, so the count is limited only by
                // tm.BusinessCode matching the escaped BusinessCode.
                sql += " left outer join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "' where 1=1 and tm.BusinessCode = '" + EscapeSql(BusinessCode) + "'";

            }
            else
            {
               
                // The fallback counts every terminal row produced by the line joins, matching the
                // unscoped list branch.
                sql = " select count(*)T_count from t_b_terminal tm ";
                sql += " left outer join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left outer join T_b_LineTemainal ta on tm.telcode=ta.telcode ";
                sql += " left outer join t_b_line tb on ta.LineCode=tb.LineCode where 1=1";

            }
            // The returned count text also ends in a where clause, so filters appended to the list
            // query can be appended here too.
            return sql;
        }
        /// <summary>
        /// Builds a wider, detailed terminal query. It takes no business code, and it joins line
        /// users, dealers and products through inner joins.
        /// </summary>
        public static String getTelQuery2(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice)
        {
            string sql = "";
            if (roleCode == "13")
            {
                // The columns include office, line, user, dealer and product fields. row_number
                // again numbers rows newest first by createdate.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tc.ofcName,tb.LineName,tu.realname,tm.TelCode,tp.TelTypeName,tm.TelName,tm.keyuser,tm.keyusertel,tbd.DlerName,tm.TelCapacity,tm.TelAddress,tm.TelFlag,tm.TelOther,tm.createDate,telp.protID,telp.protName from t_b_terminal tm ";
                // Unlike getTelQuery, these joins are inner. A terminal without a type row or a
                // line link is left out of the result entirely.
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " inner join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  inner join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " inner join T_b_LineUser tk on tb.linecode=tk.linecode ";
                // Only the user lookup is a left join, so a line user code with no matching
                // t_b_user row still returns the row, with a null realname.
                sql += " left join t_b_user tu on tk.usercode=tu.username ";
                // A terminal must have at least one dealer link and one product row to appear.
                // Several dealers or products multiply its rows, one per combination with its
                // lines and line users.
                sql += " inner join T_o_DealerTermainal toi on tm.telcode=toi.TerminalCode";
                sql += " inner join t_b_Dealer tbd on toi.DlerCode=tbd.DlerCode";
                sql += " inner join t_o_terminalProduct telp on tm.telcode=telp.TelCode";


                // Role 13 requires the line's office to be the caller's office. Because the join
                // is inner, terminals on other offices drop out.
                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "' where 1=1";

            }
            else if (roleCode == "14")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tc.ofcName,tb.LineName,tu.realname,tm.TelCode,tp.TelTypeName,tm.TelName,tm.keyuser,tm.keyusertel,tbd.DlerName,tm.TelCapacity,tm.TelAddress,tm.TelFlag,tm.TelOther,tm.createDate,telp.protID,telp.protName from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " inner join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  inner join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " inner join T_b_LineUser tk on tb.linecode=tk.linecode ";
                sql += " left join t_b_user tu on tk.usercode=tu.username ";
                sql += " inner join T_o_DealerTermainal toi on tm.telcode=toi.TerminalCode";
                sql += " inner join t_b_Dealer tbd on toi.DlerCode=tbd.DlerCode";
                sql += " inner join t_o_terminalProduct telp on tm.telcode=telp.TelCode";


                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                // Role 14 requires the office's area to be userAreaCode, again through inner
                // joins.
                sql += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSql(userAreaCode) + "' where 1=1";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tc.ofcName,tb.LineName,tu.realname,tm.TelCode,tp.TelTypeName,tm.TelName,tm.keyuser,tm.keyusertel,tbd.DlerName,tm.TelCapacity,tm.TelAddress,tm.TelFlag,tm.TelOther,tm.createDate,telp.protID,telp.protName from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " inner join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  inner join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " inner join T_b_LineUser tk on tb.linecode=tk.linecode ";
                sql += " left join t_b_user tu on tk.usercode=tu.username ";
                sql += " inner join T_o_DealerTermainal toi on tm.telcode=toi.TerminalCode";
                sql += " inner join t_b_Dealer tbd on toi.DlerCode=tbd.DlerCode";
                sql += " inner join t_o_terminalProduct telp on tm.telcode=telp.TelCode";


                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode ";
                sql += " inner join  t_b_area td on tc.areacode=td.areacode ";
                // Roles 15 and 16 restrict by the area's business line, chaining office, area and
                // business-line joins, all of them inner.
                sql += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSql(userBusLe) + "' where 1=1";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tc.ofcName,tb.LineName,tu.realname,tm.TelCode,tp.TelTypeName,tm.TelName,tm.keyuser,tm.keyusertel,tbd.DlerName,tm.TelCapacity,tm.TelAddress,tm.TelFlag,tm.TelOther,tm.createDate,telp.protID,telp.protName from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " inner join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  inner join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " inner join T_b_LineUser tk on tb.linecode=tk.linecode ";
                sql += " left join t_b_user tu on tk.usercode=tu.username ";
                sql += " inner join T_o_DealerTermainal toi on tm.telcode=toi.TerminalCode";
                sql += " inner join t_b_Dealer tbd on toi.DlerCode=tbd.DlerCode";
                sql += " inner join t_o_terminalProduct telp on tm.telcode=telp.TelCode ";


                // These roles have no scope filter, but the inner office join still requires the
                // line's office to exist in t_B_office.
                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode  where 1=1";
            }
            else if (roleCode == "12")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tc.ofcName,tb.LineName,tu.realname,tm.TelCode,tp.TelTypeName,tm.TelName,tm.keyuser,tm.keyusertel,tbd.DlerName,tm.TelCapacity,tm.TelAddress,tm.TelFlag,tm.TelOther,tm.createDate,telp.protID,telp.protName from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " inner join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  inner join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " inner join T_b_LineUser tk on tb.linecode=tk.linecode ";
                sql += " left join t_b_user tu on tk.usercode=tu.username ";
                sql += " inner join T_o_DealerTermainal toi on tm.telcode=toi.TerminalCode";
                sql += " inner join t_b_Dealer tbd on toi.DlerCode=tbd.DlerCode";
                sql += " inner join t_o_terminalProduct telp on tm.telcode=telp.TelCode";


                // Unlike role 12 in getTelQuery, this branch filters by office through an inner
                // join and has no business code condition.
                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "' where 1=1";
            }
            else
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tc.ofcName,tb.LineName,tu.realname,tm.TelCode,tp.TelTypeName,tm.TelName,tm.keyuser,tm.keyusertel,tbd.DlerName,tm.TelCapacity,tm.TelAddress,tm.TelFlag,tm.TelOther,tm.createDate,telp.protID,telp.protName from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " inner join T_b_LineTemainal ta on tm.telcode=ta.telcode ";

                sql += "  inner join t_b_line tb on ta.LineCode=tb.LineCode ";
                sql += " inner join T_b_LineUser tk on tb.linecode=tk.linecode ";
                sql += " left join t_b_user tu on tk.usercode=tu.username ";
                sql += " inner join T_o_DealerTermainal toi on tm.telcode=toi.TerminalCode";
                sql += " inner join t_b_Dealer tbd on toi.DlerCode=tbd.DlerCode";
                sql += " inner join t_o_terminalProduct telp on tm.telcode=telp.TelCode ";


                // The fallback matches the unscoped branch above: every terminal that satisfies
                // all the inner joins.
                sql += " inner join t_B_office tc on tb.ofccode=tc.ofccode  where 1=1";
            }
            return sql;
        }


        /// <summary>
        /// 根据用户角色获取终端查询语句
        /// </summary>
        public static String getTelQuery1(string roleCode, string userAreaCode, string userIncCode, string userBusLe, string userOffice, string usercode)
        {
            // Builds a terminal query that takes the office straight from tm.ofccode instead of
            // going through the line. It attaches the protocol type through a middle table and
            // maps the state code to a text label.
            string sql = "";
            if (roleCode == "13")
            {
                // telState 0, 1 and 2 map to three Chinese status labels in TelFlag. Any other
                // value, or null, gives a null TelFlag because the CASE has no ELSE.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tl.TelPtltypeName,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                // The protocol chain uses three left joins, so terminals without a protocol still
                // appear with a null TelPtltypeName. A terminal with several protocol rows appears
                // once per row.
                sql += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                sql += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                sql += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";

                // Role 13 filters on the terminal's own ofccode in the inner join's ON clause,
                // which drops terminals of other offices.
                sql += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tm.ofccode='" + EscapeSql(userOffice) + "' where 1=1";

            }
            else if (roleCode == "14")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                sql += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                sql += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";

                sql += " inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                // Role 14 reaches the area from the terminal's own office rather than from a line.
                // Terminals whose office or area row is missing are excluded.
                sql += " inner join  t_b_area td on tc.areacode=td.areacode and td.areacode='" + EscapeSql(userAreaCode) + "' where 1=1";

            }
            else if (roleCode == "15" || roleCode == "16")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                sql += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                sql += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";

                sql += " inner join t_B_office tc on tm.ofccode=tc.ofccode ";
                sql += " inner join  t_b_area td on tc.areacode=td.areacode ";
                // te matches only when the area's BusLeCode is the user's. Terminals of other
                // business lines are dropped because the join is inner.
                sql += " inner join t_b_businesssalle te on td.BusLeCode=te.BusLeCode and te.BusLeCode='" + EscapeSql(userBusLe) + "' where 1=1";

            }
            else if (roleCode == "17" || roleCode == "1" || roleCode == "20" || roleCode == "27")
            {
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode";
                sql += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                sql += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                sql += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                // The only condition is 1=1, so these roles see every terminal that has a type
                // row.
                sql += " where 1=1";

            }
            else if (roleCode == "12")
            {
                // In this branch the column order differs from the other branches: TelTypeName
                // comes before ofccode, and TelPtltypeName comes after TelName. Rows should be
                // read by column name.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tp.TelTypeName,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tm.TelName,tl.TelPtltypeName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode ";
                sql += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                sql += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                sql += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";

                // Role 12 filters by the terminal's office through the inner join and by
                // tm.BusinessCode. The business code value comes from the usercode parameter.
                sql += " inner join t_B_office tc on tm.ofccode=tc.ofccode and tc.ofccode='" + EscapeSql(userOffice) + "' where 1=1 and tm.BusinessCode='" + EscapeSql(usercode) + "'";
            }
            else
            {
                // Unknown role codes also get the unscoped text, the same as the 17, 1, 20 and 27
                // branch.
                sql = " select row_number() over (order by tm.createdate desc) as rowindex,tm.TelCode,tm.TelShortCode,tm.ofccode,tm.BusinessCode,tm.TelTypeCode,tp.TelTypeName,tl.TelPtltypeName,tm.TelName,tm.TelAddress,(case tm.telState when 0 then '营业' when 1 then '未营业' when 2 then '停业' end) TelFlag,tm.TelOther,tm.createDate,tm.keyuser from t_b_terminal tm ";
                sql += " inner join t_b_TerminalType tp on tm.TelTypeCode=tp.TelTypeCode";
                sql += " left join t_o_TermainalProtocol_middle tk on tm.telcode=tk.telcode";
                sql += " left join t_b_TerminalProtocol tj on tk.telptlcode=tj.telptlcode";
                sql += " left join t_b_TerminalProtocoltype tl on tj.TelPtlTypeCode=tl.TelPtlTypeCode";
                sql += " where 1=1";



            }
            // As with the other builders, the result ends in a where clause ready for appended
            // "and" conditions.
            return sql;
        }
    }


}
