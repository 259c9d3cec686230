/*
 * Builds old-version SQLite files from the data/old-version.sql script, upgrades them in place
 * with Host.Upgrade(path, password, default account name, last-open account name), and checks the
 * result through SQL. OldFile.Query wraps a column expression so each check compares one sorted,
 * comma-joined string. A class fixture runs one shared upgrade that most read-only checks inspect.
 * The rule tests each build their own file to cover encryption, a failing step, a missing file and
 * payee history taken from the registry. Parallel runs are turned off because some tests change
 * the current culture and the HOME variable, which other tests depend on.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One upgrade of the old-version test file through the example host and the real Upgrader.
public class UpgradedFile : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the old file already exists when the
    /// upgrade starts.
    /// </summary>
    public readonly string Path = OldFile.Make(null);
    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;
    public readonly bool Result;

    public UpgradedFile()
    {
        Host = new Host(Output);
        // The result is stored rather than asserted, so a failed upgrade shows up in
        // UpgradesTheOldFileInPlace together with the host's output.
        Result = Host.Upgrade(Path, "", "Main", "Savings");
    }

    public string Query(string sql)
    {
        // No password is given because the shared fixture file is created and upgraded without
        // one.
        return OldFile.Query(Path, null, sql);
    }

    public void Dispose()
    {
        File.Delete(Path);
    }
}

public static class OldFile
{
    public static string Make(string password)
    {
        // GetTempFileName leaves an empty file, and SQLite accepts a zero-length file as a new
        // database.
        string path = System.IO.Path.GetTempFileName();
        // Pooling=False makes disposing the connection really release the file, so the upgrade and
        // File.Delete can act on it afterwards.
        using (var con = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            con.Open();
            // The whole script runs as one command, because Microsoft.Data.Sqlite executes every
            // statement in the command text.
            new SqliteCommand(File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "data", "old-version.sql")), con).ExecuteNonQuery();
            // Encrypts the filled file, so every later open must pass the same password.
            if (password != null)
                new SqliteCommand("PRAGMA rekey = '" + password + "'", con).ExecuteNonQuery();
        }
        return path;
    }

    // every row of every table, as text
    public static string Dump(string path)
    {
        var dump = new System.Text.StringBuilder();
        using (var con = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            con.Open();
            // Table names come back sorted by Query, so the dump lists tables alphabetically. Rows
            // have no ORDER BY, so two dumps match only when both files return rows in the same
            // order.
            foreach (string table in Query(path, null, "name FROM sqlite_master WHERE type = 'table'").Split(','))
            {
                using (SqliteDataReader reader = new SqliteCommand("SELECT * FROM \"" + table + "\"", con).ExecuteReader())
                    while (reader.Read())
                        for (int i = 0; i < reader.FieldCount; i++)
                            dump.Append(table + "." + reader.GetName(i) + "=" + Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture) + "\n");
            }
        }
        return dump.ToString();
    }

    // the values of one column expression over a FROM clause, sorted and joined with ","
    public static string Query(string path, string password, string sql)
    {
        // The builder writes the password into the connection string; a null password means none
        // is set.
        using (var con = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Password = password, Pooling = false }.ToString()))
        {
            con.Open();
            // The caller's text follows SELECT, so "AccountName FROM Accounts" becomes q(v), and
            // its values are sorted before group_concat joins them, for example into
            // "Main,Savings".
            return Convert.ToString(new SqliteCommand("WITH q(v) AS (SELECT " + sql + ") SELECT group_concat(v, ',') FROM (SELECT v FROM q ORDER BY v)", con).ExecuteScalar());
        }
    }
}

/// <summary>
/// Every test here reads the single upgrade made by the UpgradedFile fixture and changes nothing in
/// it.
/// </summary>
public class UpgraderTests : IClassFixture<UpgradedFile>
{
    private readonly UpgradedFile _upgraded;

    public UpgraderTests(UpgradedFile upgraded)
    {
        _upgraded = upgraded;
    }

    [Fact]
    public void UpgradesTheOldFileInPlace()
    {
        // Passing the host output as the message shows the upgrade log if the result is false.
        Assert.True(_upgraded.Result, _upgraded.Output.ToString());
        Assert.DoesNotContain("Error", _upgraded.Output.ToString());
        Assert.Contains("Finalize None", _upgraded.Output.ToString());
        // The account names passed to Upgrade must map to the new IDs that the host reports as
        // DefAccountID and LastOpenAccountID.
        Assert.Equal(_upgraded.Query("AccountID FROM Accounts WHERE AccountName = 'Main'"), _upgraded.Host.DefAccountID.ToString());
        Assert.Equal(_upgraded.Query("AccountID FROM Accounts WHERE AccountName = 'Savings'"), _upgraded.Host.LastOpenAccountID.ToString());
        Assert.Equal(_upgraded.Query("EnvelopeID FROM Envelopes WHERE EnvelopeName = 'Unassigned'"), _upgraded.Host.DefEnvelopeID.ToString());
        // The Unassigned envelope must get ID 1 in the new file.
        Assert.Equal("1", _upgraded.Host.DefEnvelopeID.ToString());
        Assert.Equal("Account Summary,My Income,My Spending", _upgraded.Query("ReportName FROM Reports"));
    }

    /// <summary>
    /// Each case follows references through the upgraded file's new IDs, so a wrongly remapped ID
    /// shows a wrong name or drops a row from an inner join. Old account types stored as text come
    /// out as numbers: Checking becomes 1 and Saving becomes 5. LEFT JOIN with coalesce covers
    /// optional links: in HybridTrans, R2 has no source account and prints as "R2&gt;&gt;Food".
    /// Payee and Triggers pick their target table by type: MapType 1 means envelope and 2 means
    /// account; CatalystType and ActionType 2 mean income source and 1 means transaction.
    /// </summary>
    [Theory]
    [InlineData("AccountName || '>' || AccountType || '>' || City || '>' || CurrentBalance FROM Accounts", "Main>1>Springfield>1250.75,Savings>5>Shelbyville>9000.25")]
    [InlineData("Ref || '>' || Payee FROM Transactions", "R1>Grocer & Co,R2>Landlord,R3>Employer")]
    [InlineData("t.Ref || '>' || s.AccountName || '>' || d.AccountName FROM AccountTransferTrans x JOIN Transactions t ON t.TransactionID = x.TransactionID JOIN Accounts s ON s.AccountID = x.SourceAccountID JOIN Accounts d ON d.AccountID = x.TargetAccountID", "R2>Main>Savings,R3>Savings>Main")]
    [InlineData("t.Ref || '>' || x.AttachmentName || '>' || hex(x.AttachmentData) FROM Attachments x JOIN Transactions t ON t.TransactionID = x.TransactionID", "R1>receipt.png>010203,R2>lease.pdf>0A0B")]
    [InlineData("x.EnvelopeName || '>' || p.EnvelopeName FROM Envelopes x JOIN Envelopes p ON p.EnvelopeID = x.ParentEnvelopeID", "Groceries>Food")]
    [InlineData("x.BudgetName || '>' || e.EnvelopeName FROM Budgets x JOIN Envelopes e ON e.EnvelopeID = x.OverageEnvID", "Monthly>Unassigned,Yearly>Unassigned")]
    [InlineData("b.BudgetName || '>' || e.EnvelopeName FROM Allocators x JOIN Budgets b ON b.BudgetID = x.BudgetID JOIN Envelopes e ON e.EnvelopeID = x.EnvelopeID", "Monthly>Food,Yearly>Groceries")]
    [InlineData("t.Ref || '>' || a.AccountName || '>' || e.EnvelopeName || '>' || x.ArchiveID FROM ArchiveTransactions x JOIN Transactions t ON t.TransactionID = x.TransactionID JOIN Accounts a ON a.AccountID = x.SourceAccountID JOIN Envelopes e ON e.EnvelopeID = x.SourceEnvelopeID", "R1>Main>Food>6f9619ff-8b86-d011-b42d-00c04fc964ff,R2>Savings>Groceries>0e984725-c51c-4bf4-9960-e1c80e27aba0")]
    [InlineData("a.AccountName || '>' || e.EnvelopeName FROM CheckingSerialNumberTracker x JOIN Accounts a ON a.AccountID = x.AccountID JOIN Envelopes e ON e.EnvelopeID = x.EnvelopeID", "Main>Food,Savings>Groceries")]
    [InlineData("t.Ref || '>' || s.EnvelopeName || '>' || d.EnvelopeName FROM EnvelopeTransferTrans x JOIN Transactions t ON t.TransactionID = x.TransactionID JOIN Envelopes s ON s.EnvelopeID = x.SourceEnvelopeID JOIN Envelopes d ON d.EnvelopeID = x.TargetEnvelopeID", "R1>Food>Groceries,R3>Groceries>Food")]
    [InlineData("x.GoalName || '>' || a.AccountName || '>' || e.EnvelopeName FROM Goals x JOIN Accounts a ON a.AccountID = x.AccountID JOIN Envelopes e ON e.EnvelopeID = x.EnvelopeID", "Car>Savings>Food,Trip>Main>Groceries")]
    [InlineData("t.Ref || '>' || a.AccountName || '>' || e.EnvelopeName FROM HybridSubTrans x JOIN Transactions t ON t.TransactionID = x.TransactionID JOIN Accounts a ON a.AccountID = x.TargetAccountID JOIN Envelopes e ON e.EnvelopeID = x.TargetEnvelopeID", "R3>Main>Food,R3>Savings>Groceries")]
    [InlineData("t.Ref || '>' || coalesce(a.AccountName, '') || '>' || e.EnvelopeName FROM HybridTrans x JOIN Transactions t ON t.TransactionID = x.TransactionID LEFT JOIN Accounts a ON a.AccountID = x.SourceAccountID JOIN Envelopes e ON e.EnvelopeID = x.SourceEnvelopeID", "R1>Savings>Groceries,R2>>Food,R3>Main>Food")]
    [InlineData("x.IncomeSourceName || '>' || a.AccountName || '>' || b.BudgetName FROM IncomeSources x JOIN Accounts a ON a.AccountID = x.AccountID JOIN Budgets b ON b.BudgetID = x.BudgetID", "Bonus>Savings>Yearly,Salary>Main>Monthly")]
    [InlineData("hex(s.Data) || '>' || i.IncomeSourceName FROM IncomeSourcesSchedule x JOIN Schedule s ON s.ScheduleID = x.ScheduleID JOIN IncomeSources i ON i.IncomeSourceID = x.IncomeSourceID", "AABB>Salary,CC>Bonus")]
    [InlineData("m.Ref || '>' || r.Ref FROM MacroTransactionRelation x JOIN Transactions m ON m.TransactionID = x.MainTransactionID JOIN Transactions r ON r.TransactionID = x.RelatedTransactionID", "R3>R1,R3>R2")]
    [InlineData("hex(s.Data) || '>' || t.Ref FROM MemorizedTransSchedule x JOIN Schedule s ON s.ScheduleID = x.ScheduleID JOIN Transactions t ON t.TransactionID = x.TransactionID", "CC>R1,DD>R2")]
    [InlineData("x.Signature || '>' || x.PayeeName || '>' || coalesce(e.EnvelopeName, a.AccountName) FROM Payee x LEFT JOIN Envelopes e ON x.MapType = 1 AND e.EnvelopeID = x.EntityID LEFT JOIN Accounts a ON x.MapType = 2 AND a.AccountID = x.EntityID", "*GROCER*>Grocer & Co>Food,*LANDLORD*>Landlord>Main")]
    [InlineData("t.Ref || '>' || a.AccountName FROM NormalTrans x JOIN Transactions t ON t.TransactionID = x.TransactionID JOIN Accounts a ON a.AccountID = x.SourceAccountID", "R1>Main,R2>Savings")]
    [InlineData("t.Ref || '>' || e.EnvelopeName FROM NormalSubTrans x JOIN Transactions t ON t.TransactionID = x.TransactionID JOIN Envelopes e ON e.EnvelopeID = x.TargetEnvelopeID", "R1>Food,R2>Groceries")]
    [InlineData("a.AccountName || '>' || x.Status FROM ReconcileHistory x JOIN Accounts a ON a.AccountID = x.AccountID", "Main>0,Savings>1")]
    [InlineData("hex(s.Data) || '>' || r.ReminderName FROM RemindersSchedule x JOIN Schedule s ON s.ScheduleID = x.ScheduleID JOIN Reminders r ON r.ReminderID = x.ReminderID", "AABB>Call bank,DD>Pay rent")]
    [InlineData("r.ReportName || '>' || a.AccountName FROM ReportAccounts x JOIN Reports r ON r.ReportID = x.ReportID JOIN Accounts a ON a.AccountID = x.AccountID", "My Income>Savings,My Spending>Main")]
    [InlineData("r.ReportName || '>' || x.ConditionType FROM ReportAmounts x JOIN Reports r ON r.ReportID = x.ReportID", "My Income>2,My Spending>1")]
    [InlineData("r.ReportName || '>' || e.EnvelopeName FROM ReportEnvelopes x JOIN Reports r ON r.ReportID = x.ReportID JOIN Envelopes e ON e.EnvelopeID = x.EnvelopeID", "My Income>Groceries,My Spending>Food")]
    [InlineData("r.ReportName || '>' || x.FieldName FROM ReportFields x JOIN Reports r ON r.ReportID = x.ReportID", "My Income>Amount,My Spending>Payee")]
    [InlineData("TableName || '>' || FieldName || '>' || FieldOrder FROM GlobalGroupSortSubInfos", "Accounts>AccountName>2,Transactions>Payee>1")]
    [InlineData("TableName FROM GlobalGroupSortInfos", "Accounts,Transactions")]
    [InlineData("r.ReportName || '>' || x.FieldName FROM ReportGroupSortInfos x JOIN Reports r ON r.ReportID = x.ReportID", "My Income>Date,My Spending>Payee")]
    [InlineData("i.IncomeSourceName || '>' || a.AccountName || '>' || e.EnvelopeName FROM Taxs x JOIN IncomeSources i ON i.IncomeSourceID = x.IncomeSourceID JOIN Accounts a ON a.AccountID = x.AccountID JOIN Envelopes e ON e.EnvelopeID = x.EnvelopeID", "Bonus>Savings>Groceries,Salary>Main>Food")]
    [InlineData("r.ReportName || '>' || x.DepositType FROM ReportTransactions x JOIN Reports r ON r.ReportID = x.ReportID", "My Income>0,My Spending>1")]
    [InlineData("r.ReportName || '>' || x.ConditionFieldName FROM ReportTransactionConditions x JOIN Reports r ON r.ReportID = x.ReportID", "My Income>Memo,My Spending>Payee")]
    [InlineData("x.TriggerName || '>' || coalesce(ci.IncomeSourceName, ct.Ref) || '>' || coalesce(ai.IncomeSourceName, at.Ref) || '>' || x.Enabled FROM Triggers x "
        + "LEFT JOIN IncomeSources ci ON x.CatalystType = 2 AND ci.IncomeSourceID = x.Catalyst LEFT JOIN Transactions ct ON x.CatalystType = 1 AND ct.TransactionID = x.Catalyst "
        + "LEFT JOIN IncomeSources ai ON x.ActionType = 2 AND ai.IncomeSourceID = x.TrgrAction LEFT JOIN Transactions at ON x.ActionType = 1 AND at.TransactionID = x.TrgrAction",
        "On rent>R2>Bonus>-1,On salary>Salary>R2>-1")]
    public void CarriesEveryRowWithItsReferencesRemapped(string sql, string expected)
    {
        Assert.Equal(expected, _upgraded.Query(sql));
    }

    [Fact]
    public void WritesTheSameFileUnderAnotherCulture()
    {
        // Dates and amounts are stored in invariant form, such as "2020-01-15 00:00:00" and
        // "100.5", in the file upgraded under the test's own culture.
        Assert.Equal("Main>2020-01-15 00:00:00>100.5,Savings>2021-02-01 00:00:00>0.0", _upgraded.Query("AccountName || '>' || OpeningDate || '>' || OpeningBalance FROM Accounts"));
        // A second old file, upgraded under fi-FI, must come out identical to the fixture's file.
        string path = OldFile.Make(null);
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // a decimal comma, day-first dates with dots, and U+2212 as the minus sign
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
            var output = new StringWriter();
            Assert.True(new Host(output).Upgrade(path, "", "Main", "Savings"), output.ToString());
            // The culture is restored before dumping, so only the upgrade itself ran under fi-FI.
            CultureInfo.CurrentCulture = culture;
            // Comparing full dumps shows that the culture changed no stored value, in any table.
            Assert.Equal(OldFile.Dump(_upgraded.Path), OldFile.Dump(path));
        }
        finally
        {
            // The finally block restores the culture again even when an assertion throws, so later
            // tests do not run under fi-FI.
            CultureInfo.CurrentCulture = culture;
            File.Delete(path);
        }
    }
}

/// <summary>
/// Unlike UpgraderTests, each test here builds, upgrades and deletes its own file.
/// </summary>
public class UpgraderRuleTests
{
    [Fact]
    public void NewFileOpensOnlyWithTheOldPassword()
    {
        string path = OldFile.Make("s3cret");
        try
        {
            var output = new StringWriter();
            // The old file's password is passed to the upgrade, which must reuse it for the new
            // file.
            Assert.True(new Host(output).Upgrade(path, "s3cret", "Main", "Savings"), output.ToString());
            Assert.Equal("Main,Savings", OldFile.Query(path, "s3cret", "AccountName FROM Accounts"));
            // Opening without the password, or with a wrong one, must throw, which shows the new
            // file stays encrypted.
            Assert.Throws<SqliteException>(() => OldFile.Query(path, null, "AccountName FROM Accounts"));
            Assert.Throws<SqliteException>(() => OldFile.Query(path, "wrong", "AccountName FROM Accounts"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void AFailedStepKeepsTheOldFile()
    {
        string path = OldFile.Make(null);
        try
        {
            using (var con = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
            {
                con.Open();
                // With Taxs missing, reading that table during the upgrade fails partway through.
                new SqliteCommand("DROP TABLE Taxs", con).ExecuteNonQuery();
            }
            var output = new StringWriter();
            Assert.False(new Host(output).Upgrade(path, "", "Main", "Savings"));
            // The host reports the failing step and the SQLite message in the form "Error:
            // [DAO::GetAllRows] ...".
            Assert.Contains("Error: [DAO::GetAllRows] SQLite Error 1: 'no such table: Taxs'.", output.ToString());
            // Account types are still the old text values rather than 1 and 5, so the failed
            // upgrade left the old file as it was.
            Assert.Equal("Checking,Saving", OldFile.Query(path, null, "AccountType FROM Accounts"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void MissingOldFileWritesNothing()
    {
        // A fresh GUID name gives a path that does not exist yet.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        var output = new StringWriter();
        var host = new Host(output);

        // The upgrade must stop before creating a file, before logging "Initialize", and before
        // setting DefAccountID, which stays 0.
        Assert.False(host.Upgrade(path, "", "Main", "Savings"));
        Assert.False(File.Exists(path));
        Assert.DoesNotContain("Initialize", output.ToString());
        Assert.Equal(0, host.DefAccountID);
    }

    [Fact]
    public void PayeeHistoryInTheRegistryBecomesPayees()
    {
        string home = Environment.GetEnvironmentVariable("HOME");
        string fakeHome = Directory.CreateTempSubdirectory().FullName;
        // Registry.CurrentUser builds its folder from the user profile, which .NET takes from HOME
        // on Unix. Pointing HOME at this temp folder lets the test plant the payee history key.
        string key = Path.Combine(fakeHome, ".registry", "HKEY_CURRENT_USER", "Software", "evsaTor", "JalroLin 2.0", "History", "Payee");
        Directory.CreateDirectory(key);
        File.WriteAllText(Path.Combine(key, "Gas Station"), "");
        // Each file in the key is one value whose name is a payee; this one carries an encoded
        // ampersand.
        File.WriteAllText(Path.Combine(key, "Book &amp; Shop"), "");
        string path = OldFile.Make(null);
        try
        {
            Environment.SetEnvironmentVariable("HOME", fakeHome);
            Assert.True(new Host(new StringWriter()).Upgrade(path, "", "Main", "Savings"));
            // The encoded name keeps "&amp;" in the signature but is decoded to "&" in PayeeName,
            // and both history payees get MapRule 1. The two payees already in the old file are
            // excluded.
            Assert.Equal("*Book &amp; Shop*>Book & Shop>1,*Gas Station*>Gas Station>1",
                OldFile.Query(path, null, "Signature || '>' || PayeeName || '>' || MapRule FROM Payee WHERE Signature NOT IN ('*GROCER*', '*LANDLORD*')"));
        }
        finally
        {
            // HOME is restored before the temp folder is removed recursively, so later tests see
            // the real profile again.
            Environment.SetEnvironmentVariable("HOME", home);
            File.Delete(path);
            Directory.Delete(fakeHome, true);
        }
    }
}
