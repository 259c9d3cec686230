/*
 * Join kinds as an enum: AND at zero, OR at one, NONE at minus one.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum ReportType
    {
        Join_NONE = -1,
        Join_AND = 0,
        Join_OR = 1
    }
    #endregion Enums
}
