/*
 * Checks PowerCommon's SQL builders in two ways. Most tests only inspect the text: a role bound to
 * an office, area or business line must carry a filter with its own escaped value, and
 * administrator role 1 must carry none. The later tests run the SQL on the test database after
 * Reset and compare the rows of a list query with the T_count of its count query. AssertScoped
 * performs the text check. AddSecondOrganisation adds an office, area and business line whose rows
 * a working filter must leave out.
 */
using System.Collections;
using System.Data;
using System.Linq;
using LQ_MSEC.DbUtility;
using MySqlConnector;
using RalsaTec;
using Xunit;
using static BackEnd.Tests.TestSupport;

namespace BackEnd.Tests
{
    /// <summary>
    /// PowerCommon's role-scoped SQL, family by family: a scoped role's text holds its own value,
    /// quote-escaped; an administrator's (role 1) does not.
    /// </summary>
    public class PowerCommonTests
    {
        /// <summary>
        /// Each value holds an apostrophe, so escaping shows as a doubled quote: A'x must appear as
        /// 'A''x'. Each value also differs, so a found filter shows which argument it came from.
        /// </summary>
        private const string Area = "A'x", Inc = "I'x", Bus = "B'x", Office = "O'x", User = "U'x";

        /// <summary>
        /// Each filter must appear in the scoped text and be absent from the administrator text.
        /// For example, getIncIng for role 13 must contain inccode='I''x', and for role 1 it must
        /// not.
        /// </summary>
        private static void AssertScoped(string scoped, string admin, params string[] filters)
        {
            foreach (string filter in filters)
            {
                Assert.Contains(filter, scoped);
                Assert.DoesNotContain(filter, admin);
            }
        }

        [Fact]
        public void OrganisationPickLists()
        {
            // Which column a role is filtered on depends on the builder: in the pick lists, role
            // 13 filters the inc code for getIncIng but the office code for getOfficeIng.
            AssertScoped(PowerCommon.getIncIng("13", Inc), PowerCommon.getIncIng("1", Inc), "inccode='I''x'");
            AssertScoped(PowerCommon.getBusLeIng("12", Inc, Bus), PowerCommon.getBusLeIng("1", Inc, Bus), "tb.BusLeCode='B''x'");
            AssertScoped(PowerCommon.getAreaIng("14", Area, Inc, Bus), PowerCommon.getAreaIng("1", Area, Inc, Bus), "tb.areacode='A''x'");
            AssertScoped(PowerCommon.getOfficeIng("13", Area, Inc, Bus, Office), PowerCommon.getOfficeIng("1", Area, Inc, Bus, Office), "ta.ofcCode='O''x'");
            AssertScoped(PowerCommon.getOfficeUserIng("14", Area, Inc, Bus, Office, ""), PowerCommon.getOfficeUserIng("1", Area, Inc, Bus, Office, ""), "userArea='A''x'");
            AssertScoped(PowerCommon.getUserIng("12", Area, Inc, Bus, Office), PowerCommon.getUserIng("1", Area, Inc, Bus, Office), "userOffice='O''x'");
        }

        [Fact]
        public void AreasAndIntendances()
        {
            AssertScoped(PowerCommon.getAreaQuery("14", Area, Inc, Bus), PowerCommon.getAreaQuery("1", Area, Inc, Bus), "tb.areacode='A''x'");
            AssertScoped(PowerCommon.getCountAreaQuery("13", Area, Inc, Bus), PowerCommon.getCountAreaQuery("1", Area, Inc, Bus), "tb.areacode='A''x'");
            AssertScoped(PowerCommon.getIntendanceQuery("15", Area, Inc, Bus), PowerCommon.getIntendanceQuery("1", Area, Inc, Bus), "ti.BusLeCode='B''x'");
        }

