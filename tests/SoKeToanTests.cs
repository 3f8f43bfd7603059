namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NPOI.SS.UserModel;
    using Xunit;

    /// <summary>
    /// The ledger jobs (BC_SoKeToan). Each test keeps to its own accounts or detail group and year.
    /// </summary>
    public class SoKeToanTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;

        public SoKeToanTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void SoCai_TaiKhoan_WritesOpeningBalanceLinesAndClosingBalance()
        {
            Guid truoc = db.AddVoucher("SC-01", new DateTime(2021, 2, 10), "", "Góp vốn");
            db.AddLine(truoc, 1, "1121", "4111", 5000000m);
            Guid thu = db.AddVoucher("SC-02", new DateTime(2021, 3, 5), "", "Góp vốn ngoại tệ");
            db.AddLine(thu, 1, "1122", "4111", 2000000m);
            Guid chi = db.AddVoucher("SC-03", new DateTime(2021, 3, 20), "", "Trả phí");
            db.AddLine(chi, 1, "6422", "1121", 700000m);
            Guid sau = db.AddVoucher("SC-04", new DateTime(2021, 4, 2), "", "Ngoài kỳ");
            db.AddLine(sau, 1, "1121", "4111", 999m);

            var rows = TestDatabase.ReadSheet(new ReportFunction().SoCai_TaiKhoan(new DateTime(2021, 3, 1), new DateTime(2021, 3, 31), "112"));

            Assert.Equal(new[] { 5000000d, 0d }, Amounts(Row(rows, "Số dư đầu kỳ"), 5, 6));
            var lines = rows.Where(r => Text(r, 1).StartsWith("SC-")).ToList();
            Assert.Equal(new[] { "SC-02", "SC-03" }, lines.Select(r => Text(r, 1)));
            Assert.Equal(new[] { "4111", "6422" }, lines.Select(r => Text(r, 4)));
            Assert.Equal(new[] { 2000000d, 0d, 0d, 700000d }, lines.SelectMany(r => Amounts(r, 5, 6)));
            Assert.Equal(new[] { 6300000d, 0d }, Amounts(Row(rows, "Số dư cuối kỳ"), 5, 6));

            // An account with no postings at all has nothing to report.
            Assert.Equal("", new ReportFunction().SoCai_TaiKhoan(new DateTime(2021, 3, 1), new DateTime(2021, 3, 31), "1123"));
        }

        private static string Text(List<ICell> row, int i)
        {
            return i < row.Count && row[i] != null ? row[i].ToString() : "";
        }

        private static List<ICell> Row(List<List<ICell>> rows, string label)
        {
            return rows.Single(r => Text(r, 0) == label);
        }

        private static double[] Amounts(List<ICell> row, params int[] columns)
        {
            return columns.Select(i => i < row.Count && row[i] != null && row[i].CellType == CellType.Numeric ? row[i].NumericCellValue : 0d).ToArray();
        }
    }
}
