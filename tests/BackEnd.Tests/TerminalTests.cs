/*
 * Tests the terminal commands through Send, using a session from LoginAs. Terminals are added,
 * read back, updated, listed by page and filter, and given contacts and products. The helpers post
 * a full AddTerminal body, look up the TelCode the server generated by terminal name, and count
 * the opening tags in an answer.
 */
using System.Text.RegularExpressions;
using Xunit;
using static BackEnd.Tests.TestSupport;

namespace BackEnd.Tests
{
    public class TerminalTests
    {
        public TerminalTests() => Reset();

        private static string AddTerminal(string session, string name, string type = "TT1", string line = "L1")
        {
            // The fields are: empty TelCode (the server generates it), name, address, type, key
            // user, key user phone, capacity, dealer, state, X, Y and line, as the GetOneTerminal
            // answer below confirms.
            return Send("AddTerminal", session, Body("", name, "1 Main St", type, "Kim", "555-1", "40", "D1", "1", "10.5", "20.5", line));
        }

        private static string TelCode(string name)
        {
            // The name is passed as a parameter, so names with quotes can be looked up.
            return (string)Scalar("select TelCode from t_b_terminal where Telname=@p0", name);
        }

        private static int Count(string text, string tag)
        {
            // Only opening tags are counted. The pattern product followed by a closing angle
            // bracket does not match productCode or productID, and closing tags are skipped.
            return Regex.Matches(text, "<" + tag + ">").Count;
        }

        [Fact]
        public void AddedTerminalIsReadBackAndUpdated()
        {
            AddOrganisation();
            AddLine("L2", "Line two", 1);
            string session = LoginAs("12");

            // AddTerminal answers 3 on success. GetOneTerminal returns the ampersand escaped and
            // the apostrophes as they were.
            Assert.Equal("3", AddTerminal(session, "Shop 'A' & Co"));
            string telCode = TelCode("Shop 'A' & Co");
            Assert.Equal("<TelCode>" + telCode + "</TelCode><Telname>Shop 'A' &amp; Co</Telname><TelTypeCode>TT1</TelTypeCode><TelAddress>1 Main St</TelAddress>"
                + "<Tel_X>10.5</Tel_X><Tel_Y>20.5</Tel_Y><TelCapacity>40</TelCapacity><telState>1</telState><KeyUser>Kim</KeyUser>"
                + "<KeyUserTel>555-1</KeyUserTel><DlerCode>D1</DlerCode><LineCode>L1</LineCode>", Send("GetOneTerminal", session, Body(telCode)));

            // UpdateTerminal takes the same field order, with the existing TelCode first, replaces
            // every field and also answers 3.
            Assert.Equal("3", Send("UpdateTerminal", session, Body(telCode, "Shop B", "2 Main St", "TT2", "Lee", "555-2", "50", "D2", "0", "1", "2", "L2")));
            Assert.Equal("<TelCode>" + telCode + "</TelCode><Telname>Shop B</Telname><TelTypeCode>TT2</TelTypeCode><TelAddress>2 Main St</TelAddress>"
                + "<Tel_X>1</Tel_X><Tel_Y>2</Tel_Y><TelCapacity>50</TelCapacity><telState>0</telState><KeyUser>Lee</KeyUser>"
                + "<KeyUserTel>555-2</KeyUserTel><DlerCode>D2</DlerCode><LineCode>L2</LineCode>", Send("GetOneTerminal", session, Body(telCode)));
            // An unknown TelCode answers 03.
            Assert.Equal("03", Send("GetOneTerminal", session, Body("none")));
        }

