/*
 * Operation steps as an enum, Initialize at zero through Finalize at four.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum Operation
    {
        Initialize = 0,
        Retrieve = 1,
        Insert = 2,
        Upgrade = 3,
        Finalize = 4
    }
    #endregion Enums
}
