/*
 * Account kinds as an enum, each member pinned to an integer from zero to five.
 */
namespace JalroLin.Data.DAO
{
    #region Enums

    public enum AccountType
    {
        Cash = 0,
        Checking = 1,
        CreditCard = 2,
        Investment = 3,
        Mortgage = 4,
        Saving = 5
    }

    #endregion Enums
}
