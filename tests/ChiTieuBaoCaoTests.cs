/*
 * Posts small scenarios straight into TestDatabase and checks single statement lines and note rows
 * produced by ReportFunction. Object creates a detail object in its own group with the given
 * TYPEID. Post writes one voucher holding one line, optionally tagged with debit and credit object
 * IDs. Each test posts before rendering the report that must see those postings, and closing
 * entries are added between two renders in one case. Results are read with
 * BaoCaoTaiChinhTests.Statement and ThuyetMinhTests.Note, and Texts gathers every string cell for
 * the form-number check.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Daldadex.Common.Utils;
    using NPOI.SS.UserModel;
    using Xunit;

    /// <summary>
    /// The report lines and terms behind the statements and the notes. Each test posts in its own
    /// year and reads only lines that no other test's postings reach.
    /// </summary>
    public class ChiTieuBaoCaoTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;
        private readonly ReportFunction rf = new ReportFunction();

        public ChiTieuBaoCaoTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void KetQuaKinhDoanh_TakesReversalsOff_WithOrWithoutTheClosingEntries()
        {
            DateTime from = new DateTime(2041, 3, 1), to = new DateTime(2041, 3, 31);
            Post(new DateTime(2041, 3, 2), "1111", "5111", 100000000m);
            Post(new DateTime(2041, 3, 2), "632", "1561", 50000000m);
            Post(new DateTime(2041, 3, 5), "6427", "1111", 37000000m);
            Post(new DateTime(2041, 3, 6), "1111", "6427", 1000000m);
            Post(new DateTime(2041, 3, 7), "1121", "515", 2000000m);
            Post(new DateTime(2041, 3, 8), "515", "1121", 500000m);

            // open is read before any 911 entry exists. closed is read after the last-day entries
            // move the 632, 6427, 5111 and 515 amounts into 911.
            var open = BaoCaoTaiChinhTests.Statement(rf.BangKetQuaHoatDongKinhDoanh(from, to));
            Post(to, "911", "632", 50000000m);
            Post(to, "911", "6427", 36000000m);
            Post(to, "5111", "911", 100000000m);
            Post(to, "515", "911", 1500000m);
            var closed = BaoCaoTaiChinhTests.Statement(rf.BangKetQuaHoatDongKinhDoanh(from, to));

            foreach (var lines in new[] { open, closed })
            {
                // Revenue is 100M and cost 50M. 515 is 2M less the 0.5M debit, or 1.5M, and 6427
                // is 37M less the 1M credit, or 36M. Profit is 100M - 50M + 1.5M - 36M = 15.5M in
                // both reads.
                Assert.Equal(new[] { 100000000d, 50000000d, 1500000d, 36000000d, 15500000d },
                             new[] { "01", "11", "21", "25", "60" }.Select(m => lines[m][0]));
            }
        }

        [Fact]
        public void BangCanKeToanAndNotes_NetEachTaxAccountAndEachObjectOnItsOwn()
        {
            Guid a = Object(1, "KA"), b = Object(1, "KB");
            DateTime from = new DateTime(2042, 1, 1), to = new DateTime(2042, 12, 31);
            Post(new DateTime(2042, 2, 1), "131", "5111", 105000000m, a);
            Post(new DateTime(2042, 2, 2), "1121", "131", 20000000m, null, b);
            // A 131-to-131 line moves 5M between objects by debiting KB and crediting KA. This
            // leaves KA at a 100M debit and KB at a 15M credit (20M received less 5M).
            Post(new DateTime(2042, 2, 3), "131", "131", 5000000m, b, a);
            // 3334 and 3338 each end with a 2M debit, while 33311 ends with a 28M credit and 3335
            // with a 1M credit. Netting 333 as a whole would give a single 25M credit instead.
            Post(new DateTime(2042, 3, 1), "3334", "1121", 2000000m);
            Post(new DateTime(2042, 3, 2), "1111", "33311", 28000000m);
            Post(new DateTime(2042, 3, 3), "3338", "1121", 2000000m);
            Post(new DateTime(2042, 3, 4), "6421", "3335", 1000000m);
            Post(new DateTime(2042, 3, 5), "1388", "1121", 3000000m);
            Post(new DateTime(2042, 3, 6), "1121", "1381", 1000000m);

            var lines = BaoCaoTaiChinhTests.Statement(rf.BangCanKeToan(from, to));
            Assert.Equal(new[] { 100000000d, 15000000d, 4000000d, 29000000d, 3000000d, 1000000d },
                         new[] { "131", "313", "154", "314", "135", "319" }.Select(m => lines[m][0]));
            Assert.Equal(lines["270"], lines["440"]);

            // V.03 shows KA's 100M on row 01 and 1388's 3M on row 04. V.05 lists 3334 and 3338 on
            // rows 02 and 03, with their 4M total on row 10.
            var v03 = ThuyetMinhTests.Note(rf.ChiTiet_ThuyetMinh(from, to, "V.03"), "V.03");
            Assert.Equal(new[] { 100000000d, 3000000d }, new[] { v03["01"][0], v03["04"][0] });
            var v05 = ThuyetMinhTests.Note(rf.ChiTiet_ThuyetMinh(from, to, "V.05"), "V.05");
            Assert.Equal(new[] { 2000000d, 2000000d, 4000000d }, new[] { "02", "03", "10" }.Select(m => v05[m][0]));
        }

        [Fact]
        public void ThuyetMinhV08V10_DepreciationPerCategory_FollowsTheAssetsOfThatCategory()
        {
            // Depreciation lines carry only the asset object on 2141 or 2143. The expected columns
            // place MAY, bought on 2112, in the second column and XE, bought on 2113, in the
            // third.
            Guid xe = Object(4, "XE"), may = Object(4, "MAY"), dat = Object(4, "DAT");
            Post(new DateTime(2043, 1, 5), "2113", "331", 80000000m, xe);
            Post(new DateTime(2043, 1, 5), "2112", "331", 60000000m, may);
            Post(new DateTime(2043, 1, 5), "2131", "331", 200000000m, dat);
            Post(new DateTime(2043, 12, 31), "6424", "2141", 30000000m, null, xe);
            Post(new DateTime(2043, 12, 31), "6424", "2141", 10000000m, null, may);
            Post(new DateTime(2043, 12, 31), "6424", "2143", 20000000m, null, dat);
            // XE is disposed of in 2044: its 30M accumulated depreciation and the remaining 50M
            // are credited to 2113, clearing its 80M cost.
            Post(new DateTime(2044, 6, 1), "2141", "2113", 30000000m, xe, xe);
            Post(new DateTime(2044, 6, 1), "811", "2113", 50000000m, null, xe);
            Post(new DateTime(2044, 12, 31), "6424", "2141", 12000000m, null, may);
            Post(new DateTime(2044, 12, 31), "6424", "2143", 5000000m, null, dat);
            DateTime from = new DateTime(2044, 1, 1), to = new DateTime(2044, 12, 31);

            // NHACUA, MAYMOC, PTVTTD, TBDCQL, TSCD
            var v08 = ThuyetMinhTests.Note(rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.08"), "V.08");
            // Row 05 is accumulated depreciation at the start of 2044 (MAY 10M, XE 30M). Row 06 is
            // 2044's 12M on MAY, and row 07 is the 30M written off with XE.
            Assert.Equal(new[] { 0d, 10000000d, 30000000d, 0d, 40000000d }, v08["05"]);
            Assert.Equal(new[] { 0d, 12000000d, 0d, 0d, 12000000d }, v08["06"]);
            Assert.Equal(new[] { 0d, 0d, 30000000d, 0d, 30000000d }, v08["07"]);
            // Row 09 is cost less depreciation at the year start (60M - 10M and 80M - 30M). Row 10
            // is the year-end figure: MAY at 60M - 22M = 38M, with XE gone.
            Assert.Equal(new[] { 0d, 50000000d, 50000000d, 0d, 100000000d }, v08["09"]);
            Assert.Equal(new[] { 0d, 38000000d, 0d, 0d, 38000000d }, v08["10"]);

            // QSDD, QPH, BQSC, TSCD
            var v10 = ThuyetMinhTests.Note(rf.ChiTiet_ThuyetMinh_V1012(from, to, "V.10"), "V.10");
            // DAT sits on 2131 with 20M accumulated at the start and 5M charged in 2044, leaving
            // 200M - 25M = 175M on row 10.
            Assert.Equal(new[] { 20000000d, 0d, 0d, 20000000d }, v10["05"]);
            Assert.Equal(new[] { 5000000d, 0d, 0d, 5000000d }, v10["06"]);
            Assert.Equal(new[] { 175000000d, 0d, 0d, 175000000d }, v10["10"]);
        }

        [Fact]
        public void MauSo_OnlyTheTrialBalancePrintsItsFormNumber()
        {
            DateTime from = new DateTime(2045, 1, 1), to = new DateTime(2045, 1, 31);
            Post(new DateTime(2045, 1, 2), "1111", "4111", 1000000m);
            // DaldadexStatic.QD is static, so it is saved here and restored in finally even when
            // an assertion fails.
            int qd = DaldadexStatic.QD;
            try
            {
                foreach (int regime in new[] { QD.QD_15, QD.QD_48 })
                {
                    DaldadexStatic.QD = regime;
                    // Under both regimes the trial balance needs a cell starting with "Mẫu số".
                    // The income statement, cash flow and notes V.08 and V.09 must have none.
                    Assert.Contains(Texts(rf.BangCanDoiTaiKhoan(from, to, 1, false, "")), t => t.StartsWith("Mẫu số"));
                    string[] files =
                    {
                        rf.BangKetQuaHoatDongKinhDoanh(from, to), rf.LuuChuyenTienTe(from, to),
                        rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.08"), rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.09")
                    };
                    Assert.All(files, f => Assert.DoesNotContain(Texts(f), t => t.StartsWith("Mẫu số")));
                }
            }
            finally
            {
                DaldadexStatic.QD = qd;
            }
        }

        private Guid Object(int typeId, string ma)
        {
            Guid nhom = Guid.NewGuid(), id = Guid.NewGuid();
            // Each object gets a fresh group carrying the requested TYPEID and named after the
            // code. MA, MAAO and TEN all take the code.
            db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN) VALUES (@p0, @p1, @p2)", nhom, typeId, ma);
            db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN) VALUES (@p0, @p1, @p2, @p2, @p2)", id, nhom, ma);
            return id;
        }

        private void Post(DateTime ngay, string tkNo, string tkCo, decimal soTien, Guid? ctNo = null, Guid? ctCo = null)
        {
            // One voucher numbered CT is created per posting, with its single line at STT 1. Null
            // object IDs are passed as null parameters.
            db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN, IDCHITIETNO, IDCHITIETCO) VALUES (@p0, @p1, 1, @p2, @p3, @p4, @p5, @p6)",
                       Guid.NewGuid(), db.AddVoucher("CT", ngay, "", ""), tkNo, tkCo, soTien, ctNo, ctCo);
        }

        private static IEnumerable<string> Texts(string file)
        {
            // Flattens all rows of all sheets and keeps only string cells, skipping null and
            // non-string ones.
            return TestDatabase.ReadSheet(file).SelectMany(r => r).Where(c => c != null && c.CellType == CellType.String).Select(c => c.StringCellValue);
        }
    }
}
