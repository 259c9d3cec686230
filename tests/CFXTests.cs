/*
 * Round-trips a CFX tree through CFXImpl. The fact builds two institutions, an account, a
 * transaction and its targets, serializes them into an XmlDocument, parses the markup text back
 * and compares every field. The theory checks that Deserialize answers false, not an exception,
 * for documents it cannot read.
 */
using System.Xml;
using CCFX;
using Xunit;

public class CFXTests
{
    [Fact]
    public void WritesAndReadsBackEveryValue()
    {
        // The second institution has an empty account array, so both a filled list and an empty
        // list must survive the trip.
        var cfx = new CFX
        {
            FinancialInstitutions = new[]
            {
                new FinanicialInstution
                {
                    Name = "First Bank", ID = "FI-1", BankID = "021", URL = "https://bank.example",
                    Accounts = new[]
                    {
                        new Account
                        {
                            Type = "CHECKING", ID = 1001, TrxStartDate = "20240101", TrxEndDate = "20240131",
                            Transactions = new[]
                            {
                                new Transaction { Date = "20240105", Type = 3, ID = "T-1", Name = "GROCER #12", Payee = "Grocer", Memo = "food", Amount = "-42.10", Source = "card",
                                    Targets = new[] { new Target { Type = 1, Name = "Food" }, new Target { Type = 2, Name = "Home" } } }
                            }
                        }
                    }
                },
                new FinanicialInstution { Name = "Credit Union", ID = "FI-2", BankID = "321", URL = "https://cu.example", Accounts = new Account[0] }
            }
        };
        var doc = new XmlDocument();
        Assert.True(new CFXImpl(cfx).Serialize(doc, null));

        var reader = new CFXImpl();
        var read = new XmlDocument();
        // Reloading from OuterXml means the reader sees only what was written as markup, not the
        // writer's in-memory nodes.
        read.LoadXml(doc.OuterXml);
        Assert.True(reader.Deserialize(read));
        CFX back = reader.GetInternalMember<CFX>();

        // MajorVersion is never set above, so the expected 1.0 must come from CFXImpl or from the
        // CFX type itself.
        Assert.Equal("1.0", back.MajorVersion);
        Assert.Equal(new[] { "First Bank", "Credit Union" }, System.Array.ConvertAll(back.FinancialInstitutions, fi => fi.Name));
        FinanicialInstution first = back.FinancialInstitutions[0];
        Assert.Equal(("FI-1", "021", "https://bank.example"), (first.ID, first.BankID, first.URL));
        Account account = Assert.Single(first.Accounts);
        Assert.Equal(("CHECKING", 1001L, "20240101", "20240131"), (account.Type, account.ID, account.TrxStartDate, account.TrxEndDate));
        Transaction trx = Assert.Single(account.Transactions);
        Assert.Equal(("20240105", 3L, "T-1", "GROCER #12"), (trx.Date, trx.Type, trx.ID, trx.Name));
        Assert.Equal(("Grocer", "food", "-42.10", "card"), (trx.Payee, trx.Memo, trx.Amount, trx.Source));
        // Order counts here: Food must come back before Home.
        Assert.Equal(new[] { (1L, "Food"), (2L, "Home") }, System.Array.ConvertAll(trx.Targets, t => (t.Type, t.Name)));
        // Assert.Empty fails on null, so an empty account list must read back as an empty array.
        Assert.Empty(back.FinancialInstitutions[1].Accounts);
    }

    [Theory]
    [InlineData("<OFX><FI/></OFX>")]
    // a target whose type is no number: the list's error reaches the caller
    [InlineData("<CFX><FI><Name/><FIID/><BankID/><URL/><ACCOUNT><TYPE/><ACCOUNTID>1</ACCOUNTID><TRXLIST><STARTDATE/><ENDDATE/><TRX><DATE/><TRXTYPE>1</TRXTYPE>"
        + "<TRXID/><NAME/><PAYEE/><MEMO/><AMOUNT/><SOURCE/><TARGETLIST TYPE=\"x\" Name=\"Food\"/></TRX></TRXLIST></ACCOUNT></FI></CFX>")]
    public void UnreadableDocumentGivesFalse(string xml)
    {
        // LoadXml accepts both inputs, so the false comes from Deserialize itself: either the root
        // is not CFX, or a target has a type that cannot be parsed.
        var doc = new XmlDocument();
        doc.LoadXml(xml);
        Assert.False(new CFXImpl().Deserialize(doc));
    }
}