        [Fact]
        public void BusinessLines()
        {
            AssertScoped(PowerCommon.getBusLeQuery("13", Inc, Bus), PowerCommon.getBusLeQuery("1", Inc, Bus), "tb.BusLeCode='B''x'");
            AssertScoped(PowerCommon.getCountBusLeQuery("14", Inc, Bus), PowerCommon.getCountBusLeQuery("1", Inc, Bus), "tb.BusLeCode='B''x'");
        }

        [Fact]
        public void Offices()
        {
            AssertScoped(PowerCommon.getOfficeQuery("13", Area, Inc, Bus, Office), PowerCommon.getOfficeQuery("1", Area, Inc, Bus, Office), "tb.ofcCode='O''x'");
            AssertScoped(PowerCommon.getCountOfficeQuery("14", Area, Inc, Bus, Office), PowerCommon.getCountOfficeQuery("1", Area, Inc, Bus, Office), "tc.areacode='A''x'");
        }

        [Fact]
        public void LinesAndLineUsers()
        {
            AssertScoped(PowerCommon.getLineQuery("13", Area, Inc, Bus, Office), PowerCommon.getLineQuery("1", Area, Inc, Bus, Office), "te.ofcCode='O''x'");
            AssertScoped(PowerCommon.getLineUserQuery("14", Area, Inc, Bus, Office), PowerCommon.getLineUserQuery("1", Area, Inc, Bus, Office), "tc.areacode='A''x'");
        }

        [Fact]
        public void LineTerminals()
        {
            // A salesman-level role such as 12 is filtered twice here: by office and by the user's
            // own business code.
            AssertScoped(PowerCommon.getLineTerminalQuery("12", Area, Inc, Bus, Office, User), PowerCommon.getLineTerminalQuery("1", Area, Inc, Bus, Office, User),
                "tb.ofccode='O''x'", "tb.BusinessCode='U''x'");
        }

        [Fact]
        public void Dealers()
        {
            AssertScoped(PowerCommon.getDealerQuery("12", Area, Inc, Bus, Office, User), PowerCommon.getDealerQuery("1", Area, Inc, Bus, Office, User),
                "tc.ofccode='O''x'", "tb.bussicecode='U''x'");
            // The dealer level is appended unquoted. A value that reads as a number, such as " 2
            // ", is trimmed to 2, and text such as "2 or 1=1" becomes NULL instead of being pasted
            // in.
            Assert.EndsWith("DlerLevel=2", PowerCommon.getOneDealerIng("13", Area, Inc, Bus, Office, " 2 "));
            Assert.EndsWith("DlerLevel=NULL", PowerCommon.getOneDealerIng("13", Area, Inc, Bus, Office, "2 or 1=1"));
        }

        [Fact]
        public void Terminals()
        {
            AssertScoped(PowerCommon.getTelQuery("14", Area, Inc, Bus, Office, User), PowerCommon.getTelQuery("1", Area, Inc, Bus, Office, User), "td.areacode='A''x'");
            AssertScoped(PowerCommon.getTelQueryForExport("12", Area, Inc, Bus, Office, User), PowerCommon.getTelQueryForExport("1", Area, Inc, Bus, Office, User),
                "tc.ofccode='O''x'", "tm.BusinessCode='U''x'");
        }

        [Fact]
        public void WorkChecksAndCheckFlows()
        {
            AssertScoped(PowerCommon.getWorkCheckQuery("14", Area, Inc, Bus, Office), PowerCommon.getWorkCheckQuery("1", Area, Inc, Bus, Office), "ta.areacode='A''x'");
            AssertScoped(PowerCommon.getCheckFlowQuery("13", Area, Inc, Bus, Office), PowerCommon.getCheckFlowQuery("1", Area, Inc, Bus, Office), "tc.ofccode='O''x'");
        }

