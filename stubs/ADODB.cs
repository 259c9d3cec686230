// Stand-in for ADODB, the ActiveX Data Objects library (a Windows COM library). The upgrader only declares
// a Connection and closes it when it has one; it never opens one.
namespace ADODB
{
    public class Connection
    {
        public void Close()
        {
        }
    }
}
