using System.Xml;
using MySqlConnector;
using RalsaTec;
using WORK.INI;
using Xunit;

// The tests share one database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>Test rows, written with parameters, and requests sent as the phones send them.</summary>
    public static class TestSupport
    {
        private static readonly string[] Tables =
        {
            "t_b_user", "t_b_inc", "t_b_businesssalle", "t_b_area", "t_b_office", "t_b_line", "t_b_lineuser",
            "t_b_terminaltype", "t_b_dealer", "t_b_product", "t_b_product_detailed", "t_b_vie", "t_b_vie_detailed",
            "t_b_terminal", "t_o_dealertermainal", "t_b_linetemainal", "t_b_terminallinkman", "t_o_terminalproduct",
            "t_b_terminalprotocoltype", "t_b_xycontent",
        };

        public static MySqlConnection Open()
        {
            var conn = new MySqlConnection(new INIFile().IniReadValue("DataBase", "ConnectionString"));
            conn.Open();
            return conn;
        }

        /// <summary>Empties every table the tests fill and the session table.</summary>
        public static void Reset()
        {
            SessionList.hsTable.Clear();
            using var conn = Open();
            foreach (string table in Tables)
            {
                new MySqlCommand("truncate table " + table, conn).ExecuteNonQuery();
            }
        }

        /// <summary>Runs one statement with @p0, @p1, ... bound to the values.</summary>
        public static void Exec(string sql, params object[] values)
        {
            Scalar(sql, values);
        }

        public static object Scalar(string sql, params object[] values)
        {
            using var conn = Open();
            var cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd.ExecuteScalar();
        }

        public static void AddUser(string name, string pwd, string imei, string role, string office = "O1", string area = "A1")
        {
            Exec("insert into t_b_user(UserName,UserPwd,IMEI,role,userInc,BusLeCode,userArea,userOffice,realname) values(@p0,@p1,@p2,@p3,'I1','B1',@p4,@p5,@p0)",
                name, pwd, imei, role, area, office);
        }

        /// <summary>One office O1 in area A1, business line B1 and company I1, and line L1 (state 1) of O1 kept by u1.</summary>
        public static void AddOrganisation()
        {
            Exec("insert into t_b_inc(IncCode,IncName) values('I1','Inc')");
            Exec("insert into t_b_businesssalle(BusLeCode,BusLeName,IncCode) values('B1','Bus','I1')");
            Exec("insert into t_b_area(AreaCode,AreaName,BusLeCode) values('A1','Area','B1')");
            Exec("insert into t_b_office(ofcCode,ofcName,AreaCode) values('O1','Office','A1')");
            AddLine("L1", "Line one", 1);
        }

        public static void AddLine(string code, string name, int state)
        {
            Exec("insert into t_b_line(LineCode,LineName,ofcCode,state) values(@p0,@p1,'O1',@p2)", code, name, state);
            Exec("insert into t_b_lineuser(LineCode,UserCode) values(@p0,'u1')", code);
        }

        public static string Body(params string[] children)
        {
            string body = "";
            foreach (string child in children)
            {
                body += "<Item>" + System.Security.SecurityElement.Escape(child) + "</Item>";
            }
            return body;
        }

        /// <summary>Sends one request through the server's own request method; returns the Result's inner XML.</summary>
        public static string Send(string command, string sessionId, string bodyXml)
        {
            string response = Program.HandleRequest("<Request><Command>" + command + "</Command><SessionId>" + sessionId
                + "</SessionId><Body>" + bodyXml + "</Body></Request>");
            var doc = new XmlDocument();
            doc.LoadXml(response);
            return doc.SelectSingleNode("/Response/Result").InnerXml;
        }

        /// <summary>Logs u1 (password p, role given) in and returns the session id.</summary>
        public static string LoginAs(string role, string office = "O1")
        {
            AddUser("u1", "p", "u1", role, office);
            string result = Send("Login", "", Body("u1", "p", "IMEI-1", "1.0"));
            return result.Replace("<SessionId>", "").Replace("</SessionId>", "");
        }
    }
}
