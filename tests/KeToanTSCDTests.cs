/*
 * Checks the fixed-asset reports of ReportFunction against the shared TestDatabase fixture. Each
 * test books one story through Book under its own key and year, so its accounts, assets and
 * vouchers stay apart from the other tests' rows. It then reads the written sheet back and uses
 * Band to pick out the table under a header row. Nums turns chosen cells into numbers for the
 * asserts. Two tests change the static TheoDoiKhauHao setting and put it back in a finally block,
 * so later tests see the value they started with.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Daldadex.Common.Entity;
    using Daldadex.Common.Utils;
    using NPOI.SS.UserModel;
    using Xunit;

    /// <summary>
    /// The fixed-asset reports. Each test books the same story (Book) on its own accounts (cost 2112k,
    /// depreciation 2141k) and assets kA..kD over the years Y-2..Y, then reports the year Y:
    ///   kA bought 01/03/Y-1 for 120,000,000, 60 months: 2,000,000 a month from 03/Y-1;
    ///   kB bought 10/04/Y   for  36,000,000, 36 months: 1,000,000 a month from 04/Y (inside the period);
    ///   kC bought 05/01/Y-2 for  24,000,000, 12 months: 2,000,000 a month in Y-2 (fully depreciated);
    ///   kD bought 02/01/Y-1 for  12,000,000, 24 months:   500,000 a month 01/Y-1..05/Y, disposed of on 15/06/Y
    ///      (debit 2141k 8,500,000 and 811 3,500,000, credit 2112k, quantity 1).
    /// </summary>
    public class KeToanTSCDTests : IClassFixture<TestDatabase>
    {
        private readonly TestDatabase db;
        /// <summary>
        /// A fresh group per instance: xUnit builds a new class instance for each test, and the
        /// constructor inserts the group's row so that Asset can link to it.
        /// </summary>
        private readonly Guid nhom = Guid.NewGuid();

        public KeToanTSCDTests(TestDatabase db)
        {
            this.db = db;
            db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN) VALUES (@p0, 4, 'Tài sản cố định')", nhom);
        }

        [Fact]
        public void TheTaiSanCD_ShowsTheAssetsCostVouchersBesideItsDepreciationYearByYear()
        {
            Book("T1", 2031);
            var rf = new ReportFunction();
            string file = rf.TheTaiSanCD(new DateTime(2031, 1, 1), new DateTime(2031, 12, 31), "2112T1", "2141T1", Pick("T1A"));
            Assert.Contains(TestDatabase.ReadSheet(file), r => r.Any(c => c != null && c.ToString() == "Số hiệu TSCĐ: T1A"));
            var band = Band(file, "Số hiệu chứng từ");
            Assert.Equal(new[] { "MUAT1A", "" }, band.Select(r => r[0].ToString()));
            // A's first row is 2030, with ten months, 03..12, at 2,000,000 = 20,000,000. The
            // second row is 2031, with twelve months = 24,000,000, which brings the running total
            // to 44,000,000. Col 3 holds the cost only on the purchase row.
            Assert.Equal(new[] { 120000000d, 2030, 20000000, 20000000 }, Nums(band[0], 3, 4, 5, 6));
            Assert.Equal(new[] { 0d, 2031, 24000000, 44000000 }, Nums(band[1], 3, 4, 5, 6));

            // The disposal is a cost line of its own, with the cost taken off.
            band = Band(rf.TheTaiSanCD(new DateTime(2031, 1, 1), new DateTime(2031, 12, 31), "2112T1", "2141T1", Pick("T1D")), "Số hiệu chứng từ");
            Assert.Equal(new[] { "MUAT1D", "TLT1D" }, band.Select(r => r[0].ToString()));
            Assert.Equal(new[] { 12000000d, 2030, 6000000, 6000000 }, Nums(band[0], 3, 4, 5, 6));
            // D: 2030 gives 12 × 500,000 = 6,000,000. 2031 stops after May, 5 × 500,000 =
            // 2,500,000, so the running total reaches 8,500,000, the amount the disposal clears
            // from 2141T1.
            Assert.Equal(new[] { -12000000d, 2031, 2500000, 8500000 }, Nums(band[1], 3, 4, 5, 6));

            // Bought but not yet depreciated: the voucher alone, with year and depreciation 0.
            band = Band(rf.TheTaiSanCD(new DateTime(2031, 1, 1), new DateTime(2031, 4, 20), "2112T1", "2141T1", Pick("T1B")), "Số hiệu chứng từ");
            // B's April depreciation voucher is dated 30/04, after the 20/04 end, so no
            // depreciation falls in the period.
            Assert.Equal("MUAT1B", band.Single()[0].ToString());
            Assert.Equal(new[] { 36000000d, 0, 0, 0 }, Nums(band[0], 3, 4, 5, 6));

            // No asset picked: placeholders in the header and every asset's lines on one card.
            file = rf.TheTaiSanCD(new DateTime(2031, 1, 1), new DateTime(2031, 12, 31), "2112T1", "2141T1", new ArrayList());
            Assert.Contains(TestDatabase.ReadSheet(file), r => r.Any(c => c != null && c.ToString() == "Tên TSCĐ: ……………… "));
            band = Band(file, "Số hiệu chứng từ");
            Assert.Equal(5, band.Count);
            // The cost column nets to 120 + 36 + 24 + 12 − 12 = 180 million, and depreciation to
            // 44 + 9 + 24 + 8.5 = 85.5 million over the four assets.
            Assert.Equal(180000000d, band.Sum(r => r[3].NumericCellValue));
            Assert.Equal(85500000d, band.Sum(r => r[5].NumericCellValue));
        }

        [Fact]
        public void BangHaoMonTaiSanCD_ListsRateCostAndThePeriodsCharge()
        {
            Book("H2", 2032);
            var rf = new ReportFunction();
            DateTime tu = new DateTime(2032, 1, 1), den = new DateTime(2032, 12, 31);
            var band = Band(rf.BangHaoMonTaiSanCD(tu, den, "2112H2", "2141H2", new ArrayList()), "Mã TSCĐ");
            Assert.Equal(new[] { "H2A", "H2B", "H2C", "H2D" }, band.Select(r => r[0].ToString()));
            // The rates fit 1200 divided by the asset's months: 60 months gives 20, and 36 gives
            // 33 in this report. B's charge covers April to December, 9 × 1,000,000.
            Assert.Equal(new[] { 20d, 120000000, 24000000 }, Nums(band[0], 2, 3, 4));
            Assert.Equal(new[] { 33d, 36000000, 9000000 }, Nums(band[1], 2, 3, 4));
            // C was fully depreciated in 2030, so its charge for the year is 0 while its cost and
            // a rate of 100 remain.
            Assert.Equal(new[] { 100d, 24000000, 0 }, Nums(band[2], 2, 3, 4));
            // D, disposed of in June, shows cost and rate 0 but keeps its 2,500,000 charge for
            // January to May.
            Assert.Equal(new[] { 0d, 0, 2500000 }, Nums(band[3], 2, 3, 4));

            band = Band(rf.BangHaoMonTaiSanCD(tu, den, "2112H2", "2141H2", Pick("H2B")), "Mã TSCĐ");
            Assert.Equal("H2B", band.Single()[0].ToString());

            // Tracking depreciation: an asset whose cost is not above the period's charge is left out.
            int theoDoi = DaldadexStatic.Company.TheoDoiKhauHao;
            try
            {
                DaldadexStatic.Company.TheoDoiKhauHao = 1;
                band = Band(rf.BangHaoMonTaiSanCD(tu, den, "2112H2", "2141H2", new ArrayList()), "Mã TSCĐ");
                // Only D drops out, since its cost of 0 is not above 2,500,000. C stays because
                // its cost of 24,000,000 is above its charge of 0.
                Assert.Equal(new[] { "H2A", "H2B", "H2C" }, band.Select(r => r[0].ToString()));
            }
            finally
            {
                DaldadexStatic.Company.TheoDoiKhauHao = theoDoi;
            }
        }

        [Fact]
        public void BangKeTaiSanCD_ListsTheAssetsHeldWithAccumulatedDepreciationAndNetValue()
        {
            Book("K3", 2033);
            var rf = new ReportFunction();
            DateTime tu = new DateTime(2033, 1, 1), den = new DateTime(2033, 12, 31);
            var band = Band(rf.BangKeTaiSanCD(tu, den, "2112K3", "2141K3", new ArrayList()), "Mã TSCĐ");
            // D is absent because it is no longer held once it is disposed of in June 2033.
            Assert.Equal(new[] { "K3A", "K3B", "K3C" }, band.Select(r => r[0].ToString()));
            // For A, col 8 is depreciation to date, 20,000,000 + 24,000,000 = 44,000,000. Col 9 is
            // the year's 24,000,000, and col 10 is 120,000,000 − 44,000,000 = 76,000,000.
            Assert.Equal(new[] { 1d, 120000000, 44000000, 24000000, 76000000 }, Nums(band[0], 6, 7, 8, 9, 10));
            Assert.Equal(new[] { 1d, 36000000, 9000000, 9000000, 27000000 }, Nums(band[1], 6, 7, 8, 9, 10));
            Assert.Equal(new[] { 1d, 24000000, 24000000, 0, 0 }, Nums(band[2], 6, 7, 8, 9, 10));
            // These are the DM_CHITIETTAISAN values that Asset inserts for every asset.
            Assert.Equal(new[] { "Chiếc", "Việt Nam", "2020", "2021" }, new[] { 2, 3, 4, 5 }.Select(c => band[0][c].ToString()));

            band = Band(rf.BangKeTaiSanCD(tu, den, "2112K3", "2141K3", Pick("K3A")), "Mã TSCĐ");
            Assert.Equal("K3A", band.Single()[0].ToString());

            // Tracking depreciation: the fully depreciated asset is left out.
            int theoDoi = DaldadexStatic.Company.TheoDoiKhauHao;
            try
            {
                DaldadexStatic.Company.TheoDoiKhauHao = 1;
                band = Band(rf.BangKeTaiSanCD(tu, den, "2112K3", "2141K3", new ArrayList()), "Mã TSCĐ");
                Assert.Equal(new[] { "K3A", "K3B" }, band.Select(r => r[0].ToString()));
            }
            finally
            {
                DaldadexStatic.Company.TheoDoiKhauHao = theoDoi;
            }
        }

        [Fact]
        public void TangGiamTSCD_GivesOpeningIncreasesDecreasesAndClosing()
        {
            Book("G4", 2034);
            var rf = new ReportFunction();
            DateTime tu = new DateTime(2034, 1, 1), den = new DateTime(2034, 12, 31);
            var band = Band(rf.TangGiamTSCD(tu, den, "2112G4", "2141G4", new ArrayList()), "Mã TSCĐ");
            Assert.Equal(new[] { "G4A", "G4B", "G4C", "G4D" }, band.Select(r => r[0].ToString()));
            int[] cols = { 3, 4, 5, 6, 7, 8, 9, 10 };
            // The columns run in pairs of quantity and value: opening, increase, decrease,
            // closing. So closing = opening + increase − decrease, as for D: 1 + 0 − 1 = 0 and
            // 12,000,000 − 12,000,000 = 0.
            Assert.Equal(new[] { 1d, 120000000, 0, 0, 0, 0, 1, 120000000 }, Nums(band[0], cols));
            // B, bought on 10/04/2034 inside the period, has no opening figures and shows as an
            // increase.
            Assert.Equal(new[] { 0d, 0, 1, 36000000, 0, 0, 1, 36000000 }, Nums(band[1], cols));
            Assert.Equal(new[] { 1d, 24000000, 0, 0, 0, 0, 1, 24000000 }, Nums(band[2], cols));
            Assert.Equal(new[] { 1d, 12000000, 0, 0, 1, 12000000, 0, 0 }, Nums(band[3], cols));

            band = Band(rf.TangGiamTSCD(tu, den, "2112G4", "2141G4", Pick("G4D")), "Mã TSCĐ");
            Assert.Equal("G4D", band.Single()[0].ToString());
        }

        [Fact]
        public void So_TSCD_RegistersEachAssetHeldWithItsIncreaseDepreciationAndDecrease()
        {
            Book("S5", 2035);
            var rf = new ReportFunction();
            DateTime tu = new DateTime(2035, 1, 1), den = new DateTime(2035, 12, 31);
            var band = Band(rf.So_TSCD(tu, den, "2112S5", "2141S5", new ArrayList()), "Ghi tăng: số chứng từ");
            Assert.Equal(new[] { "S5A", "S5B", "S5C", "S5D" }, band.Select(r => r[2].ToString()));
            Assert.Equal(new[] { "MUAS5A", "MUAS5B", "MUAS5C", "MUAS5D" }, band.Select(r => r[0].ToString()));
            // A's purchase date, a year before the period, is read back as a date cell.
            Assert.Equal(new DateTime(2034, 3, 1), band[0][1].DateCellValue);
            Assert.Equal(new[] { 120000000d, 20, 24000000, 44000000, 0 }, Nums(band[0], 6, 7, 8, 9, 13));
            // B's rate is 1200 / 36, compared to two decimal places.
            Assert.Equal(33.33, band[1][7].NumericCellValue, 2);
            Assert.Equal(new[] { 36000000d, 9000000, 9000000, 0 }, Nums(band[1], 6, 8, 9, 13));
            Assert.Equal(new[] { 24000000d, 100, 0, 24000000, 0 }, Nums(band[2], 6, 7, 8, 9, 13));
            // D: rate 1200 / 24 = 50, the year's charge 5 × 500,000, depreciation to date 17 ×
            // 500,000 = 8,500,000, and its 12,000,000 cost in the decrease column.
            Assert.Equal(new[] { 12000000d, 50, 2500000, 8500000, 12000000 }, Nums(band[3], 6, 7, 8, 9, 13));
            // The decrease side of D's row names the disposal voucher, its date and the
            // description Book gives it.
            Assert.Equal(new[] { "TLS5D", "Thanh lý S5D" }, new[] { band[3][10].ToString(), band[3][12].ToString() });
            Assert.Equal(new DateTime(2035, 6, 15), band[3][11].DateCellValue);

            // The next year: the disposed asset is gone, the others are still held.
            band = Band(rf.So_TSCD(new DateTime(2036, 1, 1), new DateTime(2036, 12, 31), "2112S5", "2141S5", new ArrayList()), "Ghi tăng: số chứng từ");
            Assert.Equal(new[] { "S5A", "S5B", "S5C" }, band.Select(r => r[2].ToString()));

            band = Band(rf.So_TSCD(tu, den, "2112S5", "2141S5", Pick("S5D")), "Ghi tăng: số chứng từ");
            Assert.Equal("S5D", band.Single()[2].ToString());
        }

        [Fact]
        public void SoTheoDoi_TSCD_ListsThePeriodsIncreasesAndDecreases()
        {
            Book("D6", 2036);
            var rf = new ReportFunction();
            DateTime tu = new DateTime(2036, 1, 1), den = new DateTime(2036, 12, 31);
            var band = Band(rf.SoTheoDoi_TSCD(tu, den, "2112D6", "2141D6", new ArrayList()), "Số chứng từ");
            // Only vouchers dated in 2036 appear: B's purchase on 10/04 and D's disposal on 15/06.
            // The older purchases are left out.
            Assert.Equal(new[] { "MUAD6B", "TLD6D" }, band.Select(r => r[0].ToString()));
            Assert.Equal(new[] { "D6B", "D6D" }, band.Select(r => r[3].ToString()));
            Assert.Equal(new[] { 1d, 36000000, 36000000, 0, 0 }, Nums(band[0], 6, 7, 8, 9, 10));
            // The disposal value is the sum of both credits to 2112D6, 8,500,000 + 3,500,000 =
            // 12,000,000. The quantity of 1 comes from the first disposal line, since the second
            // carries 0.
            Assert.Equal(new[] { 0d, 0, 0, 1, 12000000 }, Nums(band[1], 6, 7, 8, 9, 10));

            string file = rf.SoTheoDoi_TSCD(tu, den, "2112D6", "2141D6", Pick("D6B"));
            // The header names the picked asset by Ten, which Pick builds the same way Asset does.
            Assert.Contains(TestDatabase.ReadSheet(file), r => r.Any(c => c != null && c.ToString() == "Tài sản: Tài sản D6B"));
            Assert.Equal("MUAD6B", Band(file, "Số chứng từ").Single()[0].ToString());
        }

        /// <summary>Books the story of the class summary for the key k and the year y.</summary>
        private void Book(string k, int y)
        {
            // Both accounts are third-level children of 2112 and 2141. MAAO joins the parent codes
            // and the new code with '^'.
            string tk = "2112" + k, hm = "2141" + k;
            db.Execute("INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES (@p0, @p0, '2112', 3, @p1, 'N')", tk, "211^2112^" + tk);
            db.Execute("INSERT INTO DM_TAIKHOAN (MA, TEN, CHA, CAP, MAAO, TINHCHAT) VALUES (@p0, @p0, '2141', 3, @p1, 'C')", hm, "214^2141^" + hm);
            Guid a = Asset(k + "A", 60), b = Asset(k + "B", 36), c = Asset(k + "C", 12), d = Asset(k + "D", 24);
            Buy(k + "A", new DateTime(y - 1, 3, 1), tk, 120000000m, a);
            Buy(k + "B", new DateTime(y, 4, 10), tk, 36000000m, b);
            Buy(k + "C", new DateTime(y - 2, 1, 5), tk, 24000000m, c);
            Buy(k + "D", new DateTime(y - 1, 1, 2), tk, 12000000m, d);
            // Books one voucher per month from January of y−2 to December of y, 36 in all, each
            // dated the month's last day. For m = 01/02/y, m.AddMonths(1).AddDays(-1) gives 28 or
            // 29 February.
            for (DateTime m = new DateTime(y - 2, 1, 1); m.Year <= y; m = m.AddMonths(1))
            {
                Guid kh = db.AddVoucher("KH" + k + m.ToString("yyMM"), m.AddMonths(1).AddDays(-1), "", "Khấu hao tháng");
                int stt = 0;
                if (m >= new DateTime(y - 1, 3, 1)) Line(kh, ++stt, "6424", hm, 2000000m, null, a, 0);
                if (m >= new DateTime(y, 4, 1)) Line(kh, ++stt, "6424", hm, 1000000m, null, b, 0);
                if (m.Year == y - 2) Line(kh, ++stt, "6424", hm, 2000000m, null, c, 0);
                // D runs for the 12 months of y−1 plus January to May of y: 17 × 500,000 =
                // 8,500,000, the depreciation the disposal clears.
                if (m.Year == y - 1 || (m.Year == y && m.Month <= 5)) Line(kh, ++stt, "6424", hm, 500000m, null, d, 0);
            }
            Guid tl = db.AddVoucher("TL" + k + "D", new DateTime(y, 6, 15), "", "Thanh lý " + k + "D");
            // Both detail sides point at D, and only this line carries quantity 1. The 811 line
            // adds the remaining 3,500,000, so the two credits to tk total D's 12,000,000 cost.
            Line(tl, 1, hm, tk, 8500000m, d, d, 1);
            Line(tl, 2, "811", tk, 3500000m, null, d, 0);
        }

        private Guid Asset(string ma, int thang)
        {
            Guid id = Guid.NewGuid();
            db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN) VALUES (@p0, @p1, @p2, @p2, @p3)", id, nhom, ma, "Tài sản " + ma);
            // GIATRITINHKHAUHAO receives the month count. The unit, origin and years are the same
            // for every asset.
            db.Execute("INSERT INTO DM_CHITIETTAISAN (ID, MA, TEN, MAAO, DVT, NOISANXUAT, NAMSANXUAT, NAMSUDUNG, GIATRITINHKHAUHAO) " +
                       "VALUES (@p0, @p1, @p2, @p1, 'Chiếc', 'Việt Nam', 2020, 2021, @p3)", id, ma, "Tài sản " + ma, thang);
            return id;
        }

        private void Buy(string ma, DateTime ngay, string tk, decimal tien, Guid ts)
        {
            // Debits the asset's cost account against 331, with the asset on the debit side and
            // quantity 1.
            Line(db.AddVoucher("MUA" + ma, ngay, "", "Mua " + ma), 1, tk, "331", tien, ts, null, 1);
        }

        private void Line(Guid ct, int stt, string tkNo, string tkCo, decimal tien, Guid? no, Guid? co, decimal soLuong)
        {
            db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN, IDCHITIETNO, IDCHITIETCO, SOLUONG) " +
                       "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", Guid.NewGuid(), ct, stt, tkNo, tkCo, tien, no, co, soLuong);
        }

        private static ArrayList Pick(string ma)
        {
            // Ten matches what Asset stores, so a header built from the pick reads like the stored
            // name.
            return new ArrayList { new DM_ChiTiet { Ma = ma, MaAo = ma, Ten = "Tài sản " + ma } };
        }

        /// <summary>The band rows of a written report: those after the header row starting with header, up to the first blank row.</summary>
        private static List<List<ICell>> Band(string file, string header)
        {
            var rows = TestDatabase.ReadSheet(file);
            // Only the first matching header counts, and the assert fails the test when no row
            // carries it.
            int h = rows.FindIndex(r => r.Count > 0 && r[0] != null && r[0].ToString() == header);
            Assert.True(h >= 0);
            // The band stops at the first row whose cells are all null or empty text, including a
            // row with no cells at all. A row with an empty first cell but numbers elsewhere, like
            // A's second year, stays in.
            return rows.Skip(h + 1).TakeWhile(r => r.Any(c => c != null && c.ToString() != "")).ToList();
        }

        private static double[] Nums(List<ICell> row, params int[] cols)
        {
            return cols.Select(c => row[c].NumericCellValue).ToArray();
        }
    }
}
