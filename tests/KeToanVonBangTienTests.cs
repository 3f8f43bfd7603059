/*
 * Checks the cash book, the cash ledger, the bank book and the receipt and payment journals
 * produced by ReportFunction against a shared database. Each test inserts accounts and vouchers
 * through Account and Post and calls one report method for a period. It then reads the written
 * sheet back with TestDatabase.ReadSheet and picks rows out with Band and Labelled. Balances are
 * checked as running sums that start from an opening balance built from postings made before the
 * period. Each test uses its own account codes and years, so one test's postings fall outside the
 * accounts or periods of the others.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using NPOI.SS.UserModel;
    using Xunit;

    public class KeToanVonBangTienTests : IClassFixture<TestDatabase>
    {
        /// <summary>
        /// xUnit creates one TestDatabase for the class and hands it to every test instance, so
        /// rows written by one test stay visible to the later ones.
        /// </summary>
        private readonly TestDatabase db;

        public KeToanVonBangTienTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void SoQuy_WritesTheCashLinesWithARunningBalanceFromTheOpeningBalance()
        {
            // A sub-account of 1111. The two postings before the period give the opening balance:
            // 5,000,000 received minus 1,000,000 paid is 4,000,000.
            Account("1111A", "Quỹ A", "111^1111");
            Post("PT90", new DateTime(2029, 12, 10), "1111A", "4111", 5000000m);
            Post("PC90", new DateTime(2029, 12, 20), "6422", "1111A", 1000000m);
            Post("PT01", new DateTime(2030, 1, 5), "1111A", "5111", 2000000m);
            Post("PC01", new DateTime(2030, 1, 20), "331", "1111A", 1500000m);
            // Dated on the last day of the period, so it must appear in the band.
            Post("PT02", new DateTime(2030, 1, 31), "1111A", "131", 300000m);
            // Dated the day after the period ends, so it must appear neither in the band nor in
            // any balance.
            Post("PC02", new DateTime(2030, 2, 1), "6422", "1111A", 999000m);

            string file = new ReportFunction().SoQuy(new DateTime(2030, 1, 1), new DateTime(2030, 1, 31), "1111A");

            var rows = TestDatabase.ReadSheet(file);
            // In this layout column 8 holds the balance, on the label row as on the band rows.
            Assert.Equal(4000000d, Labelled(rows, "Số tồn đầu kỳ").Single()[8].NumericCellValue);
            var band = Band(rows);
            // Receipt numbers go in column 2 and payment numbers in column 3, with an empty cell
            // in the other column. Amounts follow the same split in columns 6 and 7, with 0 in the
            // unused one.
            Assert.Equal(new[] { "PT01", "", "PT02" }, band.Select(r => r[2].ToString()));
            Assert.Equal(new[] { "", "PC01", "" }, band.Select(r => r[3].ToString()));
            Assert.Equal(new[] { "5111", "331", "131" }, band.Select(r => r[5].ToString()));
            Assert.Equal(new[] { 2000000d, 0, 300000d }, band.Select(r => r[6].NumericCellValue));
            Assert.Equal(new[] { 0, 1500000d, 0 }, band.Select(r => r[7].NumericCellValue));
            // The running balance is 4,000,000 + 2,000,000 = 6,000,000, then minus 1,500,000 =
            // 4,500,000, then plus 300,000 = 4,800,000.
            Assert.Equal(new[] { 6000000d, 4500000d, 4800000d }, band.Select(r => r[8].NumericCellValue));
            // The account header joins the code and the name with " - ".
            Assert.Contains(rows, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Tài khoản: 1111A - Quỹ A");
        }

        [Fact]
        public void SoKeToanChiTiet_QuyTienMat_WritesOpeningLinesAndAClosingBalanceThatTakesTheLastDay()
        {
            Account("1111B", "Quỹ B", "111^1111");
            // The only posting before the period, so the opening balance is 8,000,000.
            Post("PT90", new DateTime(2030, 11, 3), "1111B", "4111", 8000000m);
            Post("PT01", new DateTime(2031, 3, 2), "1111B", "5111", 1200000m);
            Post("PC01", new DateTime(2031, 3, 15), "6422", "1111B", 700000m);
            Post("PC02", new DateTime(2031, 3, 31), "331", "1111B", 2500000m);
            // Falls the day after the period, so it is left out of the band and of the closing
            // balance.
            Post("PT02", new DateTime(2031, 4, 1), "1111B", "131", 999000m);

            string file = new ReportFunction().SoKeToanChiTiet_QuyTienMat(new DateTime(2031, 3, 1), new DateTime(2031, 3, 31), "1111B");

            var rows = TestDatabase.ReadSheet(file);
            Assert.Equal(8000000d, Labelled(rows, "Số tồn đầu kỳ").Single()[8].NumericCellValue);
            var band = Band(rows);
            Assert.Equal(new[] { "5111", "6422", "331" }, band.Select(r => r[5].ToString()));
            Assert.Equal(new[] { 1200000d, 0, 0 }, band.Select(r => r[6].NumericCellValue));
            Assert.Equal(new[] { 0, 700000d, 2500000d }, band.Select(r => r[7].NumericCellValue));
            // 8,000,000 + 1,200,000 = 9,200,000, then − 700,000 = 8,500,000, then − 2,500,000 =
            // 6,000,000.
            Assert.Equal(new[] { 9200000d, 8500000d, 6000000d }, band.Select(r => r[8].NumericCellValue));
            // The closing line must count PC02, posted on the period's last day. Without that day
            // it would read 8,500,000 instead of 6,000,000.
            Assert.Equal(8000000d + 1200000d - 700000d - 2500000d, Labelled(rows, "Số tồn cuối kỳ").Single()[8].NumericCellValue);
            Assert.Contains(rows, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Tài khoản: 1111B - Quỹ B");
        }

        [Fact]
        public void So_TienGui_WritesTheBankLinesWithARunningBalanceFromTheOpeningBalance()
        {
            Account("1121A", "Tiền gửi A", "112^1121");
            Post("BC90", new DateTime(2031, 12, 5), "1121A", "4111", 10000000m);
            Post("BC01", new DateTime(2032, 5, 6), "1121A", "131", 3000000m);
            Post("UNC01", new DateTime(2032, 5, 31), "331", "1121A", 4000000m);
            Post("UNC02", new DateTime(2032, 6, 1), "331", "1121A", 999000m);

            string file = new ReportFunction().So_TienGui(new DateTime(2032, 5, 1), new DateTime(2032, 5, 31), "1121A");

            var rows = TestDatabase.ReadSheet(file);
            // The bank book keeps its balance one column further left than the cash books, in
            // column 7.
            Assert.Equal(10000000d, Labelled(rows, "Số dư đầu kỳ").Single()[7].NumericCellValue);
            var band = Band(rows);
            // Receipts and payments share column 1 for the voucher number.
            Assert.Equal(new[] { "BC01", "UNC01" }, band.Select(r => r[1].ToString()));
            Assert.Equal(new[] { 3000000d, 0 }, band.Select(r => r[5].NumericCellValue));
            Assert.Equal(new[] { 0, 4000000d }, band.Select(r => r[6].NumericCellValue));
            // 10,000,000 + 3,000,000 = 13,000,000, then − 4,000,000 = 9,000,000. UNC02 falls after
            // the period.
            Assert.Equal(new[] { 13000000d, 9000000d }, band.Select(r => r[7].NumericCellValue));
            // Here the code and the name are joined by "-" with no spaces, unlike the cash books.
            Assert.Contains(rows, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Tài khoản: 1121A-Tiền gửi A");
        }

        [Fact]
        public void SoNhatKy_ThuTien_ListsTheReceiptsAgainstTheContraAccountsInBothModes()
        {
            Account("1111C", "Quỹ C", "111^1111");
            Account("1121C", "Tiền gửi C", "112^1121");
            Post("PT01", new DateTime(2033, 1, 3), "1111C", "5111", 1000000m);
            // PT02 gets a second line identical to its first, so it carries two 400,000 lines
            // against 131.
            db.AddLine(Post("PT02", new DateTime(2033, 1, 4), "1111C", "131", 400000m), 2, "1111C", "131", 400000m);
            Post("BC01", new DateTime(2033, 1, 5), "1121C", "5111", 700000m);
            // Cash is on the credit side, so this is a payment and no receipt journal row comes
            // from it.
            Post("PC01", new DateTime(2033, 1, 6), "6422", "1111C", 50000m);
            Post("PT03", new DateTime(2033, 2, 1), "1111C", "5111", 9000m);
            ReportFunction rf = new ReportFunction();
            DateTime start = new DateTime(2033, 1, 1), end = new DateTime(2033, 1, 31);

            // Mode 1 returns a DataTable and mode 0 a file path. The contra filter "511" also
            // selects the sub-account 5111, so PT02's lines against 131 drop out.
            DataTable filtered = (DataTable)rf.SoNhatKy_ThuTien(start, end, "1111C, 1121C", "511", 1);
            Assert.Equal(new[] { 1000000m, 700000m }, filtered.AsEnumerable().Select(r => r.Field<decimal>("_Số tiền")));
            Assert.Equal(new[] { "1111C", "1121C" }, filtered.AsEnumerable().Select(r => r.Field<string>("Mã tài khoản")));
            Assert.Equal(new[] { "5111", "5111" }, filtered.AsEnumerable().Select(r => r.Field<string>("Tài khoản đối ứng")));
            Assert.Equal(new[] { "PT01", "BC01" }, filtered.AsEnumerable().Select(r => r.Field<string>("Số chứng từ")));
            DataTable all = (DataTable)rf.SoNhatKy_ThuTien(start, end, "1111C, 1121C", "", 1);
            // An empty contra list keeps every receipt line, including both PT02 lines: 1,000,000
            // + 400,000 + 400,000 + 700,000 = 2,500,000.
            Assert.Equal(1000000m + 400000m + 400000m + 700000m, all.AsEnumerable().Sum(r => r.Field<decimal>("_Số tiền")));

            var rows = TestDatabase.ReadSheet((string)rf.SoNhatKy_ThuTien(start, end, "1111C, 1121C", "511", 0));
            var band = Band(rows);
            Assert.Equal(new[] { 1000000d, 700000d }, band.Select(r => r[7].NumericCellValue));
            Assert.Equal(new[] { "1111C", "1121C" }, band.Select(r => r[5].ToString()));
            // The sheet has one "Tài khoản:" label row for each listed account, with the code and
            // name in column 1.
            Assert.Equal(new[] { "1111C - Quỹ C", "1121C - Tiền gửi C" }, Labelled(rows, "Tài khoản:").Select(r => r[1].ToString()));
        }

        [Fact]
        public void SoNhatKy_ChiTien_ListsThePaymentsAgainstTheContraAccountsInBothModes()
        {
            Account("1111D", "Quỹ D", "111^1111");
            Account("1121D", "Tiền gửi D", "112^1121");
            // PC01 gets two identical 200,000 lines, and both must be listed.
            db.AddLine(Post("PC01", new DateTime(2034, 1, 3), "6422", "1111D", 200000m), 2, "6422", "1111D", 200000m);
            Post("PC02", new DateTime(2034, 1, 4), "331", "1111D", 800000m);
            Post("UNC01", new DateTime(2034, 1, 5), "331", "1121D", 1200000m);
            Post("PT01", new DateTime(2034, 1, 6), "1111D", "131", 50000m);
            ReportFunction rf = new ReportFunction();
            DateTime start = new DateTime(2034, 1, 1), end = new DateTime(2034, 1, 31);

            // Written without spaces after the comma, unlike the receipt journal test; the "331"
            // filter keeps PC02 and UNC01 only.
            DataTable filtered = (DataTable)rf.SoNhatKy_ChiTien(start, end, "1111D,1121D", "331", 1);
            Assert.Equal(new[] { 800000m, 1200000m }, filtered.AsEnumerable().Select(r => r.Field<decimal>("_Số tiền")));
            Assert.Equal(new[] { "1111D", "1121D" }, filtered.AsEnumerable().Select(r => r.Field<string>("Mã tài khoản")));
            DataTable all = (DataTable)rf.SoNhatKy_ChiTien(start, end, "1111D,1121D", "", 1);
            // With no filter, both PC01 lines are counted: 200,000 + 200,000 + 800,000 + 1,200,000
            // = 2,400,000.
            Assert.Equal(200000m + 200000m + 800000m + 1200000m, all.AsEnumerable().Sum(r => r.Field<decimal>("_Số tiền")));

            var rows = TestDatabase.ReadSheet((string)rf.SoNhatKy_ChiTien(start, end, "1111D,1121D", "", 0));
            var band = Band(rows);
            // Both equal PC01 lines stay as separate rows and are not merged.
            Assert.Equal(new[] { 200000d, 200000d, 800000d, 1200000d }, band.Select(r => r[7].NumericCellValue));
            Assert.Equal(new[] { "6422", "6422", "331", "331" }, band.Select(r => r[6].ToString()));
            Assert.Equal(new[] { "1111D - Quỹ D", "1121D - Tiền gửi D" }, Labelled(rows, "Tài khoản:").Select(r => r[1].ToString()));
        }

        [Fact]
        public void Reports_OfAnAccountWithoutHistoryOrWithOnlyAnOpeningBalance()
        {
            Account("1111Z", "Quỹ Z", "111^1111");
            Account("1121Z", "Tiền gửi Z", "112^1121");
            ReportFunction rf = new ReportFunction();
            DateTime start = new DateTime(2036, 1, 1), end = new DateTime(2036, 1, 31);
            // With no postings at all, each book method returns an empty string instead of a file
            // path.
            Assert.Equal("", rf.SoQuy(start, end, "1111Z"));
            Assert.Equal("", rf.SoKeToanChiTiet_QuyTienMat(start, end, "1111Z"));
            Assert.Equal("", rf.So_TienGui(start, end, "1121Z"));
            // The journals return null in file mode and an empty DataTable in table mode.
            Assert.Null(rf.SoNhatKy_ThuTien(start, end, "1111Z,1121Z", "", 0));
            Assert.Null(rf.SoNhatKy_ChiTien(start, end, "1111Z,1121Z", "", 0));
            Assert.Equal(0, ((DataTable)rf.SoNhatKy_ThuTien(start, end, "1111Z,1121Z", "", 1)).Rows.Count);
            Assert.Equal(0, ((DataTable)rf.SoNhatKy_ChiTien(start, end, "1111Z,1121Z", "", 1)).Rows.Count);

            // History before the period only: the books show the opening balance and no lines.
            Account("1111Y", "Quỹ Y", "111^1111");
            // Dated in the year before the period, so it only feeds the opening balance.
            Post("PT90", new DateTime(2035, 6, 1), "1111Y", "4111", 700000m);
            var rows = TestDatabase.ReadSheet(rf.SoQuy(start, end, "1111Y"));
            Assert.Equal(700000d, Labelled(rows, "Số tồn đầu kỳ").Single()[8].NumericCellValue);
            Assert.Empty(Band(rows));
            rows = TestDatabase.ReadSheet(rf.SoKeToanChiTiet_QuyTienMat(start, end, "1111Y"));
            Assert.Empty(Band(rows));
            // With no lines in the period, the closing balance equals the opening 700,000.
            Assert.Equal(700000d, Labelled(rows, "Số tồn cuối kỳ").Single()[8].NumericCellValue);

            // Lines in the period and no history before it: the opening balance shows 0.
            Account("1121Y", "Tiền gửi Y", "112^1121");
            Post("BC01", new DateTime(2036, 1, 9), "1121Y", "131", 600000m);
            rows = TestDatabase.ReadSheet(rf.So_TienGui(start, end, "1121Y"));
            // With no earlier history, the label row is still written and holds 0.
            Assert.Equal(0d, Labelled(rows, "Số dư đầu kỳ").Single()[7].NumericCellValue);
            Assert.Equal(new[] { 600000d }, Band(rows).Select(r => r[7].NumericCellValue));
        }

        [Fact]
        public void JournalsAndLedger_WithAContraListPast1000Characters_ReturnTheMarkerInsteadOfAReport()
        {
            // Every account as contra account: with twelve more sub-accounts the list runs past 1000 characters.
            for (int i = 1; i <= 12; i++)
            {
                // Codes run from 5111X01 to 5111X12, all placed under 5111 by the path "511^5111".
                Account("5111X" + i.ToString("00"), "Doanh thu X" + i, "511^5111");
            }
            // Gives the period one posting on account 1111, so the reports have a line to work
            // from.
            Post("PT01", new DateTime(2037, 1, 3), "1111", "5111X01", 1000000m);
            ReportFunction rf = new ReportFunction();
            DateTime start = new DateTime(2037, 1, 1), end = new DateTime(2037, 1, 31);
            // Each digit from 0 to 9 is given as a contra prefix, so every account code is meant
            // to match.
            const string contra = "0,1,2,3,4,5,6,7,8,9";

            // In both modes the methods return the string "tk" in place of a table or a file path.
            Assert.Equal("tk", rf.SoNhatKy_ThuTien(start, end, "1111", contra, 1));
            Assert.Equal("tk", rf.SoNhatKy_ChiTien(start, end, "1111", contra, 0));
            // The account turnover method answers the same way, here with both of its flags set.
            Assert.Equal("tk", rf.SoPhatSinh_TaiKhoan(start, end, "1111", contra, true, true, 1));
        }

        /// <summary>
        /// Inserts a level-3 account. Its parent is the last segment of the given path, and its own
        /// path is that path plus its code. For "111^1111" and "1111A" this gives CHA = "1111" and
        /// MAAO = "111^1111^1111A".
        /// </summary>
        private void Account(string ma, string ten, string maaoCha)
        {
            db.Execute("INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO) VALUES (@p0, @p1, @p2, 3, @p3)",
                       ma, ten, maaoCha.Substring(maaoCha.LastIndexOf('^') + 1), maaoCha + "^" + ma);
        }

        /// <summary>
        /// Adds a voucher with a single line numbered 1, debiting tkNo and crediting tkCo. The id
        /// is returned so callers can add more lines through AddLine, starting at 2.
        /// </summary>
        private Guid Post(string so, DateTime ngay, string tkNo, string tkCo, decimal soTien)
        {
            Guid id = db.AddVoucher(so, ngay, "Người " + so, "Chứng từ " + so);
            db.AddLine(id, 1, tkNo, tkCo, soTien);
            return id;
        }

        /// <summary>The band rows: those that start with a date (a number).</summary>
        private static List<List<ICell>> Band(List<List<ICell>> rows)
        {
            // Label and header rows have text in their first cell, so the numeric test keeps only
            // the dated lines.
            return rows.Where(r => r.Count > 0 && r[0] != null && r[0].CellType == CellType.Numeric).ToList();
        }

        /// <summary>The rows whose first cell reads label.</summary>
        private static IEnumerable<List<ICell>> Labelled(List<List<ICell>> rows, string label)
        {
            // Compares the whole cell text, so the label must match exactly, including its
            // trailing colon.
            return rows.Where(r => r.Count > 0 && r[0] != null && r[0].ToString() == label);
        }
    }
}
