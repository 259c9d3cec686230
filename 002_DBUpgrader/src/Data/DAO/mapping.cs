/*
 * Enums for map kinds and map rules; in both, None is zero and so the default value.
 */
namespace JalroLin.Data.DAO
{
    #region Enums

    public enum MapType
    {
        None = 0,
        Envelope = 1,
        Account = 2,
        Budget = 3
    }

    public enum MapRule
    {
        None = 0,
        Both = 1,
        Debit = 2,
        Credit = 3
    }
    #endregion Enums
}
