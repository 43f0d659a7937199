/*
 * Reads and writes string values in an INI file through the Windows profile-string functions,
 * using one file path per instance.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace WORK.INI
{
    public class INIFile
    {
        /// <summary>
        /// Set once by a constructor; every read and write goes to this file.
        /// </summary>
        private string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
        string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
        string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INI文件名
        /// </summary>
        public INIFile(string INIPath)
        {
            path = INIPath;
        }
        /// <summary>
        /// 无参
        /// </summary>
        public INIFile()
        {
            // Defaults to Data.ini in the current application domain's base directory.
            path = System.Threading.Thread.GetDomain().BaseDirectory + "Data.ini";
        }

        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="Section">项目名称(如[TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="Section">项目名称(如[TypeName] )</param>
        /// <param name="Key">键 </param>
        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            // A missing section or key yields the empty default, and a value that does not fit the
            // 255-character buffer comes back cut short.
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }
}