        [Fact]
        public void Users()
        {
            AssertScoped(PowerCommon.getUserQuery("13", Area, Inc, Bus, Office, ""), PowerCommon.getUserQuery("1", Area, Inc, Bus, Office, ""), "f.ofccode='O''x'");
            AssertScoped(PowerCommon.getCountUserQuery("14", Area, Inc, Bus, Office), PowerCommon.getCountUserQuery("1", Area, Inc, Bus, Office), "ar.areacode='A''x'");
        }

        [Fact]
        public void RolePowers()
        {
            // The roles excluded from a role list vary by role. Role 15 excludes 20, 27, 17, 1 and
            // 15, role 18 also excludes 16, 14, 13 and 12, role 1 excludes only itself (the
            // trailing space is part of the expected text), and an unlisted role such as 99 gets
            // roleid!=1.
            Assert.EndsWith("roleid not in(20,27,17,1,15)", PowerCommon.GetRolePower("15"));
            Assert.EndsWith("roleid not in(1) ", PowerCommon.GetRolePower("1"));
            Assert.EndsWith("roleid!=1", PowerCommon.GetRolePower("99"));
            Assert.EndsWith("roleid not in(20,27,17,1,15,16,14,13,12)", PowerCommon.GetRolePower("18"));
        }

        [Fact]
        public void Photos()
        {
            AssertScoped(PowerCommon.getImgQuery("12", Area, Inc, Bus, Office, User), PowerCommon.getImgQuery("1", Area, Inc, Bus, Office, User), "t.businesscode='U''x'");
        }

        [Fact]
        public void LoginRecordDeletesBeforeItInserts()
        {
            // The order is asserted: the delete runs first, so only the newly inserted row remains
            // for the user.
            ArrayList statements = PowerCommon.getExecLoginCount(User);
            Assert.Equal(new object[] { "delete t_b_LoginDate where userCode='U''x'", "insert into t_b_LoginDate(userCode,lastLogin) values('U''x',getdate())" },
                statements.ToArray());
        }

        /// <summary>
        /// Prepare sends the text to the server to be parsed without running it. A NoSuchTable
        /// error means the SQL passed the syntax check and failed only on a table; a syntax error
        /// would give another code and fail the test.
        /// </summary>
        [Fact]
        public void WorkCheckQueriesParseOnTheDatabase()
        {
            foreach (string role in new[] { "14", "15" })
            {
                foreach (string sql in new[] { PowerCommon.getWorkCheckQuery(role, Area, Inc, Bus, Office), PowerCommon.getCountWorkCheckQuery(role, Area, Inc, Bus, Office) })
                {
                    using var conn = Open();
                    var error = Assert.Throws<MySqlException>(() => new MySqlCommand(sql, conn).Prepare());
                    Assert.Equal(MySqlErrorCode.NoSuchTable, error.ErrorCode);
                }
            }
        }

        [Fact]
        public void WorkChecksJoinTheOfficeOfTheLine()
        {
            // Roles 13 and 12 must filter by the office of the terminal's line in both the list
            // and the count query, so the two queries cover the same rows.
            foreach (string role in new[] { "13", "12" })
            {
                Assert.Contains("inner join t_b_Office tn on tm.ofcCode=tn.ofcCode and tn.ofcCode='O''x'", PowerCommon.getWorkCheckQuery(role, Area, Inc, Bus, Office));
                Assert.Contains("inner join t_b_Office tn on tm.ofcCode=tn.ofcCode and tn.ofcCode='O''x'", PowerCommon.getCountWorkCheckQuery(role, Area, Inc, Bus, Office));
            }
        }

        [Fact]
        public void PhotosFilterTheTerminalsOfficeCode()
        {
            foreach (string role in new[] { "13", "12" })
            {
                Assert.Contains("t.ofccode='O''x'", PowerCommon.getImgQuery(role, Area, Inc, Bus, Office, User));
                Assert.Contains("t.ofccode='O''x'", PowerCommon.getCountImgQuery(role, Area, Inc, Bus, Office, User));
            }
        }

