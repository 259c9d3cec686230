/*
 * Two small enums, AllocationType and Basis, each with members pinned to zero and one.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum AllocationType
    {
        Fixed = 0,
        Percentage = 1
    }

    public enum Basis
    {
        Gross = 0,
        Net = 1
    }
    #endregion Enums
}
