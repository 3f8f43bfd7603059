/*
 * Checks the notes to the financial statements that ReportFunction writes to spreadsheet files.
 * Most tests post one-line vouchers through Post and run a note job, or the whole-notes job
 * ThuyetMinhTaiChinh, over one calendar year. They read the result back with Note, which maps each
 * line code of a note to its row of amounts. Postings dated before the period build the opening
 * column, and postings after it check that the period end is kept. All tests share one database,
 * so the last test removes the template lines it inserts in a finally block.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NPOI.SS.UserModel;
    using Xunit;

    /// <summary>
    /// The notes to the financial statements. Balances carry over from year to year, so each test
    /// has its own year and reads only balances of accounts that no test of an earlier year posts.
    /// </summary>
    public class ThuyetMinhTests : IClassFixture<TestDatabase>
    {
        /// <summary>
        /// Every test of the class shares this through the xUnit class fixture, so postings from
        /// one test stay visible to the others.
        /// </summary>
        private readonly TestDatabase db;
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// ReportFunction.
        /// </summary>
        private readonly ReportFunction rf = new ReportFunction();

        public ThuyetMinhTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void ChiTietThuyetMinh_CashInvestmentsAndInventory_AtTheEndAndAtTheStartOfTheYear()
        {
            // The 2030 postings give the opening balances: 1111 at 500, 1211 at 300 and 1561 at
            // 400.
            Post(new DateTime(2030, 6, 1), "1111", "3388", 500m);
            Post(new DateTime(2030, 6, 1), "1211", "3388", 300m);
            Post(new DateTime(2030, 6, 1), "1561", "3388", 400m);
            // Within 2031, 1111 falls to 500 - 200 = 300 and 1121 ends at 200 - 50 = 150.
            Post(new DateTime(2031, 3, 1), "1121", "1111", 200m);
            Post(new DateTime(2031, 3, 2), "1281", "1121", 50m);
            // Credits to 129 and, on the last day, to 159 come back as positive amounts that the
            // note totals subtract.
            Post(new DateTime(2031, 3, 3), "6426", "129", 20m);
            Post(new DateTime(2031, 3, 4), "152", "331", 70m);
            Post(new DateTime(2031, 3, 5), "632", "1561", 150m);
            Post(new DateTime(2031, 12, 31), "6426", "159", 10m);
            // This is dated the day after the period ends, so none of the 999 may reach the
            // closing column.
            Post(new DateTime(2032, 1, 1), "1121", "1111", 999m);
            DateTime from = new DateTime(2031, 1, 1), to = new DateTime(2031, 12, 31);

            var v01 = Note(rf.ChiTiet_ThuyetMinh(from, to, "V.01"), "V.01");
            // Columns are closing balance, then opening balance.
            Assert.Equal(new[] { 300d, 500d }, v01["01"]);
            Assert.Equal(new[] { 150d, 0d }, v01["02"]);
            Assert.Equal(new[] { 450d, 500d }, v01["10"]);

            var v02 = Note(rf.ChiTiet_ThuyetMinh(from, to, "V.02"), "V.02");
            Assert.Equal(new[] { 300d, 300d }, v02["01"]);
            Assert.Equal(new[] { 50d, 0d }, v02["02"]);
            Assert.Equal(new[] { 20d, 0d }, v02["03"]);
            // The total subtracts the provision: 300 + 50 - 20 = 330.
            Assert.Equal(new[] { 330d, 300d }, v02["10"]);

            var v04 = Note(rf.ChiTiet_ThuyetMinh(from, to, "V.04"), "V.04");
            Assert.Equal(new[] { 70d, 0d }, v04["02"]);
            Assert.Equal(new[] { 250d, 400d }, v04["06"]);
            Assert.Equal(new[] { 320d, 400d }, v04["10"]);
            Assert.Equal(new[] { 10d, 0d }, v04["11"]);
            // 320 - 10 = 310 at the end; the start stays at 400 because 159 has no opening
            // balance.
            Assert.Equal(new[] { 310d, 400d }, v04["20"]);
        }

        [Fact]
        public void ChiTietThuyetMinhV0809_TangibleAndFinanceLeasedAssets_PerColumn()
        {
            // The 2031 postings set an opening cost of 1000 on 2111 and 600 on 2112, with 100 of
            // accumulated depreciation on 2141.
            Post(new DateTime(2031, 6, 1), "2111", "331", 1000m);
            Post(new DateTime(2031, 6, 1), "2112", "331", 600m);
            Post(new DateTime(2031, 12, 31), "6424", "2141", 100m);
            Post(new DateTime(2032, 2, 1), "2113", "331", 400m);
            // 2118 is in none of the four type columns but counts in the total, so the increase
            // total is 400 + 50 = 450.
            Post(new DateTime(2032, 2, 2), "2118", "331", 50m);
            // Two credits to 2112 remove 200 of machinery cost; the 100 debited to 2141 is the
            // depreciation removed with it.
            Post(new DateTime(2032, 5, 1), "2141", "2112", 100m);
            Post(new DateTime(2032, 5, 1), "811", "2112", 100m);
            Post(new DateTime(2032, 12, 31), "6424", "2141", 120m);
            Post(new DateTime(2032, 3, 1), "212", "331", 300m);
            Post(new DateTime(2032, 12, 31), "6424", "2142", 30m);
            DateTime from = new DateTime(2032, 1, 1), to = new DateTime(2032, 12, 31);

            // NHACUA, MAYMOC, PTVTTD, TBDCQL, TSCD (all tangible assets)
            var v08 = Note(rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.08"), "V.08");
            Assert.Equal(new[] { 1000d, 600d, 0d, 0d, 1600d }, v08["01"]);
            Assert.Equal(new[] { 0d, 0d, 400d, 0d, 450d }, v08["02"]);
            Assert.Equal(new[] { 0d, 200d, 0d, 0d, 200d }, v08["03"]);
            Assert.Equal(new[] { 1000d, 400d, 400d, 0d, 1850d }, v08["04"]);
            // In the total column, accumulated depreciation runs opening 100, plus 120, less 100,
            // closing 120.
            Assert.Equal(new[] { 100d, 120d, 100d, 120d }, new[] { "05", "06", "07", "08" }.Select(m => v08[m][4]));
            // The net opening row takes depreciation off the total only, 1600 - 100 = 1500, while
            // the type columns stay at cost.
            Assert.Equal(new[] { 1000d, 600d, 0d, 0d, 1500d }, v08["09"]);
            // Net closing total: 1850 - 120 = 1730.
            Assert.Equal(1730d, v08["10"][4]);

            var v09 = Note(rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.09"), "V.09");
            // The finance-leased asset on 212 has 300 cost and 30 depreciation on 2142, so its net
            // closing is 300 - 30 = 270.
            Assert.Equal(new[] { 0d, 300d, 0d, 300d, 0d, 30d, 0d, 30d, 0d, 270d },
                         new[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10" }.Select(m => v09[m][4]));
        }

        [Fact]
        public void ChiTietThuyetMinhV1012_IntangibleAssetsAndInvestmentProperty()
        {
            Post(new DateTime(2032, 6, 1), "2131", "331", 2000m);
            Post(new DateTime(2032, 6, 1), "217", "331", 5000m);
            Post(new DateTime(2032, 12, 31), "6424", "2147", 500m);
            Post(new DateTime(2033, 2, 1), "2133", "331", 300m);
            // 2135 fills only the total column, which makes the increase 300 + 80 = 380.
            Post(new DateTime(2033, 2, 2), "2135", "331", 80m);
            Post(new DateTime(2033, 12, 31), "6424", "2143", 40m);
            Post(new DateTime(2033, 4, 1), "217", "331", 1000m);
            Post(new DateTime(2033, 9, 1), "1388", "217", 700m);
            // This depreciation on 2147 goes to V.12, and V.10 shows none of it.
            Post(new DateTime(2033, 12, 31), "632", "2147", 200m);
            DateTime from = new DateTime(2033, 1, 1), to = new DateTime(2033, 12, 31);

            // QSDD, QPH, BQSC, TSCD (all intangibles)
            var v10 = Note(rf.ChiTiet_ThuyetMinh_V1012(from, to, "V.10"), "V.10");
            Assert.Equal(new[] { 2000d, 0d, 0d, 2000d }, v10["01"]);
            Assert.Equal(new[] { 0d, 0d, 300d, 380d }, v10["02"]);
            Assert.Equal(new[] { 2000d, 0d, 300d, 2380d }, v10["04"]);
            Assert.Equal(new[] { 0d, 0d, 0d, 40d }, v10["08"]);
            // 2380 - 40 = 2340.
            Assert.Equal(new[] { 2000d, 0d, 300d, 2340d }, v10["10"]);

            // opening, increase, decrease, closing
            var v12 = Note(rf.ChiTiet_ThuyetMinh_V1012(from, to, "V.12"), "V.12");
            // Columns run opening, increase, decrease, closing, so 5000 + 1000 - 700 = 5300.
            Assert.Equal(new[] { 5000d, 1000d, 700d, 5300d }, v12["01"]);
            Assert.Equal(new[] { 500d, 200d, 0d, 700d }, v12["02"]);
            // Net is cost less depreciation in each column: 5300 - 700 = 4600.
            Assert.Equal(new[] { 4500d, 800d, 700d, 4600d }, v12["03"]);
        }

        [Fact]
        public void ChiTietThuyetMinhV22a_EquityReconciliationAndFinanceLeaseLiabilities()
        {
            Post(new DateTime(2033, 6, 1), "1121", "4111", 10000m);
            Post(new DateTime(2033, 6, 1), "1121", "4112", 500m);
            // Treasury shares debited to 419 show as -300 in the CP column.
            Post(new DateTime(2033, 6, 2), "419", "1121", 300m);
            Post(new DateTime(2033, 6, 3), "242", "342", 1200m);
            Post(new DateTime(2034, 3, 1), "1121", "4111", 2000m);
            Post(new DateTime(2034, 3, 2), "4111", "1121", 1000m);
            // A credit to 419 counts as an increase of 100 in CP, taking it from -300 to -200.
            Post(new DateTime(2034, 3, 3), "1121", "419", 100m);
            Post(new DateTime(2034, 3, 4), "1121", "413", 50m);
            Post(new DateTime(2034, 3, 5), "413", "1121", 80m);
            // Moving 400 from 342 to 315 counts as an increase on code 01 and as principal repaid
            // on code 02.
            Post(new DateTime(2034, 6, 1), "342", "315", 400m);
            Post(new DateTime(2034, 7, 1), "315", "1121", 250m);
            DateTime from = new DateTime(2034, 1, 1), to = new DateTime(2034, 12, 31);

            // VDTCSH, TDVCP, VKCSH, CP, CLDGLSP, CLTGHD, NVDTXDCB
            var v22a = Note(rf.ChiTiet_ThuyetMinh_V22a(from, to, "V.22a"), "V.22a");
            Assert.Equal(new[] { 10000d, 500d, 0d, -300d, 0d, 0d, 0d }, v22a["01"]);
            Assert.Equal(new[] { 2000d, 0d, 0d, 100d, 0d, 50d, 0d }, v22a["02"]);
            Assert.Equal(new[] { 1000d, 0d, 0d, 0d, 0d, 80d, 0d }, v22a["03"]);
            // Closing is opening + increase - decrease in each column, for example 0 + 50 - 80 =
            // -30 for CLTGHD.
            Assert.Equal(new[] { 11000d, 500d, 0d, -200d, 0d, -30d, 0d }, v22a["04"]);

            // opening, increase, principal repaid, closing
            var v20c = Note(rf.ChiTiet_ThuyetMinh_V22a(from, to, "V.20c"), "V.20c");
            Assert.Equal(new[] { 0d, 400d, 250d, 150d }, v20c["01"]);
            Assert.Equal(new[] { 1200d, 0d, 400d, 800d }, v20c["02"]);
            // The totals add codes 01 and 02 column by column: 250 + 400 = 650 repaid.
            Assert.Equal(new[] { 1200d, 400d, 650d, 950d }, v20c["10"]);
        }

        [Fact]
        public void ThuyetMinhTaiChinh_WritesTheCompanyTextAndEveryNote()
        {
            // Fills the company text fields that the workbook copies from TB_TMBCTC.
            db.Execute("UPDATE TB_TMBCTC SET HTSHV = @p0, LVKD = @p1, NNKD = @p2, DDHDCDNTNTC = @p3",
                       "Công ty TNHH", "Thương mại", "Bán buôn", "Hoạt động bình thường");
            Post(new DateTime(2034, 12, 31), "1121", "311", 700m);
            // Revenue dated 2034 lands in the prior-year column of V.25.
            Post(new DateTime(2034, 5, 1), "131", "5111", 400m);
            Post(new DateTime(2035, 2, 1), "1121", "311", 300m);
            Post(new DateTime(2035, 5, 1), "131", "5111", 900m);
            Post(new DateTime(2035, 5, 2), "131", "5113", 100m);
            Post(new DateTime(2035, 5, 3), "632", "1561", 600m);
            Post(new DateTime(2035, 6, 1), "2113", "331", 250m);
            Post(new DateTime(2035, 6, 2), "2132", "331", 40m);
            Post(new DateTime(2035, 6, 3), "1121", "4118", 60m);

            string file = rf.ThuyetMinhTaiChinh(new DateTime(2035, 1, 1), new DateTime(2035, 12, 31), "");

            var rows = TestDatabase.ReadSheet(file);
            // Finds the single row whose column A holds the label and returns the text in column
            // B; Single fails if the label is missing or repeated.
            Func<string, string> text = label => rows.Single(r => r.Count > 1 && r[0] != null && r[0].ToString() == label)[1].StringCellValue;
            Assert.Equal("Công ty TNHH", text("Hình thức sở hữu vốn"));
            Assert.Equal("Thương mại", text("Lĩnh vực kinh doanh"));
            Assert.Equal("Bán buôn", text("Ngành nghề kinh doanh"));
            Assert.Equal("Hoạt động bình thường", text("Đặc điểm hoạt động trong năm tài chính"));
            // Columns are closing then opening: 700 + 300 = 1000 at the end of 2035.
            Assert.Equal(new[] { 1000d, 700d }, Note(file, "V.15")["01"]);
            var v25 = Note(file, "V.25");
            Assert.Equal(new[] { 900d, 400d }, v25["01"]);
            Assert.Equal(new[] { 100d, 0d }, v25["02"]);
            Assert.Equal(new[] { 1000d, 400d }, v25["10"]);
            Assert.Equal(new[] { 600d, 0d }, Note(file, "V.28")["01"]);
            Assert.Equal(new[] { 0d, 0d, 250d, 0d, 250d }, Note(file, "V.08")["02"]);
            // 2132 lands in the QPH column.
            Assert.Equal(new[] { 0d, 40d, 0d, 40d }, Note(file, "V.10")["02"]);
            // Index 2 is the VKCSH column, where 4118 is recorded.
            Assert.Equal(60d, Note(file, "V.22a")["02"][2]);
            // a note without postings still lists its lines, at 0
            Assert.Equal(new[] { 0d, 0d }, Note(file, "V.24")["10"]);
            string[] ids =
            {
                "V.01", "V.02", "V.03", "V.04", "V.05", "V.06", "V.07", "V.08", "V.09", "V.10", "V.11", "V.12", "V.13",
                "V.14", "V.15", "V.16", "V.17", "V.18", "V.19", "V.20(a,b)", "V.20c", "V.21a", "V.21b", "V.22a", "V.22b",
                "V.22c", "V.22d", "V.23", "V.24", "V.25", "V.26", "V.27", "V.28", "V.29", "V.30", "V.31", "V.32", "V.33", "V.34"
            };
            // Every note id must have a title row and at least one line in the whole workbook.
            Assert.All(ids, id => Assert.NotEmpty(Note(file, id)));
        }

        [Fact]
        public void NoteJobs_OnAnUnknownNoteGiveEmpty_AndEveryNoteReachesItsTemplate()
        {
            DateTime from = new DateTime(2019, 1, 1), to = new DateTime(2019, 12, 31);
            // Each job returns an empty string for a note id it does not handle.
            Assert.Equal("", rf.ChiTiet_ThuyetMinh(from, to, "V.99"));
            Assert.Equal("", rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.99"));
            Assert.Equal("", rf.ChiTiet_ThuyetMinh_V1012(from, to, "V.99"));
            Assert.Equal("", rf.ChiTiet_ThuyetMinh_V22a(from, to, "V.99"));
            // These are the notes served by ChiTiet_ThuyetMinh. Every posting in this class is
            // dated 2030 or later, so 2019 has neither opening nor closing balances.
            string[] ids =
            {
                "V.01", "V.02", "V.03", "V.04", "V.05", "V.06", "V.07", "V.11", "V.13", "V.14", "V.15", "V.16", "V.17",
                "V.18", "V.19", "V.20(a,b)", "V.21a", "V.21b", "V.22b", "V.22c", "V.22d", "V.23", "V.24", "V.25", "V.26",
                "V.27", "V.28", "V.29", "V.30", "V.31", "V.32", "V.33", "V.34"
            };
            // with no postings in the period a note still lists its lines, at 0
            Assert.All(ids, id => Assert.All(Note(rf.ChiTiet_ThuyetMinh(from, to, id), id).Values, v => Assert.Equal(new[] { 0d, 0d }, v)));
        }

        [Fact]
        public void NoteTotals_WaitForEveryCodeTheyList_WhenAnotherCodeIsOnTwoLines()
        {
            // Each posting feeds code 02 of one of the four notes, so that line is not all zero.
            Post(new DateTime(2038, 3, 1), "1121", "4118", 600m);
            Post(new DateTime(2038, 3, 2), "2113", "1121", 250m);
            Post(new DateTime(2038, 3, 3), "2132", "1121", 40m);
            string[] ids = { "V.01", "V.08", "V.10", "V.22a" };
            // Line 91 twice (no terms, so 0) and the total 92 = 91 - 02.
            foreach (string id in ids)
            {
                // Two lines with code 91 and no formula, then a total 92 that adds 91 and
                // subtracts 02.
                db.Execute("INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES (@p0, 91, '91', 'A', NULL)", id);
                db.Execute("INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES (@p0, 92, '91', 'B', NULL)", id);
                db.Execute("INSERT INTO DMS_CHITIEUBAOCAO (IDREPORT, STT, MASO, CHITIEU, CONGMASO) VALUES (@p0, 93, '92', 'C', '91,-02')", id);
            }
            try
            {
                DateTime from = new DateTime(2038, 1, 1), to = new DateTime(2038, 12, 31);
                // The totals are checked both in the whole-notes workbook and in each note's own
                // file.
                string all = rf.ThuyetMinhTaiChinh(from, to, "");
                string[] own =
                {
                    rf.ChiTiet_ThuyetMinh(from, to, "V.01"), rf.ChiTiet_ThuyetMinh_V0809(from, to, "V.08"),
                    rf.ChiTiet_ThuyetMinh_V1012(from, to, "V.10"), rf.ChiTiet_ThuyetMinh_V22a(from, to, "V.22a")
                };
                for (int i = 0; i < ids.Length; i++)
                {
                    foreach (var note in new[] { Note(all, ids[i]), Note(own[i], ids[i]) })
                    {
                        // This guards the next check: with code 02 at zero, 92 = -02 would also
                        // hold if the total were computed before 02 was filled.
                        Assert.NotEqual(0d, note["02"].Sum(Math.Abs));
                        // Code 91 is 0, so 92 must equal minus code 02 in every column; for V.08,
                        // a 02 total of 250 gives a 92 total of -250.
                        Assert.Equal(note["02"].Select(v => -v), note["92"]);
                    }
                }
            }
            finally
            {
                // This runs whatever the outcome, so later tests sharing the database read the
                // templates without the added lines.
                db.Execute("DELETE FROM DMS_CHITIEUBAOCAO WHERE STT BETWEEN 91 AND 93 AND MASO IN ('91', '92')");
            }
        }

        private void Post(DateTime ngay, string tkNo, string tkCo, decimal soTien)
        {
            // Adds a voucher with one line numbered 1; the asserted balances show that the first
            // account is debited and the second credited.
            db.AddLine(db.AddVoucher("TM", ngay, "", ""), 1, tkNo, tkCo, soTien);
        }

        /// <summary>The band under the note's title "id - ...": MASO to the amount cells after it.</summary>
        internal static Dictionary<string, double[]> Note(string file, string id)
        {
            var rows = TestDatabase.ReadSheet(file);
            // Adding 2 skips the title row and the row after it; when no title matches, FindIndex
            // gives -1 and i becomes 1.
            int i = rows.FindIndex(r => r.Count > 0 && r[0] != null && r[0].ToString().StartsWith(id + " - ")) + 2;
            // Fails, naming the note id, when the title is missing.
            Assert.True(i > 1, id);
            var note = new Dictionary<string, double[]>();
            // The band ends at the first row whose column A is empty or not numeric, or that has
            // fewer than four cells.
            for (; i < rows.Count && rows[i].Count > 3 && rows[i][0] != null && rows[i][0].CellType == CellType.Numeric; i++)
            {
                // Column C holds the line code and the amounts start at column D; when a code is
                // on two lines, the later row wins.
                note[rows[i][2].StringCellValue] = rows[i].Skip(3).Select(c => c.NumericCellValue).ToArray();
            }
            return note;
        }
    }
}
