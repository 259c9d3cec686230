/*
 * CatActType as an enum: None at zero, then Memorized and IncomeSource.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum CatActType
    {
        None = 0,
        Memorized = 1,
        IncomeSource = 2
    }

    #endregion Enums
}
