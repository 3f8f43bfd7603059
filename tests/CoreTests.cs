/*
 * Checks three standalone helpers without the fixture database: IniFile round-trips values through
 * a fresh temporary file per test, ReportFunction.ReadFully copies a whole stream, and
 * ReportFunction can be built with no connection.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.IO;
    using Xunit;

    public class CoreTests
    {
        [Fact]
        public void IniFile_SetKeyThenGetKey_ReturnsTheValue_AndMissingGivesEmpty()
        {
            // A new GUID name gives each run its own file that does not exist yet, so the first
            // GetKey reads from no file and must give "".
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                IniFile ini = new IniFile(path);
                Assert.Equal("", ini.GetKey("Database", "Path"));
                ini.SetKey("Database", "Path", "/data/congty.fdb");
                ini.SetKey("Database", "User", "sysdba");
                ini.SetKey("Report", "Path", "other");
                // Writing Path a second time replaces the value rather than adding a second key.
                ini.SetKey("Database", "Path", "/data/moi.fdb");
                Assert.Equal("/data/moi.fdb", ini.GetKey("Database", "Path"));
                // Section and key are matched without regard to case.
                Assert.Equal("sysdba", ini.GetKey("database", "user"));
                Assert.Equal("other", ini.GetKey("Report", "Path"));
                Assert.Equal("", ini.GetKey("Database", "Missing"));
                Assert.Equal("", ini.GetKey("Missing", "Path"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void IniFile_GetKey_CutsValuesToTheBuffer()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                IniFile ini = new IniFile(path);
                ini.SetKey("S", "K", new string('a', 6000));
                // A 6000-character value comes back as only its first 4999 characters.
                Assert.Equal(new string('a', 4999), ini.GetKey("S", "K"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadFully_ReturnsEveryByteOfALongStream()
        {
            byte[] data = new byte[40000];
            // The fixed seed makes the bytes the same on every run.
            new Random(7).NextBytes(data);
            Assert.Equal(data, ReportFunction.ReadFully(new MemoryStream(data)));
        }

        [Fact]
        public void ReportFunction_ConstructsWithoutADatabase()
        {
            Assert.NotNull(new ReportFunction());
        }
    }
}
