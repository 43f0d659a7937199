/*
 * Tests GetNeedSynInfo. The phone sends a time and the line, dealer and product codes it holds,
 * and the answer lists items with a SynType.
 */
using Xunit;
using static BackEnd.Tests.TestSupport;

namespace BackEnd.Tests
{
    public class SynInformationTests
    {
        public SynInformationTests() => Reset();

        [Fact]
        public void ClientGetsWhatToDeleteAddAndRefresh()
        {
            AddOrganisation();
            Exec("insert into t_b_terminaltype(TelTypeCode,TelTypeName,state) values('TT1','Shop',1),('TT0','Closed',0)");
            Exec("insert into t_b_dealer(DlerCode,DlerName,ofccode,bussicecode,state,createDate) values('D1','Dealer one','O1','u1',1,'2001-01-01')");
            Exec("insert into t_b_product(id,ProductName) values('P1','Beer')");
            Exec("insert into t_b_product_detailed(ProductCode,OfficeCode,state) values('P1','O1',1),('P2','O1',1)");
            AddLine("L2", "Bar & grill", 1);
            string session = LoginAs("12");

            // L1 is held and exists, so it returns type 2 with its name. L&X is held but unknown,
            // so it returns type 3 without a name. L2 is not held, so it returns type 0, with the
            // ampersand escaped in both its id and its name. TT1 returns type 0, and TT0, whose
            // state is 0, is absent. D1, created before the time, and the held P2 do not appear;
            // P1 returns type 0.
            string result = Send("GetNeedSynInfo", session, "<Time>2010-01-01 00:00:00</Time><lineInfo>L1</lineInfo><lineInfo>L&amp;X</lineInfo>"
                + "<dealerInfo>D1</dealerInfo><benpin>P2</benpin>");

            Assert.Equal("<lineInfo><SynId>L1</SynId><SynType>2</SynType><SynName>Line one</SynName></lineInfo>"
                + "<lineInfo><SynId>L&amp;X</SynId><SynType>3</SynType></lineInfo>"
                + "<lineInfo><SynId>L2</SynId><SynType>0</SynType><SynName>Bar &amp; grill</SynName></lineInfo>"
                + "<terminalTypeInfo><SynId>TT1</SynId><SynType>0</SynType><SynName>Shop</SynName></terminalTypeInfo>"
                + "<benpin><SynId>P1</SynId><SynType>0</SynType><SynName>Beer</SynName></benpin>", result);
        }

        [Fact]
        public void NoTimeAnswers02()
        {
            // A body without Time answers 02.
            Assert.Equal("02", Send("GetNeedSynInfo", LoginAs("12"), ""));
        }
    }
}
