/*
 * Checks the materials and tools reports of ReportFunction against the shared TestDatabase
 * fixture. Most tests build the same small story through Scenario under their own code prefix.
 * Each runs a report either to a sheet file (last argument 0) or to an on-screen DataTable (1). It
 * then compares the rows that Band picks out by prefix, or the grid columns that Column and
 * Numbers read. Group, Item and Line insert the group, item and voucher-line rows every scenario
 * is made of, each with a fresh GUID.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using Daldadex.Common.Entity;
    using NPOI.SS.UserModel;
    using Xunit;

    public class KeToanVatTuTests : IClassFixture<TestDatabase>
    {
        // The period of most tests: two months over a year end, so the dates' text sorts out of date order.
        private static readonly DateTime Start = new DateTime(2022, 12, 1), End = new DateTime(2023, 1, 31);

        private readonly TestDatabase db;

        public KeToanVatTuTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void TheKho_WritesEachItemsOpeningStockAndThePeriodsMovementsInDateOrder()
        {
            DM_ChiTiet a, b;
            Guid nhom = Scenario("Q1", out a, out b);

            // TheKhoACR returns object: a file path in mode 0 and a DataTable in mode 1, so each
            // call casts to what its mode returns.
            string file = (string)new ReportFunction().TheKhoACR(Start, End, "152", nhom, new ArrayList { a, b }, 0);

            var rows = TestDatabase.ReadSheet(file);
            var items = Band(rows, 0, "Q1");
            // The items band starts at col 0 and carries code, unit and opening stock. A's 100 and
            // B's 50 come from PN01 of 10/11, before the period.
            Assert.Equal(new[] { "Q1A", "Q1B" }, items.Select(r => r[0].StringCellValue));
            Assert.Equal(new[] { "kg", "lít" }, items.Select(r => r[2].StringCellValue));
            Assert.Equal(new[] { 100d, 50d }, items.Select(r => r[3].NumericCellValue));
            var lines = Band(rows, 4, "Q1");
            // PN01 counts only as opening stock, and PX03 of 03/02 lies after End, so three
            // movements remain: 20/12, then 05/01, then 18/01.
            Assert.Equal(new[] { "Q1-PN02", "Q1-PX01", "Q1-PX02" }, lines.Select(r => r[2].StringCellValue + r[3].StringCellValue));
            Assert.Equal(new[] { 40d, 0d, 0d }, lines.Select(r => r[8].NumericCellValue));
            Assert.Equal(new[] { 0d, 120d, 30d }, lines.Select(r => r[9].NumericCellValue));
        }

        [Fact]
        public void TheKho_OnScreen_RunsTheStockOnHandInDateOrder_AndNothingToShowGivesNull()
        {
            DM_ChiTiet a, b, c;
            Guid nhom = Scenario("Q2", out a, out b);
            Item(nhom, "Q2C", "Que hàn", "kg", out c);
            ReportFunction rf = new ReportFunction();

            DataTable grid = (DataTable)rf.TheKhoACR(Start, End, "152", nhom, new ArrayList { a }, 1);

            // The grid has a header row "code _ name", the opening row, one row per movement, a
            // total row whose text ends in a space, and an empty separator row.
            Assert.Equal(new[] { "Q2A _ Thép tấm", "tồn đầu kỳ", "Nhập thép", "Xuất thép", "Cộng ", "" }, Column(grid, "Diễn giải"));
            // The stock runs 100 + 40 = 140, then 140 − 120 = 20, and the total row repeats the
            // closing 20.
            Assert.Equal(new decimal?[] { null, 100, 140, 20, 20, null }, Numbers(grid, "_Tồn"));
            Assert.Equal(new decimal?[] { null, null, 40, 0, 40, null }, Numbers(grid, "_Số lượng nhập"));
            Assert.Equal(new decimal?[] { null, null, 0, 120, 120, null }, Numbers(grid, "_Số lượng xuất"));
            // Null comes back when no item is chosen, in either mode. It also comes back when the
            // chosen item, here C, has neither opening stock nor movement.
            Assert.Null(rf.TheKhoACR(Start, End, "152", nhom, new ArrayList(), 1));
            Assert.Null(rf.TheKhoACR(Start, End, "152", nhom, new ArrayList(), 0));
            Assert.Null(rf.TheKhoACR(Start, End, "152", nhom, new ArrayList { c }, 0));
        }

        [Fact]
        public void TheKho_OnScreen_CountsBothLotsOfOneItemOnOneReceipt()
        {
            DM_ChiTiet a;
            Guid nhom = Group("R1", 2), id = Item(nhom, "R1A", "Thép tấm", "kg", out a);
            Line(db.AddVoucher("R1-PN01", new DateTime(2022, 11, 10), "Lê Cường", "Nhập kho đầu kỳ"), 1, "152", "331", id, null, 300, 3000000m);
            Guid pn02 = db.AddVoucher("R1-PN02", new DateTime(2022, 12, 20), "Lê Cường", "Nhập hai lô");
            // The two receipt lines on one voucher differ in price, 100,000 and 120,000 a unit,
            // and the grid keeps them as two rows of 10.
            Line(pn02, 1, "152", "331", id, null, 10, 1000000m);
            Line(pn02, 2, "152", "331", id, null, 10, 1200000m);

            DataTable grid = (DataTable)new ReportFunction().TheKhoACR(Start, End, "152", nhom, new ArrayList { a }, 1);

            Assert.Equal(new decimal?[] { null, null, 10, 10, 10 + 10, null }, Numbers(grid, "_Số lượng nhập"));
            // The stock runs 300, 310, 320, and the total row repeats the closing 320.
            Assert.Equal(new decimal?[] { null, 300, 300 + 10, 300 + 10 + 10, 300 + 10 + 10, null }, Numbers(grid, "_Tồn"));
        }

        [Fact]
        public void SoChiTietVatTuDungCu_AddsTheLinesOfOneItemVoucherAndPriceInBothModes()
        {
            DM_ChiTiet s;
            Guid nhom = Group("R2", 2), id = Item(nhom, "R2S", "Sơn chống gỉ", "lít", out s);
            Line(db.AddVoucher("R2-PN01", new DateTime(2022, 11, 10), "Lê Cường", "Nhập kho đầu kỳ"), 1, "152", "331", id, null, 40, 4920000m);
            Guid pn02 = db.AddVoucher("R2-PN02", new DateTime(2022, 12, 20), "Lê Cường", "Nhập ba dòng");
            // All three lines carry the same unit price, 615,000 / 5 = 1,230,000 / 10 = 123,000,
            // which PN01 also has (4,920,000 / 40).
            Line(pn02, 1, "152", "331", id, null, 5, 615000m);
            Line(pn02, 2, "152", "331", id, null, 5, 615000m);
            Line(pn02, 3, "152", "331", id, null, 10, 1230000m);
            ReportFunction rf = new ReportFunction();

            var lines = Band(TestDatabase.ReadSheet((string)rf.SoChiTiet_VatTuDungCu(Start, End, "152", nhom, new ArrayList { s }, 0)), 3, "R2");
            // The sheet merges them into one movement row of 20 units and 2,460,000.
            Assert.Equal(new[] { 5d + 5d + 10d, 615000d + 615000d + 1230000d }, lines.SelectMany(r => new[] { r[7].NumericCellValue, r[8].NumericCellValue }));

            DataTable grid = (DataTable)rf.SoChiTiet_VatTuDungCu(Start, End, "152", nhom, new ArrayList { s }, 1);
            // The merged row and then the total row both show 2,460,000, and stock goes from 40 to
            // 60.
            Assert.Equal(new decimal?[] { null, null, 615000 + 615000 + 1230000, 615000 + 615000 + 1230000, null }, Numbers(grid, "_Số tiền nhập"));
            Assert.Equal(new decimal?[] { null, 40, 40 + 5 + 5 + 10, 40 + 5 + 5 + 10, null }, Numbers(grid, "_Số lượng tồn"));
        }

        [Fact]
        public void SoChiTietVatTuDungCu_WritesOpeningBalancesAndMovements_AndOnScreenRunsTheBalances()
        {
            DM_ChiTiet a, b;
            Guid nhom = Scenario("Q3", out a, out b);
            ReportFunction rf = new ReportFunction();

            string file = (string)rf.SoChiTiet_VatTuDungCu(Start, End, "152", nhom, new ArrayList { a, b }, 0);

            var rows = TestDatabase.ReadSheet(file);
            Assert.Contains(rows, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Tài khoản: 152 - Nguyên liệu, vật liệu");
            var items = Band(rows, 0, "Q3");
            Assert.Equal(new[] { "Q3A", "Q3B" }, items.Select(r => r[0].StringCellValue));
            // Opening quantity and value per item, both from PN01: A has 100 for 1,000,000, and B
            // has 50 for 1,000,000.
            Assert.Equal(new[] { 100d, 50d }, items.Select(r => r[2].NumericCellValue));
            Assert.Equal(new[] { 1000000d, 1000000d }, items.Select(r => r[3].NumericCellValue));
            var lines = Band(rows, 3, "Q3");
            Assert.Equal(new[] { "Q3-PN02", "Q3-PX01", "Q3-PX02" }, lines.Select(r => r[1].StringCellValue));
            // Col 8 is the receipt value, 400,000 for PN02. Cols 9 and 10 are the issued quantity
            // and value.
            Assert.Equal(new[] { 400000d, 0d, 0d }, lines.Select(r => r[8].NumericCellValue));
            Assert.Equal(new[] { 0d, 120d, 30d }, lines.Select(r => r[9].NumericCellValue));
            Assert.Equal(new[] { 0d, 1200000d, 600000d }, lines.Select(r => r[10].NumericCellValue));

            DataTable grid = (DataTable)rf.SoChiTiet_VatTuDungCu(Start, End, "152", nhom, new ArrayList { a }, 1);

            Assert.Equal(new[] { "Q3A _ Thép tấm", "Số dư đầu kỳ", "Nhập thép", "Xuất thép", "Cộng", "" }, Column(grid, "Diễn giải"));
            Assert.Equal(new decimal?[] { null, 100, 140, 20, 20, null }, Numbers(grid, "_Số lượng tồn"));
            // The value balance runs 1,000,000 + 400,000 = 1,400,000, then − 1,200,000 = 200,000.
            // Unlike TheKhoACR, the total row text here has no trailing space.
            Assert.Equal(new decimal?[] { null, 1000000, 1400000, 200000, 200000, null }, Numbers(grid, "_Số tiền tồn"));
            Assert.Equal(new decimal?[] { null, null, 400000, 0, 400000, null }, Numbers(grid, "_Số tiền nhập"));
            Assert.Equal(new decimal?[] { null, null, 0, 1200000, 1200000, null }, Numbers(grid, "_Số tiền xuất"));
        }

        [Fact]
        public void SoChiTietPhatSinhVatTu_TakesTheSidesTheBoxesChoose()
        {
            DM_ChiTiet a, b;
            Guid nhom = Scenario("Q4", out a, out b);
            ReportFunction rf = new ReportFunction();

            string file = (string)rf.SoChiTiet_PhatSinhVatTu(Start, End, nhom, "152", "", true, true, new ArrayList { a, b }, 0);

            var rows = TestDatabase.ReadSheet(file);
            Assert.Contains(rows, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Tài khoản: 152 - Nguyên liệu, vật liệu");
            Assert.Equal(new[] { "Q4A", "Q4B" }, Band(rows, 0, "Q4").Select(r => r[0].StringCellValue));
            var lines = Band(rows, 3, "Q4");
            Assert.Equal(new[] { "Q4-PN02", "Q4-PX01", "Q4-PX02" }, lines.Select(r => r[1].StringCellValue));
            // Col 7 gives each line's counter account: 331 for the receipt, 621 and 627 for the
            // two issues.
            Assert.Equal(new[] { "331", "621", "627" }, lines.Select(r => r[7].StringCellValue));
            Assert.Equal(new[] { 40d, 0d, 0d }, lines.Select(r => r[9].NumericCellValue));
            Assert.Equal(new[] { 400000d, 0d, 0d }, lines.Select(r => r[10].NumericCellValue));
            Assert.Equal(new[] { 0d, 120d, 30d }, lines.Select(r => r[11].NumericCellValue));
            Assert.Equal(new[] { 0d, 1200000d, 600000d }, lines.Select(r => r[12].NumericCellValue));

            DataTable both = (DataTable)rf.SoChiTiet_PhatSinhVatTu(Start, End, nhom, "152", "152", true, true, new ArrayList { a }, 1);
            // This grid has no opening row: the item header is followed straight by the movements.
            Assert.Equal(new[] { "Q4A _ Thép tấm", "Nhập thép", "Xuất thép", "Cộng", "" }, Column(both, "Diễn giải"));
            Assert.Equal(new decimal?[] { null, 400000, 0, 400000, null }, Numbers(both, "_Số tiền phát sinh nợ"));
            Assert.Equal(new decimal?[] { null, 0, 1200000, 1200000, null }, Numbers(both, "_Số tiền phát sinh có"));

            // With the flags true, false only receipts are kept, so B, which has no receipt in the
            // period, gets no block at all.
            DataTable debit = (DataTable)rf.SoChiTiet_PhatSinhVatTu(Start, End, nhom, "152", "", true, false, new ArrayList { a, b }, 1);
            Assert.Equal(new[] { "Q4A _ Thép tấm", "Nhập thép", "Cộng", "" }, Column(debit, "Diễn giải"));

            DataTable credit = (DataTable)rf.SoChiTiet_PhatSinhVatTu(Start, End, nhom, "152", "", false, false, new ArrayList { a, b }, 1);
            // With false, false only issues are kept. B now has PX02 and gets its own block, while
            // PX03 in February stays out.
            Assert.Equal(new[] { "Q4A _ Thép tấm", "Xuất thép", "Cộng", "", "Q4B _ Sơn chống gỉ", "Xuất sơn", "Cộng", "" }, Column(credit, "Diễn giải"));
            Assert.Equal(new decimal?[] { null, 120, 120, null, null, 30, 30, null }, Numbers(credit, "_Số lượng phát sinh có"));
            // In file mode, a period with no movement gives null.
            Assert.Null(rf.SoChiTiet_PhatSinhVatTu(new DateTime(2021, 1, 1), new DateTime(2021, 1, 31), nhom, "152", "", true, true, new ArrayList { a }, 0));
        }

        [Fact]
        public void BangKeChiTietNhapXuat_ListsTheReceiptsOrIssuesOfTheChosenItemsAndCounterAccount()
        {
            DM_ChiTiet a, b;
            Guid nhom = Scenario("Q5", out a, out b);
            ReportFunction rf = new ReportFunction();

            var receipts = Band(TestDatabase.ReadSheet(rf.BangKe_ChiTietNhapXuat(new DateTime(2022, 11, 1), End, "152", "", nhom, new ArrayList(), true)), 1, "Q5");
            // Rows with more than six cells are the detail lines. Starting on 01/11, the period
            // takes in PN01 with its two items as well as PN02.
            Assert.Equal(new[] { "Q5-PN01", "Q5-PN01", "Q5-PN02" }, receipts.Where(r => r.Count > 6).Select(r => r[1].StringCellValue));
            Assert.Equal(new[] { "Q5A", "Q5B", "Q5A" }, receipts.Where(r => r.Count > 6).Select(r => r[3].StringCellValue));
            Assert.Equal(new[] { "kg", "lít", "kg" }, receipts.Where(r => r.Count > 6).Select(r => r[5].StringCellValue));
            Assert.Equal(new[] { 100d, 50d, 40d }, receipts.Where(r => r.Count > 6).Select(r => r[10].NumericCellValue));
            Assert.Equal(new[] { 1000000d, 1000000d, 400000d }, receipts.Where(r => r.Count > 6).Select(r => r[11].NumericCellValue));
            // Rows of exactly six cells come one per voucher.
            Assert.Equal(new[] { "Q5-PN01", "Q5-PN02" }, receipts.Where(r => r.Count == 6).Select(r => r[1].StringCellValue));

            // An empty item list takes every item, while a list holding only B keeps only B's
            // issue.
            var issuesOfB = Band(TestDatabase.ReadSheet(rf.BangKe_ChiTietNhapXuat(Start, End, "152", "", nhom, new ArrayList { b }, false)), 1, "Q5").Where(r => r.Count > 6);
            Assert.Equal(new[] { "Q5-PX02" }, issuesOfB.Select(r => r[1].StringCellValue));
            Assert.Equal(new[] { 600000d }, issuesOfB.Select(r => r[11].NumericCellValue));

            // Counter account 621 keeps only the issue booked against 621, PX01, and leaves out
            // PX02, booked to 627.
            var issuesTo621 = Band(TestDatabase.ReadSheet(rf.BangKe_ChiTietNhapXuat(Start, End, "152", "621", nhom, new ArrayList(), false)), 1, "Q5").Where(r => r.Count > 6);
            Assert.Equal(new[] { "Q5-PX01" }, issuesTo621.Select(r => r[1].StringCellValue));
            Assert.Equal(new[] { "621" }, issuesTo621.Select(r => r[8].StringCellValue));

            // Here no movement returns an empty string, not null.
            Assert.Equal("", rf.BangKe_ChiTietNhapXuat(new DateTime(2021, 1, 1), new DateTime(2021, 1, 31), "152", "", nhom, new ArrayList(), true));
        }

        [Fact]
        public void TongHopNhapXuatTon_WritesOpeningReceiptsIssuesAndClosingPerItem()
        {
            DM_ChiTiet a, b, c;
            Guid nhom = Scenario("Q6", out a, out b);
            Item(nhom, "Q6C", "Que hàn", "kg", out c);

            var rows = Band(TestDatabase.ReadSheet(new ReportFunction().TongHop_NhapXuatTon(Start, End, "152", nhom)), 0, "Q6");

            // C, with no opening stock and no movement, gets no row.
            Assert.Equal(new[] { "Q6A", "Q6B" }, rows.Select(r => r[0].StringCellValue));
            // From col 3, the cells pair quantity and value for opening, receipts, issues and
            // closing. A closes at 100 + 40 − 120 = 20 and 1,000,000 + 400,000 − 1,200,000 =
            // 200,000.
            Assert.Equal(new[] { 100d, 1000000d, 40d, 400000d, 120d, 1200000d, 20d, 200000d }, rows[0].Skip(3).Select(x => x.NumericCellValue));
            // B closes at 50 − 30 = 20 and 1,000,000 − 600,000 = 400,000.
            Assert.Equal(new[] { 50d, 1000000d, 0d, 0d, 30d, 600000d, 20d, 400000d }, rows[1].Skip(3).Select(x => x.NumericCellValue));
        }

        [Fact]
        public void SoTongHopNhapXuat_WritesThePeriodsAndTheYearsReceiptsAndIssuesPerItem()
        {
            DM_ChiTiet a, b;
            Guid nhom = Scenario("Q7", out a, out b);

            string file = new ReportFunction().SoTongHop_NhapXuat(new DateTime(2022, 12, 1), new DateTime(2022, 12, 31), "152", nhom);

            var rows = Band(TestDatabase.ReadSheet(file), 0, "Q7");
            Assert.Equal(new[] { "Q7A", "Q7B" }, rows.Select(r => r[0].StringCellValue));
            // The first four numbers are December's receipts and issues, the last four the year's.
            // A's year receipts add November's 100 and December's 40 to make 140 for 1,400,000,
            // and the January issues fall outside 2022.
            Assert.Equal(new[] { 40d, 400000d, 0d, 0d, 140d, 1400000d, 0d, 0d }, rows[0].Skip(3).Select(x => x.NumericCellValue));
            Assert.Equal(new[] { 0d, 0d, 0d, 0d, 50d, 1000000d, 0d, 0d }, rows[1].Skip(3).Select(x => x.NumericCellValue));
        }

        [Fact]
        public void SoTheoDoiCongCuDungCu_WritesEachToolsIssuedAllocatedAndRemainingValue()
        {
            Guid nhom = Group("Q8", 3);
            DM_ChiTiet t1, t2;
            Guid id1 = Item(nhom, "Q8T1", "Máy khoan", "cái", out t1);
            Guid id2 = Item(nhom, "Q8T2", "Bàn làm việc", "cái", out t2);
            // Issuing a tool debits 242 from 153, with the tool on both sides and its quantity.
            Line(db.AddVoucher("Q8-XD01", new DateTime(2022, 12, 15), "Trần Bình", "Xuất dùng máy khoan"), 1, "242", "153", id1, id1, 2, 6000000m);
            // Allocation lines credit 242 with quantity 0. T1 gets 1,000,000 each for December,
            // January and February.
            Line(db.AddVoucher("Q8-PB12", new DateTime(2022, 12, 31), "", "Phân bổ tháng 12"), 1, "627", "242", null, id1, 0, 1000000m);
            Line(db.AddVoucher("Q8-XD02", new DateTime(2023, 1, 10), "Trần Bình", "Xuất dùng bàn"), 1, "242", "153", id2, id2, 1, 2400000m);
            Guid pb01 = db.AddVoucher("Q8-PB01", new DateTime(2023, 1, 31), "", "Phân bổ tháng 1");
            Line(pb01, 1, "627", "242", null, id1, 0, 1000000m);
            Line(pb01, 2, "627", "242", null, id2, 0, 400000m);
            Line(db.AddVoucher("Q8-PB02", new DateTime(2023, 2, 28), "", "Phân bổ tháng 2"), 1, "627", "242", null, id1, 0, 1000000m);
            // A prepaid rent on 242 in a group that is not of tools, under the first tool's code: neither listed nor summed in.
            Guid idR = Item(Group("Q8R", 6), "Q8T1", "Thuê văn phòng", "tháng", out DM_ChiTiet rent);
            Line(db.AddVoucher("Q8-TT01", new DateTime(2023, 1, 5), "", "Trả trước tiền thuê"), 1, "242", "331", idR, null, 12, 24000000m);
            Line(pb01, 3, "642", "242", null, idR, 0, 2000000m);
            ReportFunction rf = new ReportFunction();
            DateTime start = new DateTime(2023, 1, 1);

            var one = TestDatabase.ReadSheet(rf.SoTheoDoi_CongCuDungCu(start, End, "242", "627", new ArrayList { t1 }));

            Assert.Contains(one, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Công cụ dụng cụ: Máy khoan");
            // T1 over January: quantity 2 and 6,000,000 issued, and 1,000,000 allocated in the
            // period. To date, 2,000,000 is allocated (December plus January, with February after
            // End), leaving 6,000,000 − 2,000,000 = 4,000,000.
            Assert.Equal(new[] { 2d, 6000000d, 1000000d, 2000000d, 4000000d }, Band(one, 0, "Q8").Single().Skip(2).Select(x => x.NumericCellValue));

            var all = TestDatabase.ReadSheet(rf.SoTheoDoi_CongCuDungCu(start, End, "242", "627", new ArrayList { t1, t2 }));

            // With two tools picked, the header leaves the name empty.
            Assert.Contains(all, r => r.Count > 0 && r[0] != null && r[0].ToString() == "Công cụ dụng cụ: ");
            var tools = Band(all, 0, "Q8");
            Assert.Equal(new[] { "Q8T1", "Q8T2" }, tools.Select(r => r[0].StringCellValue));
            // T2, issued on 10/01 inside the period, has 400,000 both for the period and to date,
            // leaving 2,400,000 − 400,000.
            Assert.Equal(new[] { 1d, 2400000d, 400000d, 400000d, 2000000d }, tools[1].Skip(2).Select(x => x.NumericCellValue));
        }

        // A new materials group with two items, opening stock from November 2022 and movements in the
        // period (20 December 2022 and January 2023) and after it (February 2023):
        //   A (kg):  PN01 10/11 in 100 @ 10,000; PN02 20/12 in 40 (from 331); PX01 05/01 out 120 (to 621)
        //   B (lít): PN01 10/11 in 50 @ 20,000;  PX02 18/01 out 30 (to 627);   PX03 03/02 out 5
        private Guid Scenario(string p, out DM_ChiTiet a, out DM_ChiTiet b)
        {
            Guid nhom = Group(p, 2);
            Guid idA = Item(nhom, p + "A", "Thép tấm", "kg", out a);
            Guid idB = Item(nhom, p + "B", "Sơn chống gỉ", "lít", out b);
            Guid pn01 = db.AddVoucher(p + "-PN01", new DateTime(2022, 11, 10), "Lê Cường", "Nhập kho đầu kỳ");
            Line(pn01, 1, "152", "331", idA, null, 100, 1000000m);
            Line(pn01, 2, "152", "331", idB, null, 50, 1000000m);
            Line(db.AddVoucher(p + "-PN02", new DateTime(2022, 12, 20), "Lê Cường", "Nhập thép"), 1, "152", "331", idA, null, 40, 400000m);
            Line(db.AddVoucher(p + "-PX01", new DateTime(2023, 1, 5), "Trần Bình", "Xuất thép"), 1, "621", "152", null, idA, 120, 1200000m);
            Line(db.AddVoucher(p + "-PX02", new DateTime(2023, 1, 18), "Trần Bình", "Xuất sơn"), 1, "627", "152", null, idB, 30, 600000m);
            Line(db.AddVoucher(p + "-PX03", new DateTime(2023, 2, 3), "Trần Bình", "Ngoài kỳ"), 1, "627", "152", null, idB, 5, 100000m);
            return nhom;
        }

        private Guid Group(string ten, int typeId)
        {
            Guid id = Guid.NewGuid();
            db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN) VALUES (@p0, @p1, @p2)", id, typeId, ten);
            return id;
        }

        private Guid Item(Guid nhom, string ma, string ten, string dvt, out DM_ChiTiet item)
        {
            Guid id = Guid.NewGuid();
            db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN) VALUES (@p0, @p1, @p2, @p2, @p3)", id, nhom, ma, ten);
            // The item gets a row in both tables under one ID, and the unit is stored only in
            // DM_CHITIETVATTU. The returned DM_ChiTiet copies the code into MaAo, as the insert
            // does.
            db.Execute("INSERT INTO DM_CHITIETVATTU (ID, IDNHOM, MA, DVT) VALUES (@p0, @p1, @p2, @p3)", id, nhom, ma, dvt);
            item = new DM_ChiTiet { Ma = ma, MaAo = ma, Ten = ten };
            return id;
        }

        private void Line(Guid chungTu, int stt, string tkNo, string tkCo, Guid? no, Guid? co, decimal soLuong, decimal soTien)
        {
            db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN, IDCHITIETNO, IDCHITIETCO, SOLUONG, DONGIA) "
                       + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                       Guid.NewGuid(), chungTu, stt, tkNo, tkCo, soTien, no, co, soLuong, soLuong == 0 ? 0m : soTien / soLuong);
        }

        // The rows of a band: those whose cell col is text starting with the test's prefix.
        private static List<List<ICell>> Band(List<List<ICell>> rows, int col, string prefix)
        {
            // A row qualifies only when it is long enough and has a string cell at col whose text
            // starts with prefix, compared by ordinal. Numeric or missing cells never match.
            return rows.Where(r => r.Count > col && r[col] != null && r[col].CellType == CellType.String
                                   && r[col].StringCellValue.StartsWith(prefix, StringComparison.Ordinal)).ToList();
        }

        private static string[] Column(DataTable grid, string name)
        {
            // DBNull cells become "" through ToString, which Numbers then reads as null.
            return grid.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        // A grid column's cells as numbers (the grid keeps them as text in the current culture); null when empty.
        private static decimal?[] Numbers(DataTable grid, string name)
        {
            // "" becomes null. Any other text must parse as a decimal in the current culture, or
            // the test fails with an exception.
            return Column(grid, name).Select(s => s == "" ? (decimal?)null : decimal.Parse(s, CultureInfo.CurrentCulture)).ToArray();
        }
    }
}
