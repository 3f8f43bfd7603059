/*
 * Checks the trial balance, balance sheet, income statement and cash-flow workbooks from
 * ReportFunction against figures recomputed from the in-memory Data list. The constructor writes
 * three detail objects and one voucher per Data entry into the shared TestDatabase, once per
 * database path. Each test then renders a workbook and parses its numeric rows into a dictionary
 * keyed by account code or line code. It compares that dictionary with Moves, Net and Balance,
 * which sum Data by account prefix and date. A few hard-coded figures, traced in the comments
 * below, pin results without going through those helpers.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NPOI.SS.UserModel;
    using Xunit;

    public class BaoCaoTaiChinhTests : IClassFixture<TestDatabase>
    {
        /// <summary>
        /// The report period is March 2036. Data also holds postings before Start and one after
        /// End, so both cut-offs are exercised.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2036, 3, 1), End = new DateTime(2036, 3, 31);

        /// <summary>A small company's books: the prior year, January-February and March 2036, one line after March.
        /// K1, K2 customers and S1 supplier are detail objects on 131 / 331.</summary>
        private static readonly (DateTime D, string No, string Co, decimal T, string CtNo, string CtCo)[] Data =
        {
            (new DateTime(2035, 1, 5), "1121", "4111", 500000000m, null, null),
            (new DateTime(2035, 2, 1), "1561", "331", 200000000m, null, "S1"),
            (new DateTime(2035, 2, 1), "1331", "331", 20000000m, null, "S1"),
            (new DateTime(2035, 3, 10), "131", "5111", 100000000m, "K1", null),
            (new DateTime(2035, 3, 10), "131", "33311", 10000000m, "K1", null),
            (new DateTime(2035, 3, 10), "632", "1561", 60000000m, null, null),
            (new DateTime(2035, 3, 15), "1111", "1121", 50000000m, null, null),
            (new DateTime(2035, 3, 20), "6422", "1111", 8000000m, null, null),
            (new DateTime(2035, 4, 1), "2112", "1121", 120000000m, null, null),
            (new DateTime(2035, 6, 30), "331", "1121", 150000000m, "S1", null),
            (new DateTime(2035, 6, 30), "1121", "131", 110000000m, null, "K1"),
            (new DateTime(2035, 12, 31), "6424", "2141", 10000000m, null, null),
            (new DateTime(2036, 2, 10), "131", "5111", 30000000m, "K1", null),
            (new DateTime(2036, 2, 10), "131", "33311", 3000000m, "K1", null),
            (new DateTime(2036, 2, 10), "632", "1561", 18000000m, null, null),
            (new DateTime(2036, 3, 2), "1121", "4111", 100000000m, null, null),
            (new DateTime(2036, 3, 5), "1121", "131", 5000000m, null, "K2"),
            (new DateTime(2036, 3, 8), "1561", "331", 40000000m, null, "S1"),
            (new DateTime(2036, 3, 8), "1331", "331", 4000000m, null, "S1"),
            (new DateTime(2036, 3, 12), "131", "5111", 80000000m, "K1", null),
            (new DateTime(2036, 3, 12), "131", "33311", 8000000m, "K1", null),
            (new DateTime(2036, 3, 12), "632", "1561", 50000000m, null, null),
            (new DateTime(2036, 3, 20), "6421", "1111", 6000000m, null, null),
            (new DateTime(2036, 3, 20), "6411", "1111", 2000000m, null, null),
            (new DateTime(2036, 3, 31), "6424", "2141", 1000000m, null, null),
            (new DateTime(2036, 3, 31), "1111", "131", 20000000m, null, "K1"),
            (new DateTime(2036, 3, 31), "331", "1121", 30000000m, "S1", null),
            (new DateTime(2036, 4, 5), "6422", "1111", 999000m, null, null),
        };

        /// <summary>
        /// Holds the path of the database already seeded. It is static because xUnit builds a new
        /// instance for each test while the class fixture lives for the whole class. Seeding the
        /// same database twice would double every amount.
        /// </summary>
        private static string seeded;
        private readonly TestDatabase db;

        public BaoCaoTaiChinhTests(TestDatabase db)
        {
            this.db = db;
            if (seeded != db.Path)
            {
                // All three objects share one group with TYPEID 1. The group and DM_CHITIET rows
                // are inserted before the postings that reference their IDs.
                Guid nhom = Guid.NewGuid();
                db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN) VALUES (@p0, 1, 'Đối tác')", nhom);
                Dictionary<string, Guid> ct = new[] { "K1", "K2", "S1" }.ToDictionary(m => m, m => Guid.NewGuid());
                foreach (var c in ct)
                {
                    db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN) VALUES (@p0, @p1, @p2, @p2, @p2)", c.Value, nhom, c.Key);
                }
                int n = 0;
                foreach (var p in Data)
                {
                    // Each Data entry becomes its own voucher, numbered BC1, BC2 and so on and
                    // dated p.D, with a single line at STT 1. A null object code is passed as a
                    // null parameter; otherwise the code's ID from ct is used.
                    Guid v = db.AddVoucher("BC" + ++n, p.D, "", "");
                    db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN, IDCHITIETNO, IDCHITIETCO) VALUES (@p0, @p1, 1, @p2, @p3, @p4, @p5, @p6)",
                               Guid.NewGuid(), v, p.No, p.Co, p.T, p.CtNo == null ? (object)null : ct[p.CtNo], p.CtCo == null ? (object)null : ct[p.CtCo]);
                }
                seeded = db.Path;
            }
        }

        [Fact]
        public void BangCanDoiTaiKhoan_GivesEachAccountsColumnsAndBalancedTotals()
        {
            // Level 1 with true and "131,331": the test expects one row per three-digit account,
            // with 131 and 331 balances netted per detail object.
            var rows = TrialBalance(new ReportFunction().BangCanDoiTaiKhoan(Start, End, 1, true, "131,331"));

            // The expected keys are the sorted, distinct three-digit prefixes of every debit and
            // credit account in Data. An account with no March posting therefore still needs a
            // row.
            var accounts = Data.SelectMany(p => new[] { p.No.Substring(0, 3), p.Co.Substring(0, 3) }).Distinct().OrderBy(a => a);
            Assert.Equal(accounts, rows.Keys);
            DateTime yearStart = new DateTime(2036, 1, 1), after = End.AddDays(1);
            foreach (var row in rows)
            {
                bool perObject = row.Key == "131" || row.Key == "331";
                // Columns are opening debit/credit, then March debit, March credit,
                // January-to-March debit and credit, then closing debit/credit. Closings use the
                // day after End, so the April 5 line stays out.
                var expected = Balance(row.Key, Start, perObject)
                    .Concat(new[] { Moves(row.Key, Start, End, true), Moves(row.Key, Start, End, false), Moves(row.Key, yearStart, End, true), Moves(row.Key, yearStart, End, false) })
                    .Concat(Balance(row.Key, after, perObject));
                Assert.Equal(expected.Select(v => (double)v), row.Value.Take(8));
            }
            // K1 has 231M debited less 130M credited, a 101M debit. K2 has only the 5M receipt, a
            // 5M credit. Per-object netting keeps both sides rather than showing 96M.
            Assert.Equal(new[] { 101000000d, 5000000d }, rows["131"].Skip(6).Take(2));
            // c steps 0, 2, 4, 6, so each debit column total is compared with its credit column.
            for (int c = 0; c < 8; c += 2)
            {
                Assert.Equal(rows.Values.Sum(v => v[c]), rows.Values.Sum(v => v[c + 1]));
            }
        }

        [Fact]
        public void BangCanDoiTaiKhoan_NetsBalancesWithoutDualAccounts_ShowsTheLevelAsked_AndIsEmptyWithNoPostings()
        {
            var rows = TrialBalance(new ReportFunction().BangCanDoiTaiKhoan(Start, End, 2, false, "131,331"));

            // Netted as a whole, 131 closes at 101M - 5M = 96M debit. 331, which has only S1,
            // closes at 264M credited less 180M debited = 84M credit.
            Assert.Equal(new[] { 96000000d, 0d }, rows["131"].Skip(6).Take(2));
            Assert.Equal(new[] { 0d, 84000000d }, rows["331"].Skip(6).Take(2));
            // Column 8 is ISPARENT. At level 2 the parent 112 is still listed and flagged 1, while
            // its child 1121 is flagged 0.
            Assert.Equal(1d, rows["112"][8]);
            Assert.Equal(0d, rows["1121"][8]);
            Assert.Equal((double)Balance("1121", End.AddDays(1), false)[0], rows["1121"][6]);
            // Level 2 rolls 33311 up into its four-digit parent 3331.
            Assert.Contains("3331", rows.Keys);
            Assert.DoesNotContain("33311", rows.Keys);

            // A period with no postings yields an empty string, not a file name.
            Assert.Equal("", new ReportFunction().BangCanDoiTaiKhoan(new DateTime(2001, 1, 1), new DateTime(2001, 1, 31), 1, false, ""));
        }

        [Fact]
        public void BangCanKeToan_TotalAssetsEqualTotalCapital_AtThePeriodEndAndTheYearStart()
        {
            var lines = Statement(new ReportFunction().BangCanKeToan(Start, End));

            foreach (int col in new[] { 0, 1 })
            {
                // Column 0 is the end-of-March balance (postings before April 1). Column 1 is the
                // year-start balance (postings before January 1, 2036).
                DateTime before = col == 0 ? End.AddDays(1) : new DateTime(2036, 1, 1);
                decimal cash = Net("111", before) + Net("112", before);
                decimal fixedAssets = Net("211", before) + Net("214", before);
                // Receivables take only the debit side of 131 per object, which is K1. K2's credit
                // side goes to capital instead.
                decimal assets = cash + Balance("131", before, true)[0] + Net("133", before) + Net("156", before) + fixedAssets;
                // Profit is minus the net of every 5xx and 6xx account, because Data has no 911
                // closing postings.
                decimal profit = -Net("5", before) - Net("6", before);
                // Liability and equity accounts net to negative amounts, so 333 and 411 enter with
                // a minus. The credit sides of 331 and of K2 on 131 are added as positive amounts.
                decimal capital = Balance("131", before, true)[1] + Balance("331", before, true)[1] - Net("333", before) - Net("411", before) + profit;
                Assert.Equal((double)assets, lines["270"][col]);
                Assert.Equal((double)capital, lines["440"][col]);
                Assert.Equal((double)Net("214", before), lines["223"][col]);
                Assert.Equal((double)fixedAssets, lines["220"][col]);
                Assert.Equal((double)profit, lines["420"][col]);
                Assert.Equal((double)cash, lines["110"][col]);
            }
            Assert.Equal(lines["270"][0], lines["440"][0]);
            Assert.Equal(new[] { 101000000d, 5000000d }, new[] { lines["131"][0], lines["313"][0] });
        }

        [Fact]
        public void BangKetQuaHoatDongKinhDoanh_GivesThePeriodsProfitAndTheSamePeriodLastYear()
        {
            var lines = Statement(new ReportFunction().BangKetQuaHoatDongKinhDoanh(Start, End));

            foreach (int col in new[] { 0, 1 })
            {
                // Column 1 repeats the same March dates one year earlier.
                DateTime from = Start.AddYears(-col), to = End.AddYears(-col);
                decimal revenue = Moves("511", from, to, false), cost = Moves("632", from, to, true);
                decimal selling = Moves("641", from, to, true), admin = Moves("642", from, to, true);
                Assert.Equal((double)revenue, lines["01"][col]);
                Assert.Equal((double)(revenue - cost), lines["20"][col]);
                Assert.Equal((double)(revenue - cost - selling - admin), lines["30"][col]);
                Assert.Equal((double)(revenue - cost - selling - admin), lines["60"][col]);
            }
            // March 2036 gives 80M revenue - 50M cost - 2M selling - 7M admin (6421 and 6424) =
            // 21M. March 2035 gives 100M - 60M - 8M = 32M.
            Assert.Equal(new[] { 21000000d, 32000000d }, lines["60"]);
        }

        [Fact]
        public void LuuChuyenTienTe_NetFlowIsTheChangeInCash()
        {
            var lines = Statement(new ReportFunction().LuuChuyenTienTe(Start, End));

            foreach (int col in new[] { 0, 1 })
            {
                // Cash is 111, 112 and 113 combined. The opening balance counts postings before
                // Start; the closing balance counts postings through End.
                DateTime from = Start.AddYears(-col), after = End.AddYears(-col).AddDays(1);
                decimal opening = Net("111", from) + Net("112", from) + Net("113", from);
                decimal closing = Net("111", after) + Net("112", after) + Net("113", after);
                Assert.Equal((double)(closing - opening), lines["50"][col]);
                Assert.Equal((double)opening, lines["60"][col]);
                Assert.Equal((double)closing, lines["70"][col]);
            }
            // March 2036 collections are 5M from K2 into 1121 and 20M from K1 into 1111. The 2035
            // collection fell in June.
            Assert.Equal(new[] { 25000000d, 0d }, lines["01"]);
            // The March 2036 outflow is the 30M paid to S1 plus 6M and 2M of expenses from 1111.
            // March 2035 has only the 8M expense, because the 50M transfer from 1121 to 1111 stays
            // inside cash.
            Assert.Equal(new[] { -38000000d, -8000000d }, lines["02"]);
            // The 100M credited to 4111 on March 2 is the only capital receipt in either March.
            Assert.Equal(new[] { 100000000d, 0d }, lines["31"]);
        }

        /// <summary>The trial balance's band rows: account code to its eight amounts and ISPARENT.</summary>
        private static Dictionary<string, double[]> TrialBalance(string file)
        {
            // Band rows are those with more than ten cells and a number in column 2. Column 0
            // holds the account code and columns 2 to 10 hold the nine values. ToDictionary throws
            // if an account code repeats.
            return TestDatabase.ReadSheet(file).Where(r => r.Count > 10 && r[2] != null && r[2].CellType == CellType.Numeric)
                .ToDictionary(r => r[0].ToString(), r => r.Skip(2).Take(9).Select(c => c.NumericCellValue).ToArray());
        }

        /// <summary>A statement's lines: MASO to {SOCUOIKY, SODAUNAM}.</summary>
        internal static Dictionary<string, double[]> Statement(string file)
        {
            // Statement lines are rows with more than four cells and a number in column 3. Column
            // 1 holds the MASO, and a repeated MASO makes ToDictionary throw.
            return TestDatabase.ReadSheet(file).Where(r => r.Count > 4 && r[3] != null && r[3].CellType == CellType.Numeric)
                .ToDictionary(r => r[1].ToString(), r => new[] { r[3].NumericCellValue, r[4].NumericCellValue });
        }

        /// <summary>Debit (or credit) postings of the account and its sub-accounts in [from, to].</summary>
        private static decimal Moves(string account, DateTime from, DateTime to, bool debit)
        {
            // StartsWith makes this a prefix match, so "511" includes 5111 and "6" covers every
            // 6xx account. Both date bounds are inclusive.
            return Data.Where(p => p.D >= from && p.D <= to && (debit ? p.No : p.Co).StartsWith(account)).Sum(p => p.T);
        }

        /// <summary>Debit minus credit of the postings before the date.</summary>
        private static decimal Net(string account, DateTime before)
        {
            // Every Data date is at midnight, so an inclusive bound of the day before keeps
            // exactly the postings dated before `before`.
            return Moves(account, DateTime.MinValue, before.AddDays(-1), true) - Moves(account, DateTime.MinValue, before.AddDays(-1), false);
        }

        /// <summary>{debit, credit} balance before the date, netted as a whole or per detail object.</summary>
        private static decimal[] Balance(string account, DateTime before, bool perObject)
        {
            // Debit lines add under their debit object and credit lines subtract under their
            // credit object. Without perObject, and for lines with no object, amounts fall into
            // the empty-string group.
            var nets = Data.Where(p => p.D < before && p.No.StartsWith(account)).Select(p => new { Obj = p.CtNo, V = p.T })
                .Concat(Data.Where(p => p.D < before && p.Co.StartsWith(account)).Select(p => new { Obj = p.CtCo, V = -p.T }))
                .GroupBy(s => perObject ? s.Obj ?? "" : "").Select(g => g.Sum(s => s.V)).ToList();
            // Positive group nets go to the debit side and negative ones to the credit side. For
            // example, 131 before April 1 per object is K1 +101M and K2 -5M, giving {101M, 5M}; as
            // a whole it gives {96M, 0}.
            return new[] { nets.Sum(v => Math.Max(v, 0)), nets.Sum(v => Math.Max(-v, 0)) };
        }
    }
}
