/*
 * Update kinds as an enum; None is zero, then Info through SetSource at seven.
 */
namespace JalroLin.Data.DAO
{
    public enum UpdateMode
    {
        None = 0,
        Info = 1,
        Position = 2,
        Log = 3,
        Decrypt = 4,
        Encrypt = 5,
        SetDestination = 6,
        SetSource = 7
    }
}