        [Fact]
        public void SalesmanListsOnlyHisTerminalsByPageAndFilter()
        {
            AddOrganisation();
            AddLine("L2", "Line two", 1);
            Exec("insert into t_b_terminaltype(TelTypeCode,TelTypeName,state) values('TT1','Shop',1),('TT2','Bar',1)");
            string session = LoginAs("12");
            AddTerminal(session, "Alpha shop");
            AddTerminal(session, "Beta shop", "TT2");
            AddTerminal(session, "Gamma bar", "TT1", "L2");
            // T9 belongs to u2, so the role 12 list below must leave it out.
            Exec("insert into t_b_terminal(TelCode,Telname,TelTypeCode,BusinessCode) values('T9','Other shop','TT1','u2')");

            // The list fields are line, type, name search, page size and page number. With a page
            // size of 2, page 1 holds 2 of the 3 records and page 2 holds the last one;
            // recordCount always gives the total.
            string page1 = Send("ListTerminal", session, Body("", "", "", "2", "1"));
            Assert.StartsWith("<recordCount>3</recordCount>", page1);
            Assert.Equal(2, Count(page1, "TerminalList"));
            Assert.Equal(1, Count(Send("ListTerminal", session, Body("", "", "", "2", "2")), "TerminalList"));

            // Filtering on line L2 finds only Gamma bar; TelTypeName is Shop because TT1 was added
            // above.
            Assert.Equal("<recordCount>1</recordCount><TerminalList><TelCode>" + TelCode("Gamma bar") + "</TelCode><TelName>Gamma bar</TelName>"
                + "<TelTypeName>Shop</TelTypeName><TelAddress>1 Main St</TelAddress><LineName>Line two</LineName><TelPtltypeName></TelPtltypeName></TerminalList>",
                Send("ListTerminal", session, Body("L2", "", "", "10", "1")));
            Assert.StartsWith("<recordCount>1</recordCount>", Send("ListTerminal", session, Body("", "TT2", "", "10", "1")));
            // The name search "shop" matches Alpha shop and Beta shop. Other shop also matches but
            // belongs to u2.
            Assert.StartsWith("<recordCount>2</recordCount>", Send("ListTerminal", session, Body("", "", "shop", "10", "1")));
            // A page size that is not a number answers 02.
            Assert.Equal("02", Send("ListTerminal", session, Body("", "", "", "ten", "1")));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("99")]
        public void AdministratorAndUnlistedRoleListEveryTerminalWithItsLine(string role)
        {
            AddOrganisation();
            AddLine("L2", "Line two", 1);
            string session = LoginAs(role);
            AddTerminal(session, "Alpha shop");
            AddTerminal(session, "Gamma bar", "TT1", "L2");
            Exec("insert into t_b_terminal(TelCode,Telname,TelTypeCode,BusinessCode) values('T9','Other shop','TT1','u2')");

            string all = Send("ListTerminal", session, Body("", "", "", "10", "1"));
            Assert.StartsWith("<recordCount>3</recordCount>", all);
            Assert.Equal(3, Count(all, "TerminalList"));
            // No terminal types are added in this test, so TelTypeName is empty, yet the terminal
            // is still listed with its line.
            Assert.Contains("<TelName>Gamma bar</TelName><TelTypeName></TelTypeName><TelAddress>1 Main St</TelAddress><LineName>Line two</LineName>", all);
            string line2 = Send("ListTerminal", session, Body("L2", "", "", "10", "1"));
            Assert.StartsWith("<recordCount>1</recordCount>", line2);
            Assert.Equal(1, Count(line2, "TerminalList"));
        }

