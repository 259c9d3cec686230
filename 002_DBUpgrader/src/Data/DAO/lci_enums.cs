/*
 * Three status values, Completed first at zero, then InProgress and Cancelled.
 */
namespace JalroLin.Data.DAO
{
    public enum RCStatusType
    {
        Completed = 0,
        InProgress = 1,
        Cancelled = 2,
    }
}
