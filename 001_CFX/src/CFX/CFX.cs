/*
 * Plain data structs nest a CFX value as financial institutions, then accounts, then transactions,
 * then targets, with each level held in an array field. Amounts and dates are strings, while
 * account IDs and transaction and target types are longs. Copying one of these structs copies the
 * array references, so the copies share the same arrays.
 */
namespace CCFX
{
    public struct CFX
    {
        public string MinorVersion;
        public string MajorVersion;
        public FinanicialInstution[] FinancialInstitutions;
    }

    public struct FinanicialInstution
    {
        public string Name;
        public string ID;
        public string BankID;
        public string URL;
        public Account[] Accounts;
    }

    public struct Account
    {
        public string Type;
        public long ID;
        public string TrxStartDate;
        public string TrxEndDate;
        public Transaction[] Transactions;
    }

    public struct Transaction
    {
        public string Date;
        public long Type;
        public string ID;
        public string Name;
        public string Payee;
        public string Memo;
        public string Amount;
        public string Source;
        public Target[] Targets;
    }

    public struct Target
    {
        public long Type;
        public string Name;
    }
}