        [Fact]
        public void ContactsAreAddedListedAndUpdated()
        {
            string session = LoginAs("12");
            AddTerminal(session, "Shop A");
            string telCode = TelCode("Shop A");

            // The fields are: empty SysCode, TelCode, name, handset, phone, QQ, email, birthday
            // and duty. The answer is the new numeric SysCode.
            string sysCode = Send("AddTerminalPerson", session, Body("", telCode, "Ann & Bo", "139", "010", "qq1", "a@x", "1990-01-01", "Boss"));
            Assert.True(int.Parse(sysCode) > 0);
            // The list starts with an entry with an empty SysCode, built from the terminal's key
            // user and key user phone (Kim, 555-1), followed by the added contacts.
            Assert.Equal("<PersonList><SysCode></SysCode><TelLMName>Kim</TelLMName><TelLMHandSet>555-1</TelLMHandSet><TelLMtel></TelLMtel><TelLMQQ></TelLMQQ>"
                + "<TelLMEmail></TelLMEmail><TelLMBirthday></TelLMBirthday><TelLMDuty></TelLMDuty></PersonList>"
                + "<PersonList><SysCode>" + sysCode + "</SysCode><TelLMName>Ann &amp; Bo</TelLMName><TelLMHandSet>139</TelLMHandSet><TelLMtel>010</TelLMtel><TelLMQQ>qq1</TelLMQQ>"
                + "<TelLMEmail>a@x</TelLMEmail><TelLMBirthday>1990-01-01</TelLMBirthday><TelLMDuty>Boss</TelLMDuty></PersonList>",
                Send("ListTerminalPerson", session, Body(telCode)));

            // An update with a SysCode changes that contact and echoes its SysCode.
            Assert.Equal("<SysCode>" + sysCode + "</SysCode>", Send("UpdateTerminalPerson", session, Body(sysCode, telCode, "Bob", "138", "", "", "", "", "Clerk")));
            // An empty SysCode updates the key-user entry instead, so Kay and 137 then lead the
            // list.
            Assert.Equal("<SysCode></SysCode>", Send("UpdateTerminalPerson", session, Body("", telCode, "Kay", "137", "020", "", "", "", "Owner")));
            string list = Send("ListTerminalPerson", session, Body(telCode));
            Assert.StartsWith("<PersonList><SysCode></SysCode><TelLMName>Kay</TelLMName><TelLMHandSet>137</TelLMHandSet><TelLMtel>020</TelLMtel>", list);
            Assert.Contains("<SysCode>" + sysCode + "</SysCode><TelLMName>Bob</TelLMName><TelLMHandSet>138</TelLMHandSet>", list);

            // An empty name when adding, or an empty handset when updating, answers 02.
            Assert.Equal("02", Send("AddTerminalPerson", session, Body("", telCode, "", "139", "", "", "", "", "")));
            Assert.Equal("02", Send("UpdateTerminalPerson", session, Body(sysCode, telCode, "Bob", "", "", "", "", "", "")));
        }

        [Fact]
        public void ProductsAreAddedListedAndDeleted()
        {
            Exec("insert into t_b_product(id,ProductName) values('P1','Beer'),('P2','Wine')");
            string session = LoginAs("12");

            // AddTermProduct reads TermProduct elements, not Body, so the pairs are sent directly.
            Assert.Equal("<productID>2</productID>", Send("AddTermProduct", session,
                "<TermProduct><TelCode>T1</TelCode><ProductCode>P1</ProductCode></TermProduct><TermProduct><TelCode>T1</TelCode><ProductCode>P2</ProductCode></TermProduct>"));
            // The row id is generated by the database, so it is read back for the list and delete
            // checks.
            string id = Scalar("select id from t_o_terminalproduct where protID='P1'").ToString();
            string list = Send("ListTerminalProduct", session, Body("T1"));
            Assert.Contains("<product><id>" + id + "</id><productCode>P1</productCode><ProductName>Beer</ProductName></product>", list);
            Assert.Equal(2, Count(list, "product"));

            // A delete echoes the id. A non-numeric id answers 02, and a terminal with no products
            // lists as 03.
            Assert.Equal("<productID>" + id + "</productID>", Send("DelTermProduct", session, Body(id)));
            Assert.Equal(1, Count(Send("ListTerminalProduct", session, Body("T1")), "product"));
            Assert.Equal("02", Send("DelTermProduct", session, Body("x1")));
            Assert.Equal("03", Send("ListTerminalProduct", session, Body("T2")));
        }
    }
}
