// Example host: the part of the finance program that loads the upgrader. It keeps a window whose procedure
// takes the upgrader's CC_PDLG_PROGRESS messages (through the User32 stand-in), prints them, writes the
// blank new-version database when asked, and calls IDBUpgrader.Upgrade.
using System;
using System.IO;
using System.Runtime.InteropServices;
using JalroLin;
using JalroLin.Data.DAO;
using Microsoft.Data.Sqlite;

/// <summary>
/// Runs an upgrade from the command line. Main checks for four arguments, and Upgrade passes the
/// upgrader a handle to a small memory block holding a function pointer to OnMessage. OnMessage
/// splits each progress message into a mode and a value, then prints the message or creates the
/// blank database. The three public ID fields are passed by ref, so they hold whatever the upgrader
/// stores before Main prints them.
/// </summary>
public class Host
{
    /// <summary>
    /// 0x400 is WM_USER, so this message number is 2265.
    /// </summary>
    private const int CC_PDLG_PROGRESS = 0x400 + 1241;

    private delegate IntPtr WindowProc(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

    private readonly TextWriter _out;
    private readonly WindowProc _proc;

    public Host(TextWriter output)
    {
        _out = output;
        // The delegate is kept in a field so the garbage collector cannot reclaim it while native
        // code holds the pointer made from it.
        _proc = OnMessage;
    }

    public long DefAccountID, LastOpenAccountID, DefEnvelopeID;

    public static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.WriteLine("usage: Host OLD_DATABASE PASSWORD DEFAULT_ACCOUNT LAST_OPENED_ACCOUNT");
            // The exit codes are 2 for bad usage, 1 for a failed upgrade and 0 for success.
            return 2;
        }
        var host = new Host(Console.Out);
        bool ok = host.Upgrade(args[0], args[1], args[2], args[3]);
        Console.WriteLine("Upgrade: " + ok + ", defaccid " + host.DefAccountID + ", lastopenaccid " + host.LastOpenAccountID + ", defenvid " + host.DefEnvelopeID);
        return ok ? 0 : 1;
    }

    public bool Upgrade(string src, string password, string defaccount, string lastopenaccount)
    {
        // the window handle points at the window procedure
        IntPtr hWnd = Marshal.AllocHGlobal(IntPtr.Size);
        try
        {
            Marshal.WriteIntPtr(hWnd, Marshal.GetFunctionPointerForDelegate(_proc));
            IDBUpgrader upgrader = new Upgrader();
            return upgrader.Upgrade(hWnd, src, password, defaccount, lastopenaccount, ref DefAccountID, ref LastOpenAccountID, ref DefEnvelopeID);
        }
        finally
        {
            // The handle is valid only until Upgrade returns.
            Marshal.FreeHGlobal(hWnd);
        }
    }

    private IntPtr OnMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
    {
        if (msg != CC_PDLG_PROGRESS)
            return IntPtr.Zero;
        // The low 16 bits give the mode and the high 16 bits the value, so wParam 0x00030002 gives
        // mode 2 and value 3.
        short mode = (short)(wParam & 0xFFFF), value = (short)(wParam >> 16);
        switch ((UpdateMode)mode)
        {
            case UpdateMode.Info:
                _out.WriteLine((Operation)value + " " + (Tables)(int)lParam);
                break;
            case UpdateMode.Position:
                _out.WriteLine((int)lParam + "%");
                break;
            case UpdateMode.Log:
                _out.WriteLine((LogMode)value + ": " + Marshal.PtrToStringUni(lParam));
                break;
            case UpdateMode.Decrypt:
                WriteBlankDatabase(Marshal.PtrToStringUni(lParam));
                break;
        }
        return IntPtr.Zero;
    }

    private static void WriteBlankDatabase(string path)
    {
        using (var con = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            con.Open();
            // Pooling=False lets the file close when the connection is disposed, so it is not held
            // open after the script runs.
            new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "NewVersion.sql")), con).ExecuteNonQuery();
        }
    }
}
