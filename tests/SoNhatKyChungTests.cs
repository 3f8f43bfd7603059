/*
 * Checks the journal report SoNhatKyChung over one month. Lines inside the period are listed with
 * their voucher number in column 1 and their amount in column 6, a line dated the day after the
 * period is left out, and the "Cộng" row totals columns 6 and 7. A period with no vouchers yields
 * "" instead of a file path.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Linq;
    using Xunit;

    public class SoNhatKyChungTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;

        public SoNhatKyChungTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void SoNhatKyChung_WritesThePeriodsLinesAndTheirTotals()
        {
            Guid thu = db.AddVoucher("PT01", new DateTime(2024, 3, 4), "Trần Bình", "Thu tiền bán hàng");
            db.AddLine(thu, 1, "1111", "5111", 1500000m);
            db.AddLine(thu, 2, "1111", "33311", 150000m);
            Guid chi = db.AddVoucher("PC01", new DateTime(2024, 3, 31), "Lê Cường", "Chi mua văn phòng phẩm");
            db.AddLine(chi, 1, "6422", "1111", 320000m);
            // 1 April is the day after the period, so its 999,000 must not appear.
            Guid ngoai = db.AddVoucher("PC02", new DateTime(2024, 4, 1), "Lê Cường", "Ngoài kỳ");
            db.AddLine(ngoai, 1, "6422", "1111", 999000m);

            string file = new ReportFunction().SoNhatKyChung(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

            var rows = TestDatabase.ReadSheet(file);
            // Line rows are those with a voucher number starting with "P" in column 1 and a
            // numeric amount in column 6. The Count > 7 check keeps r[6] and r[7] in range.
            var lines = rows.Where(r => r.Count > 7 && r[1] != null && r[1].ToString().StartsWith("P") && r[6].CellType == NPOI.SS.UserModel.CellType.Numeric).ToList();
            Assert.Equal(new[] { "PT01", "PT01", "PC01" }, lines.Select(r => r[1].StringCellValue));
            Assert.Equal(new[] { 1500000d, 150000d, 320000d }, lines.Select(r => r[6].NumericCellValue));
            var total = rows.Single(r => r.Count > 7 && r[0] != null && r[0].ToString() == "Cộng");
            // 1,500,000 + 150,000 + 320,000 = 1,970,000, the same in both columns 6 and 7.
            Assert.Equal(1970000d, total[6].NumericCellValue);
            Assert.Equal(1970000d, total[7].NumericCellValue);
        }

        [Fact]
        public void SoNhatKyChung_WithNoVouchersInThePeriod_ReturnsEmpty()
        {
            Assert.Equal("", new ReportFunction().SoNhatKyChung(new DateTime(2019, 1, 1), new DateTime(2019, 1, 31)));
        }
    }
}
