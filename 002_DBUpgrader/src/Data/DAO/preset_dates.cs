/*
 * Preset date ranges as one enum, numbered without gaps from SetDate at zero to LastYear at
 * eleven.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum PresetDateType
    {
        SetDate = 0,
        CurrentMonth = 1,
        CurrentQuarter = 2,
        CurrentYear = 3,
        OpeningToDate = 4,
        MonthToDate = 5,
        QuarterToDate = 6,
        YearToDate = 7,
        LastMonth = 8,
        LastQuarter = 9,
        Last12Months = 10,
        LastYear = 11
    }
    #endregion Enums
}
