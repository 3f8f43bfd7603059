/*
 * Serves as the xUnit class fixture. Its constructor builds a fresh Firebird database file by
 * running db/create.sh from the repository root, then sets the static DaldadexStatic paths to that
 * file, the templates folder and InfoForm.xml. Execute, AddVoucher and AddLine seed rows, each
 * statement on its own short-lived connection. ReadSheet turns a written workbook back into cells,
 * and Dispose deletes the database file once the class's tests are done. The constructor must
 * finish before any report runs, since it is what sets those static paths.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using Daldadex.Common.Utils;
    using FirebirdSql.Data.FirebirdClient;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using Xunit;

    /// <summary>
    /// A fresh database made by db/create.sh for one test class, with the library pointed at it.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        /// <summary>
        /// Computed once per process by walking up from the build output folder.
        /// </summary>
        public static readonly string Root = FindRoot();

        /// <summary>
        /// A new GUID for each fixture gives each test class its own database file.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".fdb");

        public TestDatabase()
        {
            Process create = Process.Start(new ProcessStartInfo("bash", "db/create.sh \"" + Path + "\"") { WorkingDirectory = Root, UseShellExecute = false });
            create.WaitForExit();
            // A failing script fails the fixture, so every test in the class fails instead of
            // running against a missing database.
            Assert.Equal(0, create.ExitCode);
            DaldadexStatic.pathDatabase = Path;
            DaldadexStatic.pathTemplate = System.IO.Path.Combine(Root, "templates") + System.IO.Path.DirectorySeparatorChar;
            DaldadexStatic.pathInfoForm = System.IO.Path.Combine(Root, "InfoForm.xml");
        }

        public string ConnectionString
        {
            get { return "User=sysdba;Password=masterkey;Database=" + Path + ";Dialect=3;ServerType=1;Charset=UTF8;"; }
        }

        /// <summary>Runs one statement with values as the parameters @p0, @p1, ...</summary>
        public void Execute(string sql, params object[] values)
        {
            using (FbConnection cnn = new FbConnection(ConnectionString))
            using (FbCommand cmd = new FbCommand(sql, cnn))
            {
                cnn.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    // Parameter names follow the value's index, so the SQL must refer to @p0, @p1,
                    // ... in the order of values; null becomes DBNull.Value.
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                }
                cmd.ExecuteNonQuery();
            }
        }

        public Guid AddVoucher(string soChungTu, DateTime ngay, string hoTen, string dienGiai)
        {
            Guid id = Guid.NewGuid();
            // @p2 is used twice, so the voucher date and the posting date are always the same.
            Execute("INSERT INTO TB_CHUNGTU (ID, SOCHUNGTU, NGAYCHUNGTU, NGAYGHISO, HOTEN, DIENGIAI) VALUES (@p0, @p1, @p2, @p2, @p3, @p4)",
                    id, soChungTu, ngay, hoTen, dienGiai);
            return id;
        }

        public void AddLine(Guid idChungTu, int stt, string tkNo, string tkCo, decimal soTien)
        {
            Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    Guid.NewGuid(), idChungTu, stt, tkNo, tkCo, soTien);
        }

        /// <summary>The cells of a written workbook's first sheet, row by row, as NPOI reads them.</summary>
        public static List<List<ICell>> ReadSheet(string file)
        {
            List<List<ICell>> rows = new List<List<ICell>>();
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                // Rows run up to LastRowNum inclusive, and missing rows become empty lists, so
                // list indices match sheet row numbers.
                for (int r = 0; r <= sheet.LastRowNum; r++)
                {
                    List<ICell> cells = new List<ICell>();
                    IRow row = sheet.GetRow(r);
                    // LastCellNum is one past the last cell index. Undefined cells are kept as
                    // null so that column indices line up.
                    for (int c = 0; row != null && c < row.LastCellNum; c++)
                    {
                        cells.Add(row.GetCell(c));
                    }
                    rows.Add(cells);
                }
            }
            return rows;
        }

        public void Dispose()
        {
            File.Delete(Path);
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(System.IO.Path.Combine(dir, "db", "create.sh")))
            {
                // TrimEnd is needed because BaseDirectory ends with a separator, and
                // GetDirectoryName would otherwise return the same directory. If create.sh is
                // never found, the walk reaches the root and ends in an exception.
                dir = System.IO.Path.GetDirectoryName(dir.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            }
            return dir;
        }
    }
}
