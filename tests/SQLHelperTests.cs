/*
 * Checks SQLHelper against the fixture database. The helper is pointed at the fixture's file
 * through NameDatabase, rows are written through either the helper or the fixture, and the
 * helper's reads are compared field by field.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Xunit;

    public class SQLHelperTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;
        private readonly SQLHelper helper;

        public SQLHelperTests(TestDatabase db)
        {
            this.db = db;
            // NameDatabase takes the database file path, not a connection string.
            helper = new SQLHelper { NameDatabase = db.Path };
        }

        [Fact]
        public void Execute_ThenGetDataTable_ReadsTheRowBack()
        {
            helper.Execute("INSERT INTO TB_TKTHUE (MACHITIEU, NAM, THANG, SOTIEN) VALUES (22, 2024, 3, 1250000)");
            var table = helper.GetDataTable("SELECT SOTIEN FROM TB_TKTHUE WHERE MACHITIEU = 22 AND NAM = 2024 AND THANG = 3");
            // SOTIEN comes back as a decimal, and the value must read back unchanged.
            Assert.Equal(1250000m, (decimal)table.Rows.Cast<System.Data.DataRow>().Single()["SOTIEN"]);
        }

        [Fact]
        public void CheckConnect_IsTrueForTheDatabase_AndFalseForAMissingFile()
        {
            Assert.True(helper.CheckConnect(db.ConnectionString));
            // The fixture's connection string with the path replaced by a fresh temporary name, so
            // the file cannot exist.
            Assert.False(helper.CheckConnect(db.ConnectionString.Replace(db.Path, Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid() + ".fdb"))));
        }

        [Fact]
        public void GetHistory_ReadsEachBackupWithItsKind()
        {
            Guid full = Guid.NewGuid(), partial = Guid.NewGuid();
            db.Execute("INSERT INTO TB_HISTORYBACKUP (ID, USERNAME, DUONGDAN, TENFILE, THOIGIAN, LOAI) VALUES (@p0, 'admin', '/backup', 'a.fbk', @p1, @p2)", full, new DateTime(2024, 5, 6, 7, 8, 9), true);
            db.Execute("INSERT INTO TB_HISTORYBACKUP (ID, USERNAME, DUONGDAN, TENFILE, THOIGIAN, LOAI) VALUES (@p0, 'ketoan', '/backup', 'b.fbk', @p1, @p2)", partial, new DateTime(2024, 5, 7), false);

            var history = helper.GetHistory();

            // Located by id with Single, since the shared database may hold other backup rows.
            var a = history.Single(h => h.ID == full);
            Assert.Equal(new object[] { "admin", "/backup", "a.fbk", new DateTime(2024, 5, 6, 7, 8, 9), true }, new object[] { a.UserName, a.DuongDan, a.TenFile, a.ThoiGian, a.Loai });
            // LOAI written as false reads back as false.
            Assert.False(history.Single(h => h.ID == partial).Loai);
        }

        [Fact]
        public void GetDonVi_ReadsTheCompany()
        {
            Guid id = Guid.NewGuid();
            db.Execute("INSERT INTO DM_DONVI (ID, MA, TENDONVI, DIACHI, MASOTHUE) VALUES (@p0, 'DV01', 'Công ty Hoa Sen', 'Hà Nội', '0101234567')", id);

            // Located by id, since other company rows may already exist.
            var donVi = helper.GetDonVi().Single(d => d.ID == id);

            Assert.Equal(new[] { "DV01", "Công ty Hoa Sen", "Hà Nội", "0101234567" }, new[] { donVi.Ma, donVi.TenDonVi, donVi.DiaChi, donVi.MaSoThue });
        }
    }
}
