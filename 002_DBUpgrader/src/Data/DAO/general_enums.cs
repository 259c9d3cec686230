/*
 * Enums for recurrence rules, their sub-modes and end conditions, interval units and logging
 * levels.
 */
namespace JalroLin.Data.DAO
{
    public enum RecurrenceMode
    {
        /// <summary>
        /// None sits at minus one, outside the zero-based run of real modes, so
        /// default(RecurrenceMode) is Daily.
        /// </summary>
        None = -1,
        Daily = 0,
        Weekly = 1,
        SemiMonthly = 2,
        Monthly = 3,
        Yearly = 4
    }

    public enum DailySubMode
    {
        DDays = 0,
        DWeekday = 1
    }

    public enum WeeklySubMode
    {
        WWeeks = 0
    }

    public enum MonthlySubMode
    {
        MDay = 0,
        MSpecialWeekday = 1
    }

    public enum YearlySubMode
    {
        YSpecialDate = 0,
        YSpecialWeekday = 1
    }

    public enum DurationMode
    {
        DoesNotEnd = 0,
        EndCount = 1,
        EndOnDate = 2
    }

    public enum IntervalType
    {
        Weeks = 0,
        Months = 1,
        Years = 2
    }

    /// <summary>
    /// Values rise from Error at one to All at four; no member is zero, so default(LogMode) names
    /// no level.
    /// </summary>
    public enum LogMode
    {
        None = -1,
        Error = 1,
        Warning = 2,
        Information = 3,
        All = 4
    }
}
