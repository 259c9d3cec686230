/*
 * Transaction kinds; the values are not contiguous, and three and five name nothing.
 */
namespace JalroLin.Data.DAO
{
    #region Enums
    public enum TransType
    {
        None = 0,
        AccountToAccount = 1,
        EnvelopeToEnvelope = 2,
        AccountToEnvelope = 4,
        Hybrid = 6
    }
    #endregion Enums
}
