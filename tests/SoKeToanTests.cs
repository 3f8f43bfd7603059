/*
 * Exercises the ledger and detail-ledger reports of ReportFunction against a shared Firebird test
 * database. Each test seeds vouchers and lines through TestDatabase or the Post helper, calls one
 * report over a period, then either reads the written workbook with ReadSheet or walks the
 * returned DataTable. Workbook rows are found by text in one column, such as a voucher-number
 * prefix or a label in column 0, and compared by their numeric cells; Text and Amounts turn
 * missing or non-numeric cells into "" and 0. Postings are dated before, inside and after each
 * period to show what the report takes in. Items reach their postings through the ids map that
 * AddItem fills.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using Daldadex.Common.Entity;
    using NPOI.SS.UserModel;
    using Xunit;

    /// <summary>
    /// The ledger reports (BC_SoKeToan). Each test keeps to its own accounts or detail group and year.
    /// </summary>
    public class SoKeToanTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;
        /// <summary>
        /// Maps each item's Ma to the ID that AddItem stored for it. The DM_ChiTiet objects that
        /// AddItem returns carry no ID, so Post and child items can find database IDs only through
        /// this map.
        /// </summary>
        private readonly Dictionary<string, Guid> ids = new Dictionary<string, Guid>();

        /// <summary>
        /// xUnit passes the class's one TestDatabase to every instance and builds a new instance
        /// for each test. So ids starts empty in each test, while the database keeps the rows
        /// written by the other tests.
        /// </summary>
        public SoKeToanTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void SoCai_TaiKhoan_WritesOpeningBalanceLinesAndClosingBalance()
        {
            // Dated before 1 March, so its 5,000,000 debit on 1121 appears only in the opening
            // balance, not as a line.
            Guid truoc = db.AddVoucher("SC-01", new DateTime(2021, 2, 10), "", "Góp vốn");
            db.AddLine(truoc, 1, "1121", "4111", 5000000m);
            Guid thu = db.AddVoucher("SC-02", new DateTime(2021, 3, 5), "", "Góp vốn ngoại tệ");
            db.AddLine(thu, 1, "1122", "4111", 2000000m);
            Guid chi = db.AddVoucher("SC-03", new DateTime(2021, 3, 20), "", "Trả phí");
            db.AddLine(chi, 1, "6422", "1121", 700000m);
            // Dated after 31 March, so its 999 must show nowhere; the closing balance below would
            // be off by 999 if it were counted.
            Guid sau = db.AddVoucher("SC-04", new DateTime(2021, 4, 2), "", "Ngoài kỳ");
            db.AddLine(sau, 1, "1121", "4111", 999m);

            // Account "112" takes in both 1121 and 1122, as the lines from SC-02 (1122) and SC-03
            // (1121) show. The contra account is in column 4, the debit in column 5 and the credit
            // in column 6.
            var rows = TestDatabase.ReadSheet(new ReportFunction().SoCai_TaiKhoan(new DateTime(2021, 3, 1), new DateTime(2021, 3, 31), "112"));

            Assert.Equal(new[] { 5000000d, 0d }, Amounts(Row(rows, "Số dư đầu kỳ"), 5, 6));
            var lines = rows.Where(r => Text(r, 1).StartsWith("SC-")).ToList();
            Assert.Equal(new[] { "SC-02", "SC-03" }, lines.Select(r => Text(r, 1)));
            Assert.Equal(new[] { "4111", "6422" }, lines.Select(r => Text(r, 4)));
            Assert.Equal(new[] { 2000000d, 0d, 0d, 700000d }, lines.SelectMany(r => Amounts(r, 5, 6)));
            // Closing debit = 5,000,000 opening + 2,000,000 debit (SC-02) − 700,000 credit (SC-03)
            // = 6,300,000.
            Assert.Equal(new[] { 6300000d, 0d }, Amounts(Row(rows, "Số dư cuối kỳ"), 5, 6));

            // An account with no postings at all has nothing to report.
            Assert.Equal("", new ReportFunction().SoCai_TaiKhoan(new DateTime(2021, 3, 1), new DateTime(2021, 3, 31), "1123"));
        }

        [Fact]
        public void SoTongHopTaiKhoan_SumsThePeriodPerContraAccount()
        {
            // 1381 falls under 138, and April is before the May period, so this line becomes the
            // 3,000,000 opening debit.
            Guid truoc = db.AddVoucher("TH-01", new DateTime(2021, 4, 10), "", "Thu khác");
            db.AddLine(truoc, 1, "1381", "711", 3000000m);
            Guid a = db.AddVoucher("TH-02", new DateTime(2021, 5, 3), "", "Thu khác");
            // Two lines of one voucher against the same contra account 711 are summed into a
            // single row: 1,000,000 + 500,000 = 1,500,000.
            db.AddLine(a, 1, "1388", "711", 1000000m);
            db.AddLine(a, 2, "1388", "711", 500000m);
            Guid b = db.AddVoucher("TH-03", new DateTime(2021, 5, 31), "", "Xử lý thiếu");
            db.AddLine(b, 1, "811", "1381", 400000m);

            // Each period row is labelled in column 0 by its contra account, with the debit in
            // column 2 and the credit in column 3. A debit on a 138x account lands in column 2
            // (row 711); a credit lands in column 3 (row 811).
            var rows = TestDatabase.ReadSheet(new ReportFunction().SoTongHopTaiKhoan(new DateTime(2021, 5, 1), new DateTime(2021, 5, 31), "138"));

            Assert.Equal(new[] { 3000000d, 0d }, Amounts(Row(rows, "Số dư đầu kỳ"), 2, 3));
            Assert.Equal(new[] { 1500000d, 0d }, Amounts(Row(rows, "711"), 2, 3));
            Assert.Equal(new[] { 0d, 400000d }, Amounts(Row(rows, "811"), 2, 3));
            // Substring(11) drops the 11 characters of "Tài khoản: ", so only the account code and
            // its name are compared.
            Assert.Equal("138 - Phải thu khác", rows.Select(r => Text(r, 0)).Single(t => t.StartsWith("Tài khoản:")).Substring(11));

            // A code under 138 that has no postings yields "" rather than a file path.
            Assert.Equal("", new ReportFunction().SoTongHopTaiKhoan(new DateTime(2021, 5, 1), new DateTime(2021, 5, 31), "1385"));
        }

        [Fact]
        public void SoPhatSinh_TaiKhoan_ListsThePostingsAgainstTheContraAccountsInBothModes()
        {
            // Dated 30 May, one day before the period, so its 9,999 must not appear as a line.
            Guid truoc = db.AddVoucher("PS-00", new DateTime(2022, 5, 30), "", "Trước kỳ");
            db.AddLine(truoc, 1, "141", "1111", 9999m);
            Guid a = db.AddVoucher("PS-01", new DateTime(2022, 6, 3), "Ngô An", "Tạm ứng");
            db.AddLine(a, 1, "141", "1111", 2000000m);
            Guid b = db.AddVoucher("PS-02", new DateTime(2022, 6, 10), "Ngô An", "Thanh toán tạm ứng");
            db.AddLine(b, 1, "6421", "141", 1500000m);
            Guid c = db.AddVoucher("PS-03", new DateTime(2022, 6, 20), "Ngô An", "Hoàn ứng");
            db.AddLine(c, 1, "1112", "141", 300000m);
            DateTime from = new DateTime(2022, 6, 1), to = new DateTime(2022, 6, 30);
            ReportFunction rf = new ReportFunction();

            // The workbook: only the postings against 111 (1111, 1112), under the account's heading.
            var rows = TestDatabase.ReadSheet((string)rf.SoPhatSinh_TaiKhoan(from, to, "141", "111", true, true, 2));
            var lines = rows.Where(r => Text(r, 1).StartsWith("PS-")).ToList();
            Assert.Equal(new[] { "PS-01", "PS-03" }, lines.Select(r => Text(r, 1)));
            // PS-01 debits 141, so its 2,000,000 sits in column 7; PS-03 credits 141, so its
            // 300,000 sits in column 8.
            Assert.Equal(new[] { 2000000d, 0d, 0d, 300000d }, lines.SelectMany(r => Amounts(r, 7, 8)));
            Assert.Contains(rows, r => Text(r, 0) == "141 - Tạm ứng");

            // On screen, without a contra filter: both sides, the credits only, the debits only.
            Func<bool, bool, decimal[]> screen = (co, no) => ((System.Data.DataTable)rf.SoPhatSinh_TaiKhoan(from, to, "141", "", co, no, 1))
                .Rows.Cast<System.Data.DataRow>().Select(r => (decimal)r["_Số tiền nợ"] + (decimal)r["_Số tiền có"]).ToArray();
            Assert.Equal(new[] { 2000000m, 1500000m, 300000m }, screen(true, true));
            // The first flag alone keeps the lines where 141 is credited (PS-02 and PS-03). The
            // second flag alone keeps the one line where 141 is debited (PS-01).
            Assert.Equal(new[] { 1500000m, 300000m }, screen(true, false));
            Assert.Equal(new[] { 2000000m }, screen(false, true));

            // An August period with no lines returns null from this method, whereas several other
            // reports in this class return "".
            Assert.Null(rf.SoPhatSinh_TaiKhoan(new DateTime(2022, 8, 1), new DateTime(2022, 8, 31), "141", "", true, true, 2));
        }

        [Fact]
        public void SoChiTiet_SoPhatSinh_ListsEachItemsPostingsByDateInBothModes()
        {
            // The group is given account 331, and the report is called with that same group ID and
            // account.
            Guid nhom = AddNhom("Nhà cung cấp 2023", "331");
            DM_ChiTiet a = AddItem(nhom, "NCC-A", "NCCA", "Công ty A");
            DM_ChiTiet b = AddItem(nhom, "NCC-B", "NCCB", "Công ty B");
            // CP-00 precedes the January–February period, so its 5,000,000 for A is left out of
            // every listing below.
            Post("CP-00", new DateTime(2022, 12, 20), "1111", null, "331", a, 5000000m);
            Post("CP-01", new DateTime(2023, 1, 5), "331", b, "1111", null, 700000m);
            Post("CP-02", new DateTime(2023, 1, 25), "1561", null, "331", b, 400000m);
            // CP-03 is inserted after CP-02 but dated earlier, so the expected orders below come
            // from dates, not from insertion order.
            Post("CP-03", new DateTime(2023, 1, 20), "1561", null, "331", a, 3000000m);
            Post("CP-04", new DateTime(2023, 2, 3), "331", a, "1111", null, 2000000m);
            DateTime from = new DateTime(2023, 1, 1), to = new DateTime(2023, 2, 28);
            ReportFunction rf = new ReportFunction();
            ArrayList items = new ArrayList { a, b };

            // The workbook: the items, then every line of both in date order.
            var rows = TestDatabase.ReadSheet((string)rf.SoChiTiet_SoPhatSinh(from, to, nhom, "331", "", true, true, items, 2));
            // Item rows carry the item code in column 0 and the item name in column 1.
            Assert.Equal(new[] { "Công ty A", "Công ty B" }, rows.Where(r => Text(r, 0).StartsWith("NCC-")).Select(r => Text(r, 1)));
            var lines = rows.Where(r => Text(r, 1).StartsWith("CP-")).ToList();
            // The dates 5 Jan, 20 Jan, 25 Jan and 3 Feb interleave A's and B's lines. The workbook
            // therefore sorts by date across items rather than grouping lines by item.
            Assert.Equal(new[] { "CP-01", "CP-03", "CP-02", "CP-04" }, lines.Select(r => Text(r, 1)));
            // Columns 7 and 8 hold the debit and the credit on 331: CP-01 and CP-04 debit it,
            // while CP-03 and CP-02 credit it.
            Assert.Equal(new[] { 700000d, 0d, 0d, 3000000d, 0d, 400000d, 2000000d, 0d }, lines.SelectMany(r => Amounts(r, 7, 8)));

            // One side only: the debit lines, then (checkno false) the credit lines.
            Assert.Equal(new[] { "CP-01", "CP-04" }, TestDatabase.ReadSheet((string)rf.SoChiTiet_SoPhatSinh(from, to, nhom, "331", "", true, false, items, 2))
                .Where(r => Text(r, 1).StartsWith("CP-")).Select(r => Text(r, 1)));
            // In the credit-only listing, CP-03 comes before CP-02 because of their dates, 20 and
            // 25 January.
            Assert.Equal(new[] { "CP-03", "CP-02" }, TestDatabase.ReadSheet((string)rf.SoChiTiet_SoPhatSinh(from, to, nhom, "331", "", false, true, items, 2))
                .Where(r => Text(r, 1).StartsWith("CP-")).Select(r => Text(r, 1)));

            // On screen (dates as text in the user's culture): per item its lines in date order
            // across the two months, then its totals.
            InCulture("vi-VN", () =>
            {
                // Dates and amounts are read back through ToString and decimal.Parse, which both
                // use the current culture. Building and reading the table inside InCulture keeps
                // the two in step.
                var table = (DataTable)rf.SoChiTiet_SoPhatSinh(from, to, nhom, "331", "", true, true, items, 1);
                var screen = table.Rows.Cast<DataRow>().ToList();
                // Rows with an empty "Số chứng từ" are headings and totals. The remaining rows are
                // grouped by item, A's CP-03 and CP-04 before B's CP-01 and CP-02, each group in
                // date order.
                Assert.Equal(new[] { "CP-03", "CP-04", "CP-01", "CP-02" }, screen.Where(r => r["Số chứng từ"].ToString() != "").Select(r => r["Số chứng từ"].ToString()));
                // Totals per item, debit then credit: A is 2,000,000 / 3,000,000 and B is 700,000
                // / 400,000.
                Assert.Equal(new[] { 2000000m, 3000000m, 700000m, 400000m }, screen.Where(r => r["Diễn giải"].ToString() == "Tổng cộng số phát sinh")
                    .SelectMany(r => new[] { decimal.Parse(r["_Số tiền nợ"].ToString()), decimal.Parse(r["_Số tiền có"].ToString()) }));
            });

            // March has no lines, so the workbook mode returns null.
            Assert.Null(rf.SoChiTiet_SoPhatSinh(new DateTime(2023, 3, 1), new DateTime(2023, 3, 31), nhom, "331", "", true, true, items, 2));

            // On screen, an item whose code ends another's ("1" beside "11") totals its own lines
            // alone, two equal lines of one voucher among them.
            Guid nhom2 = AddNhom("Nhà cung cấp 2023 (2)", "331");
            // MaAo "1" is the last character of "11"; the total below must keep these two items
            // apart.
            DM_ChiTiet one = AddItem(nhom2, "NCC-1", "1", "Công ty 1");
            DM_ChiTiet eleven = AddItem(nhom2, "NCC-11", "11", "Công ty 11");
            // The final argument 2 posts two equal 100,000 lines in one voucher.
            Post("CP-11", new DateTime(2023, 1, 10), "1561", null, "331", one, 100000m, 2);
            Post("CP-12", new DateTime(2023, 1, 11), "1561", null, "331", eleven, 50000m);
            var screenTotals = ((DataTable)rf.SoChiTiet_SoPhatSinh(from, to, nhom2, "331", "", true, true, new ArrayList { one, eleven }, 1)).Rows.Cast<DataRow>()
                .Where(r => r["Diễn giải"].ToString() == "Tổng cộng số phát sinh").Select(r => decimal.Parse(r["_Số tiền có"].ToString()));
            // The expected 200,000 is 2 × 100,000. Counting CP-12 as well would give 250,000, and
            // merging the two equal lines would give 100,000.
            Assert.Equal(new[] { 200000m, 50000m }, screenTotals);
        }

        [Fact]
        public void SoChiTietTaiKhoan_Mau2_WritesOpeningBalancesPerItemLinesAndClosingBalance()
        {
            Guid nhom = AddNhom("Khách hàng 2024", "131");
            DM_ChiTiet c = AddItem(nhom, "KH-C", "KHC", "Khách C");
            DM_ChiTiet d = AddItem(nhom, "KH-D", "KHD", "Khách D");
            DM_ChiTiet e = AddItem(nhom, "KH-E", "KHE", "Khách E");
            // M2-01 (January, debit 6,000,000 for C) and M2-02 (February, credit 1,000,000 for D)
            // precede the March period and feed only the opening balances.
            Post("M2-01", new DateTime(2024, 1, 10), "131", c, "5111", null, 6000000m);
            Post("M2-02", new DateTime(2024, 2, 10), "1111", null, "131", d, 1000000m);
            Post("M2-03", new DateTime(2024, 3, 5), "1111", null, "131", c, 4000000m);
            Post("M2-04", new DateTime(2024, 3, 15), "131", d, "5111", null, 2500000m);
            Post("M2-05", new DateTime(2024, 3, 20), "131", c, "5111", null, 500000m);
            ReportFunction rf = new ReportFunction();

            // Mau2 takes no mode argument and returns a workbook path directly.
            var rows = TestDatabase.ReadSheet(rf.SoChiTietTaiKhoan_Mau2(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "131", nhom, new ArrayList { c, d, e }));

            // E has no line in the period, so it gets no opening-balance row.
            var items = rows.Where(r => Text(r, 0).StartsWith("KH-")).ToList();
            Assert.Equal(new[] { "KH-C", "KH-D" }, items.Select(r => Text(r, 0)));
            // Columns 2, 3 and 4 are the opening debit, the opening credit and their difference: C
            // is 6,000,000 − 0 = 6,000,000, and D is 0 − 1,000,000 = −1,000,000.
            Assert.Equal(new[] { 6000000d, 0d, 6000000d, 0d, 1000000d, -1000000d }, items.SelectMany(r => Amounts(r, 2, 3, 4)));
            var lines = rows.Where(r => Text(r, 1).StartsWith("M2-")).ToList();
            Assert.Equal(new[] { "M2-03", "M2-04", "M2-05" }, lines.Select(r => Text(r, 1)));
            // Columns 6 and 7 are the debit and credit on 131. M2-03 credits 4,000,000 to C; M2-04
            // and M2-05 debit 2,500,000 to D and 500,000 to C.
            Assert.Equal(new[] { 0d, 4000000d, 2500000d, 0d, 500000d, 0d }, lines.SelectMany(r => Amounts(r, 6, 7)));
            // Period totals: debits 2,500,000 + 500,000 = 3,000,000, credits 4,000,000.
            Assert.Equal(new[] { 3000000d, 4000000d }, Amounts(Row(rows, "Cộng phát sinh"), 6, 7));
            // Closing = opening net (6,000,000 − 1,000,000 = 5,000,000) + 3,000,000 debits −
            // 4,000,000 credits = 4,000,000 debit.
            Assert.Equal(new[] { 4000000d, 0d }, Amounts(Row(rows, "Số dư cuối kỳ"), 6, 7));

            // April has no lines, so the result is "" even though C and D carry balances into it.
            Assert.Equal("", rf.SoChiTietTaiKhoan_Mau2(new DateTime(2024, 4, 1), new DateTime(2024, 4, 30), "131", nhom, new ArrayList { c, d, e }));
        }

        [Fact]
        public void SoChiTiet_TaiKhoanMau1_WritesOpeningBalancesAndRunsTheBalanceInDateOrder()
        {
            Guid nhom = AddNhom("Nhà cung cấp 2025", "331");
            DM_ChiTiet p = AddItem(nhom, "NCC-P", "NCCP", "Công ty P");
            DM_ChiTiet q = AddItem(nhom, "NCC-Q", "NCCQ", "Công ty Q");
            // A December 2024 credit to P, before the period, so it becomes P's 5,000,000 opening
            // credit.
            Post("M1-00", new DateTime(2024, 12, 15), "1561", null, "331", p, 5000000m);
            Post("M1-01", new DateTime(2025, 2, 3), "331", p, "1111", null, 2000000m);
            // M1-02 and M1-03 are inserted out of date order, so the expected order below shows
            // sorting by date.
            Post("M1-02", new DateTime(2025, 1, 20), "1561", null, "331", p, 1000000m);
            Post("M1-03", new DateTime(2025, 1, 5), "331", q, "1111", null, 300000m);
            DateTime from = new DateTime(2025, 1, 1), to = new DateTime(2025, 2, 28);
            ReportFunction rf = new ReportFunction();
            ArrayList items = new ArrayList { p, q };

            // The workbook: each item's opening balance (debit, credit), then the lines by date.
            var rows = TestDatabase.ReadSheet((string)rf.SoChiTiet_TaiKhoanMau1(from, to, "331", nhom, items, 2));
            var heads = rows.Where(r => Text(r, 0).StartsWith("NCC-")).ToList();
            Assert.Equal(new[] { "NCC-P", "NCC-Q" }, heads.Select(r => Text(r, 0)));
            // Opening debit and credit per item: P has 0 / 5,000,000. Q still gets a heading, with
            // 0 / 0, since it has a line (M1-03) in the period.
            Assert.Equal(new[] { 0d, 5000000d, 0d, 0d }, heads.SelectMany(r => Amounts(r, 2, 3)));
            var lines = rows.Where(r => Text(r, 1).StartsWith("M1-")).ToList();
            // The lines are dated 5 Jan, 20 Jan and 3 Feb and are taken across P and Q.
            Assert.Equal(new[] { "M1-03", "M1-02", "M1-01" }, lines.Select(r => Text(r, 1)));
            Assert.Equal(new[] { 300000d, 0d, 0d, 1000000d, 2000000d, 0d }, lines.SelectMany(r => Amounts(r, 6, 7)));

            // On screen: P's opening credit, its running credit balance line by line across the two
            // months, its movements and its closing balance.
            InCulture("vi-VN", () =>
            {
                // The block holds P's rows. It starts after P's heading row, whose "Diễn giải"
                // joins the code and name with " _ ", and ends at the first row with an empty
                // "Diễn giải", which separates items.
                var block = ((DataTable)rf.SoChiTiet_TaiKhoanMau1(from, to, "331", nhom, items, 1)).Rows.Cast<DataRow>()
                    .SkipWhile(r => r["Diễn giải"].ToString() != "NCC-P _ Công ty P").Skip(1).TakeWhile(r => r["Diễn giải"].ToString() != "").ToList();
                Func<DataRow, string, decimal> num = (r, col) => decimal.Parse(r[col].ToString());
                // Rows that have a voucher number are identified by it; the others are identified
                // by their description.
                Assert.Equal(new[] { "Số dư đầu kỳ", "M1-02", "M1-01", "Phát sinh trong kỳ", "Số dư cuối kỳ" },
                    block.Select(r => r["Số chứng từ"].ToString() != "" ? r["Số chứng từ"].ToString() : r["Diễn giải"].ToString()));
                // Running credit balance: 5,000,000 opening, plus the 1,000,000 credited by M1-02
                // gives 6,000,000, minus the 2,000,000 debited by M1-01 gives 4,000,000.
                Assert.Equal(new[] { 5000000m, 6000000m, 4000000m }, block.Take(3).Select(r => num(r, "_Số dư có")));
                Assert.Equal(new[] { 2000000m, 1000000m }, new[] { num(block[3], "_Số tiền nợ"), num(block[3], "_Số tiền có") });
                // The closing balance equals the last running balance: 4,000,000 on the credit
                // side and 0 debit.
                Assert.Equal(new[] { 0m, 4000000m }, new[] { num(block[4], "_Số dư nợ"), num(block[4], "_Số dư có") });
            });

            // March has no lines, so the result is null.
            Assert.Null(rf.SoChiTiet_TaiKhoanMau1(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), "331", nhom, items, 2));
        }

        [Fact]
        public void SoChiTiet_TaiKhoanMau1_OnScreen_CountsTwoEqualLinesOfOneInvoice()
        {
            Guid nhom = AddNhom("Khách hàng 2029", "131");
            DM_ChiTiet k = AddItem(nhom, "KH-K", "KHK", "Khách K");
            // A January credit of 5,000,000 to K, before the February period, so it becomes K's
            // opening credit.
            Post("M1-10", new DateTime(2029, 1, 10), "1111", null, "131", k, 5000000m);
            // Two equal 4,000,000 debit lines in one voucher.
            Post("M1-11", new DateTime(2029, 2, 5), "131", k, "5111", null, 4000000m, 2);

            var rows = ((DataTable)new ReportFunction().SoChiTiet_TaiKhoanMau1(new DateTime(2029, 2, 1), new DateTime(2029, 2, 28), "131", nhom, new ArrayList { k }, 1)).Rows.Cast<DataRow>();

            // Single requires exactly one row per label, which holds because K is the only item
            // listed.
            Func<string, string, decimal> num = (label, col) => decimal.Parse(rows.Single(r => r["Diễn giải"].ToString() == label)[col].ToString());
            Assert.Equal(4000000m + 4000000m, num("Phát sinh trong kỳ", "_Số tiền nợ"));
            // The two lines, 8,000,000 together, outweigh the 5,000,000 opening credit. The
            // closing balance therefore turns to a 3,000,000 debit with 0 credit.
            Assert.Equal(new[] { 4000000m + 4000000m - 5000000m, 0m }, new[] { num("Số dư cuối kỳ", "_Số dư nợ"), num("Số dư cuối kỳ", "_Số dư có") });
        }

        [Fact]
        public void SoTongHopChiTiet_SoPhatSinh_TotalsThePeriodAndYearToDateOfTheRowsInEachTemplate()
        {
            Guid nhom = AddNhom("Khách hàng 2026", "131");
            DM_ChiTiet x = AddItem(nhom, "KH-X", "KHX", "Khách X");
            DM_ChiTiet y = AddItem(nhom, "KH-Y", "KHY", "Khách Y");
            // KH-Z has no postings and is expected to have no row.
            AddItem(nhom, "KH-Z", "KHZ", "Khách Z");
            // TS-00 falls in December 2025, outside the 2026 year, so it counts neither in the
            // period nor in the year to date.
            Post("TS-00", new DateTime(2025, 12, 20), "131", x, "5111", null, 9999m);
            Post("TS-01", new DateTime(2026, 1, 15), "131", x, "5111", null, 1000000m);
            Post("TS-02", new DateTime(2026, 2, 10), "1111", null, "131", y, 200000m);
            Post("TS-03", new DateTime(2026, 3, 5), "131", x, "5111", null, 3000000m);
            Post("TS-04", new DateTime(2026, 3, 10), "1111", null, "131", x, 500000m);
            Post("TS-05", new DateTime(2026, 3, 20), "131", y, "5111", null, 700000m);
            DateTime from = new DateTime(2026, 3, 1), to = new DateTime(2026, 3, 31);
            ReportFunction rf = new ReportFunction();

            // Both sides: per item the period and the year to date, and their totals.
            var rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_SoPhatSinh(from, to, nhom, "131", "", true, true));
            Assert.Equal(new[] { "KH-X", "KH-Y" }, rows.Where(r => Text(r, 0).StartsWith("KH-")).Select(r => Text(r, 0)));
            // X's year-to-date debit is 1,000,000 (TS-01) + 3,000,000 (TS-03) = 4,000,000; its
            // credit of 500,000 comes from TS-04 only.
            Assert.Equal(new[] { 3000000d, 500000d, 4000000d, 500000d }, Amounts(Row(rows, "KH-X"), 2, 3, 4, 5));
            // Y has a period debit of 700,000 (TS-05) and a year-to-date credit of 200,000 from
            // February's TS-02, with no period credit.
            Assert.Equal(new[] { 700000d, 0d, 700000d, 200000d }, Amounts(Row(rows, "KH-Y"), 2, 3, 4, 5));
            // Each total column sums X and Y, e.g. 4,000,000 + 700,000 = 4,700,000.
            Assert.Equal(new[] { 3700000d, 500000d, 4700000d, 700000d }, Amounts(Row(rows, "Tổng cộng"), 2, 3, 4, 5));
            Assert.Contains(rows, r => Text(r, 0) == "Tài khoản: 131 - Phải thu của khách hàng");

            // Debit side only, then credit side only: their own template and columns.
            rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_SoPhatSinh(from, to, nhom, "131", "", true, false));
            Assert.Equal(new[] { 3000000d, 4000000d, 700000d, 700000d, 3700000d, 4700000d }, new[] { "KH-X", "KH-Y", "Tổng cộng" }.SelectMany(l => Amounts(Row(rows, l), 2, 3)));
            // Credit only: Y still appears, with 0 for the period and 200,000 for the year.
            rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_SoPhatSinh(from, to, nhom, "131", "", false, true));
            Assert.Equal(new[] { 500000d, 500000d, 0d, 200000d, 500000d, 700000d }, new[] { "KH-X", "KH-Y", "Tổng cộng" }.SelectMany(l => Amounts(Row(rows, l), 2, 3)));

            // March 2027 has no lines in either the period or the year, so the result is "".
            Assert.Equal("", rf.SoTongHopChiTiet_SoPhatSinh(new DateTime(2027, 3, 1), new DateTime(2027, 3, 31), nhom, "131", "", true, true));
        }

        [Fact]
        public void SoTongHopChiTiet_SoPhatSinh_CountsEqualLinesOfOneVoucherOrOfTwo()
        {
            Guid nhom = AddNhom("Khách hàng 2030", "131");
            DM_ChiTiet m = AddItem(nhom, "KH-M", "KHM", "Khách M");
            DM_ChiTiet n = AddItem(nhom, "KH-N", "KHN", "Khách N");
            // One voucher with two equal 4,000,000 debit lines for M.
            Post("TS-10", new DateTime(2030, 3, 5), "131", m, "5111", null, 4000000m, 2);
            // Two separate vouchers with the same date and amount, both crediting N.
            Post("TS-11", new DateTime(2030, 3, 9), "1111", null, "131", n, 200000m);
            Post("TS-12", new DateTime(2030, 3, 9), "1111", null, "131", n, 200000m);
            DateTime from = new DateTime(2030, 3, 1), to = new DateTime(2030, 3, 31);
            ReportFunction rf = new ReportFunction();

            var rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_SoPhatSinh(from, to, nhom, "131", "", true, true));
            // Both cases count every line, giving 8,000,000 for M and 400,000 for N; merging equal
            // lines would halve either figure.
            Assert.Equal(new[] { 4000000d * 2, 0d, 4000000d * 2, 0d }, Amounts(Row(rows, "KH-M"), 2, 3, 4, 5));
            Assert.Equal(new[] { 0d, 200000d * 2, 0d, 200000d * 2 }, Amounts(Row(rows, "KH-N"), 2, 3, 4, 5));
            rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_SoPhatSinh(from, to, nhom, "131", "", true, false));
            // The debit-only total takes M's 8,000,000 in both the period and the year; N adds
            // nothing.
            Assert.Equal(new[] { 4000000d * 2, 4000000d * 2 }, Amounts(Row(rows, "Tổng cộng"), 2, 3));
        }

        [Fact]
        public void SoTongHopChiTiet_TaiKhoan_SumsEachItemWithTheItemsUnderIt()
        {
            Guid nhom = AddNhom("Nhà cung cấp 2027", "331");
            DM_ChiTiet g = AddItem(nhom, "NCC-G", "NCCG", "Tập đoàn G");
            // G1 is G's child through CHA and has a MaAo that starts with G's MaAo followed by
            // '^'. G must be added first, so that ids holds G's ID.
            DM_ChiTiet g1 = AddItem(nhom, "NCC-G1", "NCCG^NCCG1", "Chi nhánh G1", g);
            DM_ChiTiet h = AddItem(nhom, "NCC-H", "NCCH", "Công ty H");
            AddItem(nhom, "NCC-K", "NCCK", "Công ty K");
            // TK-01 falls in November 2026: it sets G1's opening credit but lies outside the 2027
            // year to date.
            Post("TK-01", new DateTime(2026, 11, 10), "1561", null, "331", g1, 4000000m);
            // TK-02 falls in February 2027: it is before the April period, so it reduces the
            // opening credit and counts in the year to date.
            Post("TK-02", new DateTime(2027, 2, 10), "331", g1, "1111", null, 1000000m);
            Post("TK-03", new DateTime(2027, 4, 5), "1561", null, "331", h, 2500000m);
            Post("TK-04", new DateTime(2027, 4, 15), "331", g1, "1111", null, 600000m);
            ReportFunction rf = new ReportFunction();

            var rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_TaiKhoan(new DateTime(2027, 4, 1), new DateTime(2027, 4, 30), "331", nhom));

            // Opening debit/credit, period debit/credit, year to date debit/credit, closing debit/credit.
            var items = rows.Where(r => Text(r, 0).StartsWith("NCC-")).ToList();
            Assert.Equal(new[] { "NCC-G", "NCC-G1", "NCC-H" }, items.Select(r => Text(r, 0)));
            // G1's row: opening credit 4,000,000 − 1,000,000 = 3,000,000; period debit 600,000;
            // year-to-date debit 1,000,000 + 600,000 = 1,600,000; closing credit 3,000,000 −
            // 600,000 = 2,400,000.
            double[] g1Row = { 0, 3000000, 600000, 0, 1600000, 0, 0, 2400000 };
            // G has no postings of its own, so its row equals the sum of its only child, G1.
            Assert.Equal(g1Row, Amounts(items[0], 2, 3, 4, 5, 6, 7, 8, 9));
            Assert.Equal(g1Row, Amounts(items[1], 2, 3, 4, 5, 6, 7, 8, 9));
            // H's single April credit is its period, year-to-date and closing credit. K has no
            // postings and gets no row.
            Assert.Equal(new double[] { 0, 0, 0, 2500000, 0, 2500000, 0, 2500000 }, Amounts(items[2], 2, 3, 4, 5, 6, 7, 8, 9));

            // No rows: the file is still written, without item rows.
            rows = TestDatabase.ReadSheet(rf.SoTongHopChiTiet_TaiKhoan(new DateTime(2027, 4, 1), new DateTime(2027, 4, 30), "331", AddNhom("Trống", "331")));
            Assert.DoesNotContain(rows, r => Text(r, 0).StartsWith("NCC-"));
        }

        [Fact]
        public void SoTongHop_TheoTatCaCacChiTiet_WritesEachGroupsItemsTotalsAndNetBalance()
        {
            // Groups are passed as objects. ID comes from the inserted row, Ten becomes the
            // group's label, and ListTaiKhoanPrintTongHop lists the accounts whose postings count.
            DMS_NhomChiTiet khach = new DMS_NhomChiTiet { ID = AddNhom("KH 2028", "131"), Ten = "KH 2028", ListTaiKhoanPrintTongHop = "131" };
            DMS_NhomChiTiet ncc = new DMS_NhomChiTiet { ID = AddNhom("NCC 2028", "331"), Ten = "NCC 2028", ListTaiKhoanPrintTongHop = "331" };
            DM_ChiTiet u = AddItem(khach.ID, "KH-U", "KHU", "Khách U");
            DM_ChiTiet v = AddItem(khach.ID, "KH-V", "KHV", "Khách V");
            DM_ChiTiet w = AddItem(ncc.ID, "NCC-W", "NCCW", "Công ty W");
            Post("TC-01", new DateTime(2028, 1, 10), "131", u, "5111", null, 2000000m);
            Post("TC-02", new DateTime(2028, 5, 3), "1111", null, "131", u, 500000m);
            Post("TC-03", new DateTime(2028, 5, 10), "131", v, "5111", null, 800000m);
            // TC-04 debits 1388 to U. Since 1388 is not in the group's list "131", its 999 is
            // expected nowhere.
            Post("TC-04", new DateTime(2028, 5, 12), "1388", u, "711", null, 999m);
            Post("TC-05", new DateTime(2028, 2, 1), "1561", null, "331", w, 1200000m);
            Post("TC-06", new DateTime(2028, 5, 20), "331", w, "1111", null, 200000m);

            var rows = TestDatabase.ReadSheet(new ReportFunction().SoTongHop_TheoTatCaCacChiTiet(new DateTime(2028, 5, 1), new DateTime(2028, 5, 31), new ArrayList { khach, ncc }))
                .Where(r => r.Count > 2 && r[2] != null && r[2].CellType == CellType.Numeric).ToList();

            // Opening debit/credit, period debit/credit, closing debit/credit; the 1388 line is not
            // on the group's accounts.
            Assert.Equal(new[] { "KH 2028", "Khách U", "Khách V", "Tổng cộng", "Số dư", "NCC 2028", "Công ty W", "Tổng cộng", "Số dư" }, rows.Select(r => Text(r, 1)));
            // Per row: the KH 2028 heading is all zeros. U has an opening debit of 2,000,000, a
            // period credit of 500,000 and a closing debit of 1,500,000. V debits 800,000 in the
            // period and at close. The total closes at 2,300,000. The "Số dư" row keeps only the
            // opening and closing columns, with 0 in both period columns. W has an opening credit
            // of 1,200,000, a period debit of 200,000 and a closing credit of 1,000,000.
            Assert.Equal(new double[]
            {
                0, 0, 0, 0, 0, 0,
                2000000, 0, 0, 500000, 1500000, 0,
                0, 0, 800000, 0, 800000, 0,
                2000000, 0, 800000, 500000, 2300000, 0,
                2000000, 0, 0, 0, 2300000, 0,
                0, 0, 0, 0, 0, 0,
                0, 1200000, 200000, 0, 0, 1000000,
                0, 1200000, 200000, 0, 0, 1000000,
                0, 1200000, 0, 0, 0, 1000000,
            }, rows.SelectMany(r => Amounts(r, 2, 3, 4, 5, 6, 7)));
        }

        /// <summary>
        /// Inserts a detail group with TYPEID 1, the given name and the given account list, and
        /// returns the new ID for the report calls.
        /// </summary>
        private Guid AddNhom(string ten, string listTaiKhoan)
        {
            Guid id = Guid.NewGuid();
            db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN, LISTTAIKHOANPRINTTONGHOP) VALUES (@p0, 1, @p1, @p2)", id, ten, listTaiKhoan);
            return id;
        }

        /// <summary>
        /// Inserts an item and records its ID under its Ma in ids; a second item with the same Ma
        /// replaces the first entry. A parent must have been added by this instance first,
        /// otherwise ids[cha.Ma] throws.
        /// </summary>
        private DM_ChiTiet AddItem(Guid nhom, string ma, string maAo, string ten, DM_ChiTiet cha = null)
        {
            Guid id = Guid.NewGuid();
            ids[ma] = id;
            db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN, CHA) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                       id, nhom, ma, maAo, ten, cha == null ? (object)null : ids[cha.Ma]);
            return new DM_ChiTiet { Ma = ma, MaAo = maAo, Ten = ten };
        }

        /// <summary>A voucher of `lines` equal lines (one by default): debit tkNo (detail object no) / credit tkCo (detail object co).</summary>
        private void Post(string so, DateTime ngay, string tkNo, DM_ChiTiet no, string tkCo, DM_ChiTiet co, decimal soTien, int lines = 1)
        {
            // The voucher's description repeats its number.
            Guid voucher = db.AddVoucher(so, ngay, "", so);
            // STT runs from 1 to lines; a value below 1 leaves a voucher with no lines.
            for (int stt = 1; stt <= lines; stt++)
            {
                // STT is passed last as @p7 so the other values keep the positions @p0 to @p6. A
                // null item is stored as NULL through Execute.
                db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN, IDCHITIETNO, IDCHITIETCO) VALUES (@p0, @p1, @p7, @p2, @p3, @p4, @p5, @p6)",
                           Guid.NewGuid(), voucher, tkNo, tkCo, soTien, no == null ? (object)null : ids[no.Ma], co == null ? (object)null : ids[co.Ma], stt);
            }
        }

        /// <summary>
        /// Swaps the thread culture for the action and restores it in finally, so a failing
        /// assertion cannot leave later tests on the same thread running in vi-VN.
        /// </summary>
        private static void InCulture(string name, Action action)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        private static string Text(List<ICell> row, int i)
        {
            // Rows from ReadSheet can be shorter than the index or hold null cells; both cases
            // read as "".
            return i < row.Count && row[i] != null ? row[i].ToString() : "";
        }

        private static List<ICell> Row(List<List<ICell>> rows, string label)
        {
            // Single throws when the label is missing or repeated, which fails the test.
            return rows.Single(r => Text(r, 0) == label);
        }

        private static double[] Amounts(List<ICell> row, params int[] columns)
        {
            // Missing, null or non-numeric cells read as 0, so an empty debit or credit cell
            // compares equal to 0d.
            return columns.Select(i => i < row.Count && row[i] != null && row[i].CellType == CellType.Numeric ? row[i].NumericCellValue : 0d).ToArray();
        }
    }
}
