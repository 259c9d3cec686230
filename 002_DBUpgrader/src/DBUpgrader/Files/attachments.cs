namespace JalroLin.Data.DAO
{
    #region Enums

    #endregion Enums
}
