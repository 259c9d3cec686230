/*
 * Tax kinds and macro sub-transaction kinds as enums.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum TaxType
    {
        Deduction = 0,
        Tax = 1
    }
    /// <summary>
    /// Starts at one; zero, its default, names no member.
    /// </summary>
    public enum MacroSubTransType
    {
        IncomeDeduction = 1,
        IncomeTaxDeposit = 2,
        IncomeTaxExpense = 3,
        IncomeNetDeposit = 4
    }

    #endregion Enums
}
