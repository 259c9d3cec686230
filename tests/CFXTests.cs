using System.Xml;
using CCFX;
using Xunit;

public class CFXTests
{
    [Fact]
    public void WritesAndReadsBackEveryValue()
    {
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
                                new Transaction { Date = "20240105", Payee = "Grocer", Memo = "food", Amount = "-42.10", Source = "card",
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
        read.LoadXml(doc.OuterXml);
        Assert.True(reader.Deserialize(read));
        CFX back = reader.GetInternalMember<CFX>();

        Assert.Equal("1.0", back.MajorVersion);
        Assert.Equal(new[] { "First Bank", "Credit Union" }, System.Array.ConvertAll(back.FinancialInstitutions, fi => fi.Name));
        FinanicialInstution first = back.FinancialInstitutions[0];
        Assert.Equal(("FI-1", "021", "https://bank.example"), (first.ID, first.BankID, first.URL));
        Account account = Assert.Single(first.Accounts);
        Assert.Equal(("CHECKING", 1001L, "20240101", "20240131"), (account.Type, account.ID, account.TrxStartDate, account.TrxEndDate));
        Transaction trx = Assert.Single(account.Transactions);
        Assert.Equal(("20240105", "Grocer", "food", "-42.10", "card"), (trx.Date, trx.Payee, trx.Memo, trx.Amount, trx.Source));
        Assert.Equal(new[] { (1L, "Food"), (2L, "Home") }, System.Array.ConvertAll(trx.Targets, t => (t.Type, t.Name)));
        Assert.Empty(back.FinancialInstitutions[1].Accounts);
    }

    [Fact]
    public void DocumentWithoutCFXElementGivesFalse()
    {
        var doc = new XmlDocument();
        doc.LoadXml("<OFX><FI/></OFX>");
        Assert.False(new CFXImpl().Deserialize(doc));
    }
}
