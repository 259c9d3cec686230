// Stand-in for the Windows registry (Microsoft.Win32.Registry). A key is a folder under
// ~/.registry/HKEY_CURRENT_USER, and each file in it is a value, named as the file.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Win32
{
    public static class Registry
    {
        public static RegistryKey CurrentUser
        {
            get
            {
                return new RegistryKey(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".registry", "HKEY_CURRENT_USER"));
            }
        }
    }

    public class RegistryKey
    {
        private readonly string _folder;

        internal RegistryKey(string folder)
        {
            _folder = folder;
        }

        public RegistryKey OpenSubKey(string name)
        {
            string folder = Path.Combine(new[] { _folder }.Concat(name.Split('\\')).ToArray());
            return Directory.Exists(folder) ? new RegistryKey(folder) : null;
        }

        public string[] GetValueNames()
        {
            return Directory.GetFiles(_folder).Select(Path.GetFileName).ToArray();
        }

        public void Close()
        {
        }
    }
}
