/*
 * One COM-visible interface, with one method that returns a bool and passes three long ids back by
 * ref.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using ADODB;
using System.Resources;
using ADOX;
using JalroLin.Data.DAO;

namespace JalroLin
{
    #region Upgrader
    /// <summary>
    /// The fixed Guid gives COM clients a stable interface ID.
    /// </summary>
    [ComVisible(true), Guid("952918D7-B7DD-4116-8071-AD98EAE0A9D5")]
    public interface IDBUpgrader
    {
        bool Upgrade(
            IntPtr hWnd,
            string src,
            string srcpwd,
            string defaccount,
            string lastopenacount,
            ref long defaccid,
            ref long lastopenaccid,
            ref long defenvid );
    }
    #endregion Upgrader
}
