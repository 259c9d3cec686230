/*
 * Sort direction: the ascending member is zero, the other member one.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum SortableMode
    {
        ASCENDING = 0,
        DSCENGING = 1
    }
    #endregion Enums
}