        [Fact]
        public void PhotosOfAnAreaFilterTheAreaCode()
        {
            // Contains compares literally, so the double space before area is part of the expected
            // SQL.
            const string filter = "inner join t_b_Area  area on u.userarea=area.Areacode and area.Areacode='A''x'";
            Assert.Contains(filter, PowerCommon.getImgQuery("14", Area, Inc, Bus, Office, User));
            Assert.Contains(filter, PowerCommon.getCountImgQuery("14", Area, Inc, Bus, Office, User));
        }

        [Fact]
        public void BusinessLineManagersSeeOnlyTheirBusinessLine()
        {
            // Roles 15 and 16 are both filtered by business line; the alias differs by query.
            Assert.Contains("tp.BusLeCode='B''x'", PowerCommon.getWorkCheckQuery("15", Area, Inc, Bus, Office));
            Assert.Contains("tp.BusLeCode='B''x'", PowerCommon.getCountWorkCheckQuery("16", Area, Inc, Bus, Office));
            Assert.Contains("te.BusLeCode='B''x'", PowerCommon.getCheckFlowQuery("15", Area, Inc, Bus, Office));
            Assert.Contains("te.BusLeCode='B''x'", PowerCommon.getCountCheckFlowQuery("16", Area, Inc, Bus, Office));
            Assert.Contains("and BusLeCode='B''x'", PowerCommon.getLineUser("16", Area, Inc, Bus, Office, ""));
        }

        [Fact]
        public void LineTerminalsOfAnAreaOrBusinessLineAreFilteredByInnerJoins()
        {
            // The double space after inner join in the role 15 filter is part of the expected SQL.
            foreach (var (role, filter) in new[] { ("14", "inner join t_B_area ta on tv.areacode=ta.areacode and ta.areacode='A''x'"),
                ("15", "inner join  t_b_BusinessSalle tk on ta.BusLeCode=tk.BusLeCode and tk.BusLeCode='B''x'") })
            {
                Assert.Contains(filter, PowerCommon.getLineTerminalQuery(role, Area, Inc, Bus, Office, User));
                Assert.Contains(filter, PowerCommon.getCountLineTerminalQuery(role, Area, Inc, Bus, Office, User));
            }
        }

        /// <summary>Office O2 in area A2 and business line B2, and line L2 (state 1) of O2 kept by u1.</summary>
        private static void AddSecondOrganisation()
        {
            // B2 sits under inc I1, the inc the scoped queries are given, so only the area, office
            // or business-line filter can separate this organisation's rows.
            Exec("insert into t_b_businesssalle(BusLeCode,BusLeName,IncCode) values('B2','Bus two','I1')");
            Exec("insert into t_b_area(AreaCode,AreaName,BusLeCode) values('A2','Area two','B2')");
            Exec("insert into t_b_office(ofcCode,ofcName,AreaCode) values('O2','Office two','A2')");
            Exec("insert into t_b_line(LineCode,LineName,ofcCode,state) values('L2','Line two','O2',1)");
            // u1 also keeps L2, so a filter on the user alone would not leave L2 out.
            Exec("insert into t_b_lineuser(LineCode,UserCode) values('L2','u1')");
        }

        [Fact]
        public void TerminalsAreScopedToTheOfficeAreaOrBusinessLine()
        {
            // The class has no constructor that resets the database, so each test that uses the
            // database calls Reset itself.
            Reset();
            AddOrganisation();
            AddSecondOrganisation();
            Exec("insert into t_b_terminal(TelCode,Telname) values('T1','One'),('T2','Two')");
            Exec("insert into t_b_linetemainal(LineCode,TelCode) values('L1','T1'),('L2','T2')");

            // T1 hangs on L1 and T2 on L2 in the second organisation. Office, area and
            // business-line roles (13, 14, 15) see only T1, and role 1 sees both.
            foreach (var (role, rows) in new[] { ("13", 1), ("14", 1), ("15", 1), ("1", 2) })
            {
                DataSet list = AosySql.ExecuteforDataSet(PowerCommon.getTelQuery(role, "A1", "I1", "B1", "O1", "u1"));
                DataSet count = AosySql.ExecuteforDataSet(PowerCommon.getCountTelQuery(role, "A1", "I1", "B1", "O1", "u1"));
                Assert.Equal(rows, list.Tables[0].Rows.Count);
                // The count comes back as a 64-bit integer, hence the cast before comparing.
                Assert.Equal((long)rows, count.Tables[0].Rows[0]["T_count"]);
            }
        }

