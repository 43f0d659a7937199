/*
 * Checks INIFile against a temporary file. Reads match section and key names in any letter case, a
 * later write to server and URL replaces the value first written under Server and Url, and a
 * missing key reads as an empty string.
 */
using System.IO;
using WORK.INI;
using Xunit;

namespace BackEnd.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void WrittenValueIsReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            try
            {
                var ini = new INIFile(path);
                ini.IniWriteValue("Server", "Url", "http://localhost:1/");
                ini.IniWriteValue("Version", "Version", "2.0");
                ini.IniWriteValue("server", "URL", "http://localhost:2/");

                Assert.Equal("http://localhost:2/", ini.IniReadValue("Server", "Url"));
                Assert.Equal("2.0", ini.IniReadValue("VERSION", "version"));
                Assert.Equal("", ini.IniReadValue("Server", "Missing"));
            }
            finally
            {
                // Runs even when an assertion fails, so no temporary file is left behind.
                File.Delete(path);
            }
        }
    }
}
