// Example: builds a CFX value, writes it as CFX XML to a file, reads the file back and prints what it read.
using System;
using System.IO;
using System.Xml;
using CCFX;

class Program
{
    static int Main(string[] args)
    {
        // The first command-line argument, when given, names the output file; with no arguments
        // the file is example.cfx.xml in the folder Path.GetTempPath returns.
        string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example.cfx.xml");
        // MajorVersion and MinorVersion are not set here, so they stay null in this value; the
        // versions printed later come from the reader object, not from this one.
        var cfx = new CFX
        {
            FinancialInstitutions = new[]
            {
                new FinanicialInstution
                {
                    Name = "First Bank", ID = "FI-1", BankID = "021000021", URL = "https://bank.example",
                    Accounts = new[]
                    {
                        new Account
                        {
                            // Trx dates are plain yyyyMMdd strings and the account ID is a long;
                            // nothing in this program parses or checks them.
                            Type = "CHECKING", ID = 1001, TrxStartDate = "20240101", TrxEndDate = "20240131",
                            Transactions = new[]
                            {
                                new Transaction
                                {
                                    // Amount is text, so "-42.10" keeps its sign and both decimals
                                    // as written; the transaction and target types are numbers.
                                    Date = "20240105", Type = 1, ID = "T-1", Name = "GROCER #12", Payee = "Grocer", Memo = "food", Amount = "-42.10", Source = "card",
                                    Targets = new[] { new Target { Type = 1, Name = "Food" }, new Target { Type = 2, Name = "Household" } }
                                },
                                new Transaction
                                {
                                    Date = "20240110", Type = 2, ID = "T-2", Name = "ACME PAYROLL", Payee = "Employer", Memo = "pay", Amount = "2500.00", Source = "ach",
                                    Targets = new[] { new Target { Type = 1, Name = "Unassigned" } }
                                }
                            }
                        }
                    }
                },
                new FinanicialInstution
                {
                    Name = "Credit Union", ID = "FI-2", BankID = "321076470", URL = "https://cu.example",
                    Accounts = new[]
                    {
                        new Account
                        {
                            Type = "SAVINGS", ID = 2002, TrxStartDate = "20240201", TrxEndDate = "20240229",
                            Transactions = new[]
                            {
                                new Transaction
                                {
                                    Date = "20240215", Type = 3, ID = "T-3", Name = "INTEREST PAID", Payee = "Interest", Memo = "monthly", Amount = "3.75", Source = "bank",
                                    Targets = new[] { new Target { Type = 3, Name = "Savings goal" } }
                                }
                            }
                        }
                    }
                }
            }
        };

        // Serialize fills this empty document; on false the program exits with 1 before any file
        // is written.
        var doc = new XmlDocument();
        if (!new CFXImpl(cfx).Serialize(doc, null))
            return 1;
        // XmlDocument.Save replaces a file that already has this name.
        doc.Save(file);
        Console.WriteLine("Wrote " + file);

        var read = new XmlDocument();
        // The saved file is loaded into a new document rather than reusing doc, so everything
        // printed below comes from what reached the disk.
        read.Load(file);
        // The reader is built without a CFX value; the value printed is what GetInternalMember
        // returns after Deserialize has succeeded.
        var reader = new CFXImpl();
        // A failed read also exits with 1, so exit code 1 does not tell the write failure from the
        // read failure; 0 means both steps succeeded.
        if (!reader.Deserialize(read))
            return 1;
        CFX back = reader.GetInternalMember<CFX>();
        Console.WriteLine("CFX major " + back.MajorVersion + ", minor " + back.MinorVersion);
        // Every array in the read-back value must be non-null, because foreach over a null
        // FinancialInstitutions, Accounts, Transactions or Targets array throws
        // NullReferenceException.
        foreach (FinanicialInstution fi in back.FinancialInstitutions)
        {
            // Each level prints two spaces deeper than the one above, for example "FI First Bank |
            // FI-1 | ..." for the first institution, and its accounts go on the lines below it.
            Console.WriteLine("FI " + fi.Name + " | " + fi.ID + " | " + fi.BankID + " | " + fi.URL);
            foreach (Account account in fi.Accounts)
            {
                // The start and end dates are joined by a hyphen, as in "  ACCOUNT SAVINGS 2002
                // <start>-<end>".
                Console.WriteLine("  ACCOUNT " + account.Type + " " + account.ID + " " + account.TrxStartDate + "-" + account.TrxEndDate);
                foreach (Transaction trx in account.Transactions)
                {
                    // Fields print in a different order from the struct: Amount comes before Memo.
                    Console.WriteLine("    TRX " + trx.Date + " " + trx.Type + " " + trx.ID + " " + trx.Name + " " + trx.Payee + " " + trx.Amount + " " + trx.Memo + " " + trx.Source);
                    foreach (Target target in trx.Targets)
                        Console.WriteLine("      TARGET " + target.Type + " " + target.Name);
                }
            }
        }
        return 0;
    }
}
