/*
 * Reads and writes key-value pairs in a Windows INI file through the kernel32 private-profile
 * functions. Every call uses the path given at construction, and GetKey returns an empty string
 * when the key is missing.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Daldadex.Reporting
{
    using System.Runtime.InteropServices;
    using System.Text;

    public class IniFile
    {
        public string Path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFile(string path)
        {
            Path = path;
        }

        public void SetKey(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, Path);
        }

        public string GetKey(string section, string key)
        {
            StringBuilder temp = new StringBuilder(5000);
            // Longer values are cut to fit the 5000-character buffer, which includes the
            // terminating null.
            GetPrivateProfileString(section, key, "", temp, 5000, Path);
            return temp.ToString();
        }
    }   
}
