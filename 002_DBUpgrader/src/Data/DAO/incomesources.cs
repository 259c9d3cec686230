/*
 * Forecast kinds as an enum: ScheduleIncome at zero, AverageIncome at one.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum ForecastType
    {
        ScheduleIncome = 0,
        AverageIncome = 1
    }
    #endregion Enums
}
