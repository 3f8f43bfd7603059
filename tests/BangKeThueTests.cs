/*
 * Checks the tax reports of ReportFunction and BC_BangKeThue end to end. Each test writes vouchers
 * and invoice lines through HoaDon and Dong into the shared TestDatabase, runs a report, and reads
 * the written sheet back as rows of cells. xUnit builds one TestDatabase for the whole class, so
 * the tests keep apart by using dates in different years, or by writing no data at all (2010). A
 * test that changes a DaldadexStatic setting puts it back in a finally block. Band, Total, Value
 * and Texts find cells by position or caption, so they depend on the template layouts.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using Daldadex.Common.Utils;
    using NPOI.SS.UserModel;
    using Xunit;

    public class BangKeThueTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;

        public BangKeThueTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void ToKhai_Thue_FillsTheReturnFromSalesPurchasesAndTheCarriedVat()
        {
            // The return's header takes its tax code and phone number from this DM_DONVI row, as
            // the [03] and [08] asserts expect.
            db.Execute("INSERT INTO DM_DONVI (ID, MA, TENDONVI, MASOTHUE, DIENTHOAI, EMAIL) VALUES (@p0, 'DV', 'Công ty Thử', '0109999999', '024 1111', 'a@b.example')", Guid.NewGuid());
            // February: input VAT 800,000, of which 300,000 offset against output VAT: 500,000 carried.
            Guid truoc = HoaDon("MV00", new DateTime(2016, 2, 10), "T00");
            Dong(truoc, "1561", "331", 8000000m, 10, "1331", "01");
            db.AddLine(truoc, 2, "1331", "331", 800000m);
            db.AddLine(truoc, 3, "33311", "1331", 300000m);
            // March sales at 10 %, 5 %, not subject to VAT, 0 %; one without an invoice number; one in April.
            Dong(HoaDon("BR01", new DateTime(2016, 3, 2), "S01"), "131", "5111", 1000000m, 10, "33311", "04");
            Dong(HoaDon("BR02", new DateTime(2016, 3, 3), "S02"), "131", "5111", 2000000m, 5, "33311", "03");
            Dong(HoaDon("BR03", new DateTime(2016, 3, 4), "S03"), "131", "5111", 500000m, 0, "33311", "01");
            Dong(HoaDon("BR04", new DateTime(2016, 3, 5), "S04"), "131", "5111", 300000m, 0, "33311", "02");
            // BR05 has no invoice number and BR06 falls in April, so neither reaches [32]; it
            // stays at BR01's 1,000,000.
            Dong(HoaDon("BR05", new DateTime(2016, 3, 6), ""), "131", "5111", 4000000m, 10, "33311", "04");
            Dong(HoaDon("BR06", new DateTime(2016, 4, 1), "S06"), "131", "5111", 9000000m, 10, "33311", "04");
            // March purchases: goods, a fixed asset (1332) and a '05' line the return leaves out.
            Dong(HoaDon("MV01", new DateTime(2016, 3, 7), "P01"), "1561", "331", 3000000m, 10, "1331", "01");
            // MV02, in group 05, is left out of [23] and [24], while the asset bought on 1332
            // counts in both. That gives [23] = 3,000,000 + 10,000,000 and [24] = 300,000 +
            // 1,000,000.
            Dong(HoaDon("MV02", new DateTime(2016, 3, 8), "P02"), "1561", "331", 1000000m, 10, "1331", "05");
            Dong(HoaDon("MV03", new DateTime(2016, 3, 9), "P03"), "2112", "331", 10000000m, 10, "1332", "01");
            int[] chiTieu = { 37, 38, 40, 42 };
            for (int i = 0; i < 4; i++)
            {
                // Stores March 2016 adjustments for codes 37, 38, 40 and 42; i = 0 to 3 gives
                // 11,000, 22,000, 33,000 and 44,000.
                db.Execute("INSERT INTO TB_TKTHUE (MACHITIEU, NAM, THANG, SOTIEN) VALUES (@p0, 2016, 3, @p1)", chiTieu[i], 11000m * (i + 1));
            }
            db.Execute("INSERT INTO TB_TKTHUE (MACHITIEU, NAM, THANG, SOTIEN) VALUES (37, 2016, 4, 999)");

            var rows = TestDatabase.ReadSheet(new ReportFunction().ToKhai_Thue(new DateTime(2016, 3, 1), new DateTime(2016, 3, 31)));

            // [22] is the February tax left after the offset: 800,000 − 300,000 = 500,000.
            Assert.Equal(800000d - 300000d, Value(rows, "[22]"));
            Assert.Equal(3000000d + 10000000d, Value(rows, "[23]"));
            Assert.Equal(300000d + 1000000d, Value(rows, "[24]"));
            Assert.Equal(500000d, Value(rows, "[26]"));
            Assert.Equal(300000d, Value(rows, "[29]"));
            Assert.Equal(2000000d, Value(rows, "[30]"));
            Assert.Equal(100000d, Value(rows, "[31]"));
            Assert.Equal(1000000d, Value(rows, "[32]"));
            Assert.Equal(100000d, Value(rows, "[33]"));
            Assert.Equal(new[] { 11000d, 22000d, 33000d, 44000d }, new[] { "[37]", "[38]", "[40]", "[42]" }.Select(c => Value(rows, c)));
            var texts = Texts(rows);
            Assert.Contains("[01] Kỳ tính thuế: Tháng 3 Năm 2016", texts);
            Assert.Contains("[03] Mã số thuế: 0109999999", texts);
            Assert.Contains("[08] Điện thoại: 024 1111", texts);

            // A period across a year end takes the adjustments of the months on both sides of it.
            db.Execute("INSERT INTO TB_TKTHUE (MACHITIEU, NAM, THANG, SOTIEN) VALUES (37, 2016, 12, 1000)");
            db.Execute("INSERT INTO TB_TKTHUE (MACHITIEU, NAM, THANG, SOTIEN) VALUES (37, 2017, 1, 2000)");
            // November 2016 to February 2017 takes in only the December and January rows; March's
            // 11,000 and April's 999 fall outside, so [37] = 1,000 + 2,000.
            rows = TestDatabase.ReadSheet(new ReportFunction().ToKhai_Thue(new DateTime(2016, 11, 1), new DateTime(2017, 2, 28)));
            Assert.Equal(1000d + 2000d, Value(rows, "[37]"));
        }

        [Fact]
        public void ToKhai_Thue_WithNoHistory_GivesZeros()
        {
            // No rows exist for 2010, so every figure is expected to be 0, and a
            // January-to-December period is titled with the year alone.
            var rows = TestDatabase.ReadSheet(new ReportFunction().ToKhai_Thue(new DateTime(2010, 1, 1), new DateTime(2010, 12, 31)));

            Assert.Equal(0d, Value(rows, "[22]"));
            Assert.Equal(0d, Value(rows, "[23]"));
            Assert.Equal(0d, Value(rows, "[32]"));
            Assert.Contains("[01] Kỳ tính thuế: Năm 2010", Texts(rows));
        }

        [Fact]
        public void BangKeHoaDonCT_HHDVBanRa_ListsTheSalesByCategoryWithTotals()
        {
            // Invoice A has two lines, 1,000,000 and 500,000, which are expected as one row of
            // 1,500,000 with 150,000 tax.
            Guid a = HoaDon("BR11", new DateTime(2020, 1, 5), "A");
            Dong(a, "131", "5111", 1000000m, 10, "33311", "04");
            Dong(a, "131", "5111", 500000m, 10, "33311", "04");
            Dong(HoaDon("BR12", new DateTime(2020, 1, 6), "B"), "131", "5111", 2000000m, 5, "33311", "03");
            Dong(HoaDon("BR13", new DateTime(2020, 1, 7), "C"), "131", "5111", 800000m, 0, "33311", "01");
            Dong(HoaDon("BR14", new DateTime(2020, 1, 8), "E"), "131", "5111", 600000m, 10, "33311", "05");
            // BR15 has no number and is listed only when the last argument is true. MV11 is a
            // purchase and BR16 falls in February, so neither appears in either run.
            Dong(HoaDon("BR15", new DateTime(2020, 1, 9), ""), "131", "5111", 400000m, 10, "33311", "04");
            Dong(HoaDon("MV11", new DateTime(2020, 1, 9), "M"), "1561", "331", 7000000m, 10, "1331", "01");
            Dong(HoaDon("BR16", new DateTime(2020, 2, 1), "F"), "131", "5111", 5000000m, 10, "33311", "04");
            ReportFunction report = new ReportFunction();

            var rows = TestDatabase.ReadSheet(report.BangKeHoaDonCT_HHDVBanRa(new DateTime(2020, 1, 1), new DateTime(2020, 1, 31), "3331", false));

            var lines = Band(rows);
            // Rows come out ordered by tax group (01, 03, 04, 05), which puts C, B, A, E in that
            // order. Column 4 holds the invoice number, column 9 the amount and column 11 the tax.
            Assert.Equal(new[] { "01", "03", "04", "05" }, lines.Select(r => r[0].StringCellValue));
            Assert.Equal(new[] { "C", "B", "A", "E" }, lines.Select(r => r[4].StringCellValue));
            Assert.Equal(new[] { 800000d, 2000000d, 1500000d, 600000d }, lines.Select(r => r[9].NumericCellValue));
            Assert.Equal(new[] { 0d, 100000d, 150000d, 60000d }, lines.Select(r => r[11].NumericCellValue));
            // Group 05 (E, 600,000) is listed but left out of both totals. Revenue is 800,000 +
            // 2,000,000 + 1,500,000 = 4,300,000 and tax is 100,000 + 150,000 = 250,000.
            Assert.Equal(800000d + 2000000d + 1500000d, Total(rows, "Tổng doanh thu"));
            Assert.Equal(100000d + 150000d, Total(rows, "Tổng thuế"));
            Assert.Equal(5, rows.Count(r => r.Count == 2 && r[1] != null && r[1].ToString().StartsWith("Hàng hóa")));

            // Asked to, the list also takes the invoice without a number.
            rows = TestDatabase.ReadSheet(report.BangKeHoaDonCT_HHDVBanRa(new DateTime(2020, 1, 1), new DateTime(2020, 1, 31), "3331", true));
            Assert.Equal(5, Band(rows).Count);
            // BR15 is in group 04, so unlike E it joins the totals.
            Assert.Equal(4300000d + 400000d, Total(rows, "Tổng doanh thu"));
            Assert.Equal(250000d + 40000d, Total(rows, "Tổng thuế"));
        }

        [Fact]
        public void BangKeHoaDonChungTu_MuaVao_ListsThePurchasesOfTheAccountWithTotals()
        {
            Dong(HoaDon("MV21", new DateTime(2021, 1, 5), "P1"), "1561", "331", 3000000m, 10, "1331", "01");
            Dong(HoaDon("MV22", new DateTime(2021, 1, 6), "P2"), "6427", "331", 1000000m, 10, "1331", "02");
            Dong(HoaDon("MV23", new DateTime(2021, 1, 7), "P3"), "1561", "331", 2000000m, 10, "1331", "05");
            Dong(HoaDon("MV24", new DateTime(2021, 1, 8), "P4"), "2112", "331", 5000000m, 10, "1332", "01");
            Dong(HoaDon("MV25", new DateTime(2021, 1, 9), ""), "1561", "331", 700000m, 10, "1331", "01");

            // Only lines whose tax account is 1331 are expected, so P4 on 1332 is left out. MV25
            // has no number and is left out because the last argument is false.
            var rows = TestDatabase.ReadSheet(new ReportFunction().BangKeHoaDonChungTu_MuaVao(new DateTime(2021, 1, 1), new DateTime(2021, 1, 31), "1331", false));

            var lines = Band(rows);
            Assert.Equal(new[] { "P1", "P2", "P3" }, lines.Select(r => r[4].StringCellValue));
            Assert.Equal(new[] { 3000000d, 1000000d, 2000000d }, lines.Select(r => r[9].NumericCellValue));
            // P3, in group 05, is listed but, as in the sales list, not totalled: 3,000,000 +
            // 1,000,000, with tax of 300,000 + 100,000.
            Assert.Equal(3000000d + 1000000d, Total(rows, "Tổng giá trị"));
            Assert.Equal(300000d + 100000d, Total(rows, "Tổng thuế"));
            Assert.Contains("Hàng hóa, dịch vụ dùng riêng cho sản xuất, kinh doanh chịu thuế GTGT đủ điều kiện khấu trừ thuế", Texts(rows));
        }

        [Fact]
        public void BangKeHoaDonChungTu_TSCDMuaVao_ListsTheFixedAssetsBought()
        {
            Guid nhom = Guid.NewGuid();
            Guid xe = Guid.NewGuid();
            // Creates a detail group holding the asset "Xe tải". The asset's ID goes on T1's line
            // as IDCHITIETNO, and column 8 of that row is expected to show the asset's name.
            db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN) VALUES (@p0, 4, 'Tài sản')", nhom);
            db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN) VALUES (@p0, @p1, 'TS01', 'TS01', 'Xe tải')", xe, nhom);
            Dong(HoaDon("TS31", new DateTime(2022, 1, 5), "T1"), "2113", "331", 50000000m, 10, "1332", "01", xe);
            Dong(HoaDon("TS32", new DateTime(2022, 1, 6), ""), "2112", "331", 20000000m, 10, "1332", "01");
            // Under the prefix "133", the goods line G1 on 1331 is still expected to stay off the
            // fixed-asset list. The unnumbered TS32 is listed because the last argument is true.
            Dong(HoaDon("MV33", new DateTime(2022, 1, 7), "G1"), "1561", "331", 3000000m, 10, "1331", "01");
            // DaldadexStatic.QD is process-wide. The test saves it and switches to QD 48 for the
            // header it checks, then restores it even if the report throws, so other tests keep
            // the original regime.
            int qd = DaldadexStatic.QD;
            DaldadexStatic.QD = QD.QD_48;
            List<List<ICell>> rows;
            try
            {
                rows = TestDatabase.ReadSheet(new ReportFunction().BangKeHoaDonChungTu_TSCDMuaVao(new DateTime(2022, 1, 1), new DateTime(2022, 1, 31), "133", true));
            }
            finally
            {
                DaldadexStatic.QD = qd;
            }

            var lines = Band(rows);
            // The unnumbered invoice shows an empty invoice-number cell. Columns 6, 9 and 11 hold
            // the account, the amount and its 10 % tax.
            Assert.Equal(new[] { "T1", "" }, lines.Select(r => r[2].StringCellValue));
            Assert.Equal(new[] { "2113", "2112" }, lines.Select(r => r[6].StringCellValue));
            Assert.Equal("Xe tải", lines[0][8].StringCellValue);
            Assert.Equal(new[] { 50000000d, 20000000d }, lines.Select(r => r[9].NumericCellValue));
            Assert.Equal(new[] { 5000000d, 2000000d }, lines.Select(r => r[11].NumericCellValue));
            Assert.Contains("(Ban hành theo Quyết định số 48/2006/QĐ-BTC)", Texts(rows));
        }

        [Fact]
        public void BangKeVATRa_BangKeVATVao_TakeUnnumberedInvoicesOnlyWhenTheStoredSettingSays()
        {
            Dong(HoaDon("BR41", new DateTime(2023, 1, 5), "S1"), "131", "5111", 1000000m, 10, "33311", "04");
            Dong(HoaDon("BR42", new DateTime(2023, 1, 6), ""), "131", "5111", 300000m, 10, "33311", "04");
            Dong(HoaDon("MV41", new DateTime(2023, 1, 7), "P1"), "1561", "331", 2000000m, 10, "1331", "01");
            Dong(HoaDon("MV42", new DateTime(2023, 1, 8), ""), "1561", "331", 400000m, 10, "1331", "01");
            BC_BangKeThue thue = new BC_BangKeThue();
            DateTime tu = new DateTime(2023, 1, 1), den = new DateTime(2023, 1, 31);

            // InfoForm.xml stores 0 for both forms; inKhiCoSoHD does not count.
            Assert.Equal(1000000m, Sum(thue.BangKeVATRa(tu, den, "333", true)));
            Assert.Equal(2000000m, Sum(thue.BangKeVATVao(tu, den, "133", true)));
            WithSettings("1", "0", () =>
            {
                // A sales setting of 1 brings in BR42's 300,000 but leaves the purchase list
                // alone, because its setting is still 0.
                Assert.Equal(1000000m + 300000m, Sum(thue.BangKeVATRa(tu, den, "333", false)));
                Assert.Equal(2000000m, Sum(thue.BangKeVATVao(tu, den, "133", false)));
            });
            // The purchase setting on its own adds MV42's 400,000.
            WithSettings("0", "1", () => Assert.Equal(2000000m + 400000m, Sum(thue.BangKeVATVao(tu, den, "133", false))));
        }

        [Fact]
        public void GetElement_GivesTheStoredSettingAndNullForAnAbsentForm()
        {
            BC_BangKeThue thue = new BC_BangKeThue();

            // Reads the file pathInfoForm names when the test starts, which stores 0 for this
            // form. A form name the file does not contain gives null, not an exception.
            Assert.Equal("0", thue.GetElement("TaxCondition_ACR04R013", "cbHoaDon"));
            Assert.Null(thue.GetElement("TaxCondition_KhongCo", "cbHoaDon"));
            WithSettings("1", "0", () => Assert.Equal("1", thue.GetElement("TaxCondition_ACR04R013", "cbHoaDon")));
        }

        [Fact]
        public void KyBaoCao_GivesTheMonthTheYearOrTheRange()
        {
            BC_BangKeThue thue = new BC_BangKeThue();
            DateTime tu = new DateTime(2023, 3, 1), den = new DateTime(2024, 3, 31);

            // February 2024 has 29 days, so 1 to 29 February is a whole month.
            Assert.Equal("Tháng 2 Năm 2024", thue.KyBaoCao(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)));
            Assert.Equal("Năm 2024", thue.KyBaoCao(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
            // A range that is neither a whole month nor a whole year is printed with
            // ToShortDateString, which depends on the current culture. The expected text is built
            // with the same call, so the test holds in any culture.
            Assert.Equal("Từ ngày " + tu.ToShortDateString() + " Đến ngày " + den.ToShortDateString(), thue.KyBaoCao(tu, den));
        }

        /// <summary>A voucher with an invoice (no number when soHoaDon is ""), the partner named after the number.</summary>
        private Guid HoaDon(string soChungTu, DateTime ngay, string soHoaDon)
        {
            Guid id = db.AddVoucher(soChungTu, ngay, "", "Hóa đơn " + soChungTu);
            db.Execute("UPDATE TB_CHUNGTU SET MAUSOHOADON = '01GTKT0/001', KYHIEU = 'AA/24E', SOHOADON = @p1, NGAYHOADON = NGAYCHUNGTU, DONVI = @p1, MASOTHUE = '0100000001' WHERE ID = @p0", id, soHoaDon);
            return id;
        }

        /// <summary>A line of goods or services at a VAT rate (%), its tax worked out from the rate.</summary>
        private void Dong(Guid idChungTu, string tkNo, string tkCo, decimal soTien, decimal thueSuat, string tkThue, string nhom, Guid? idChiTietNo = null)
        {
            // TIENTHUE is worked out here, not passed in: 1,000,000 at rate 10 gives 100,000, and
            // rate 0 gives 0.
            db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, TKNO, TKCO, SOTIEN, THUESUAT, TIENTHUE, TKTHUE, MANHOMTHUE, IDCHITIETNO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                       Guid.NewGuid(), idChungTu, tkNo, tkCo, soTien, thueSuat, soTien * thueSuat / 100, tkThue, nhom, idChiTietNo);
        }

        /// <summary>Runs action with a settings file storing the two forms' cbHoaDon values.</summary>
        private static void WithSettings(string banRa, string muaVao, Action action)
        {
            string saved = DaldadexStatic.pathInfoForm;
            // A GUID file name in the temp folder keeps separate runs from overwriting each
            // other's settings.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // The first form (ACR04R013) gets banRa and the second (ACR04R011) gets muaVao. In the
            // tests above, these steer the sales list and the purchase list respectively.
            File.WriteAllText(file, "<Daldadex><form name=\"TaxCondition_ACR04R013\"><cbHoaDon>" + banRa + "</cbHoaDon></form>"
                                    + "<form name=\"TaxCondition_ACR04R011\"><cbHoaDon>" + muaVao + "</cbHoaDon></form></Daldadex>");
            DaldadexStatic.pathInfoForm = file;
            try
            {
                action();
            }
            finally
            {
                // Restoring the path and deleting the file in finally means a failed assertion
                // inside action leaves neither the static pointing at a deleted file nor the file
                // behind.
                DaldadexStatic.pathInfoForm = saved;
                File.Delete(file);
            }
        }

        private static decimal Sum(DataTable table)
        {
            // The cast needs every SOTIENVIETNAM value to be a boxed decimal, so a DBNull or
            // another numeric type throws InvalidCastException. An empty table sums to 0.
            return table.Rows.Cast<DataRow>().Sum(r => (decimal)r["SOTIENVIETNAM"]);
        }

        /// <summary>The invoice rows of a list: twelve cells, the last one a number.</summary>
        private static List<List<ICell>> Band(List<List<ICell>> rows)
        {
            // Total rows have ten cells, so the Count >= 12 check keeps them out.
            return rows.Where(r => r.Count >= 12 && r[11] != null && r[11].CellType == CellType.Numeric).ToList();
        }

        private static double Total(List<List<ICell>> rows, string caption)
        {
            // Single throws unless exactly one ten-cell row starts with the caption. The total is
            // read from column 9, the same column as the invoice rows' amount.
            return rows.Single(r => r.Count == 10 && r[0] != null && r[0].ToString().StartsWith(caption))[9].NumericCellValue;
        }

        /// <summary>The number next to the return's line code, e.g. "[22]".</summary>
        private static double Value(List<List<ICell>> rows, string code)
        {
            foreach (var r in rows)
            {
                for (int c = 0; c + 1 < r.Count; c++)
                {
                    if (r[c] != null && r[c].CellType == CellType.String && r[c].StringCellValue == code)
                    {
                        // The number is read from the cell just right of the code, such as the
                        // cell after "[22]". A missing code throws, with the code as the message.
                        return r[c + 1].NumericCellValue;
                    }
                }
            }
            throw new InvalidOperationException(code);
        }

        private static List<string> Texts(List<List<ICell>> rows)
        {
            // Collects every string cell of the sheet in row order, so Contains checks whole cell
            // texts, not parts of them.
            return rows.SelectMany(r => r).Where(c => c != null && c.CellType == CellType.String).Select(c => c.StringCellValue).ToList();
        }
    }
}