        [Fact]
        public void LinesOfTheBusinessLineAreListedAndCountedWithOrWithoutALineUser()
        {
            Reset();
            AddOrganisation();
            AddSecondOrganisation();
            // L3 is in O1 and has no line user, yet it must still be listed and counted; L2
            // belongs to business line B2 and must not appear.
            Exec("insert into t_b_line(LineCode,LineName,ofcCode,state) values('L3','Line three','O1',1)");
            // Gives u1 a user row, so joins to the line user find a name.
            Exec("insert into t_b_user(UserName,realname) values('u1','Kim')");

            foreach (string sql in new[] { PowerCommon.getSearchLineTerminal("15", "A1", "I1", "B1", "O1", "Line"), PowerCommon.getLineUserQuery("15", "A1", "I1", "B1", "O1") })
            {
                DataSet list = AosySql.ExecuteforDataSet(sql);
                Assert.Equal(new[] { "L1", "L3" }, list.Tables[0].Rows.Cast<DataRow>().Select(row => (string)row["linecode"]).OrderBy(code => code));
            }
            DataSet count = AosySql.ExecuteforDataSet(PowerCommon.getCountLineUserQuery("15", "A1", "I1", "B1", "O1"));
            Assert.Equal(2L, count.Tables[0].Rows[0]["T_count"]);
        }

        [Fact]
        public void UserCountForRole18KeepsRole18()
        {
            // Role 18 must be limited to role 18 users in both the list and the count.
            Assert.Contains("and a.[role]=18", PowerCommon.getUserQuery("18", Area, Inc, Bus, Office, ""));
            Assert.Contains("and a.[role]=18", PowerCommon.getCountUserQuery("18", Area, Inc, Bus, Office));
        }

        [Fact]
        public void DealerCountMatchesTheDealerList()
        {
            Reset();
            AddOrganisation();
            // D2 has state 0, so it is neither listed nor counted, and the count of 1 matches the
            // single listed row.
            Exec("insert into t_b_dealer(DlerCode,DlerName,ofccode,bussicecode,state) values('D1','On','O1','u1',1),('D2','Off','O1','u1',0)");

            DataSet list = AosySql.ExecuteforDataSet(PowerCommon.getDealerQuery("13", "A1", "I1", "B1", "O1", "u1"));
            DataSet count = AosySql.ExecuteforDataSet(PowerCommon.getCountDealerQuery("13", "A1", "I1", "B1", "O1", "u1"));
            Assert.Single(list.Tables[0].Rows);
            Assert.Equal(1L, count.Tables[0].Rows[0]["T_count"]);
        }

        [Fact]
        public void LineCountMatchesTheLineList()
        {
            Reset();
            AddOrganisation();
            // The closed line L2 (state 0) must be left out of both the list and the count.
            AddLine("L2", "Closed line", 0);
            Exec("insert into t_b_user(UserName,realname) values('u1','Kim')");

            DataSet list = AosySql.ExecuteforDataSet(PowerCommon.getLineQuery("13", "A1", "I1", "B1", "O1"));
            DataSet count = AosySql.ExecuteforDataSet(PowerCommon.getCountLineQuery("13", "A1", "I1", "B1", "O1"));
            Assert.Single(list.Tables[0].Rows);
            Assert.Equal(1L, count.Tables[0].Rows[0]["T_count"]);
        }
    }
}
