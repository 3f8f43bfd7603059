/*
 * Checks ReportFunction.PhieuChungTu, which prints the selected vouchers into one workbook with
 * one sheet for each requested voucher kind. Each test builds vouchers with Vouchers, Item and
 * Line and passes their ids to Print in the Hashtable shape the method takes. Sheets then reads
 * every sheet back into arrays of doubles and strings. Rows picks one voucher's rows by number:
 * its header row comes first, followed by its item or contra-account lines. Item codes and the
 * store name carry the test's year, so the catalogue entries added by each test differ.
 */
namespace Daldadex.Reporting.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Daldadex.Common.Entity;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using Xunit;

    public class PhieuChungTuTests : IClassFixture<TestDatabase>
    {
        /// <summary>
        /// Shared by every test in the class, so catalogue rows from earlier tests remain in the
        /// database.
        /// </summary>
        private readonly TestDatabase db;

        public PhieuChungTuTests(TestDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void PhieuChungTu_Receipts_ListEachReceiptWithItsOwnAmountInWords()
        {
            List<Guid> vouchers = Vouchers(2030);

            // ACR01_1 selects receipts, so only PT01 and PT02 are printed.
            string file = Print(vouchers, "ACR01_1");

            Assert.True(File.Exists(file));
            Assert.EndsWith(".xls", file);
            var sheets = Sheets(file);
            Assert.Equal(new[] { "PhieuThu" }, sheets.Keys);
            var pt01 = Rows(sheets["PhieuThu"], "PT01");
            var pt02 = Rows(sheets["PhieuThu"], "PT02");
            // The header row holds the number, then the day, month and year as numbers, then the
            // person.
            Assert.Equal(new object[] { "PT01", 4d, 3d, 2030d, "Trần An" }, pt01[0].Take(5));
            // Column 7 holds the amount as text in the "0,0" format of the current culture; column
            // 8 holds the amount in words.
            Assert.Equal(string.Format("{0:0,0}", 1250000m), pt01[0][7]);
            Assert.Equal("Một triệu hai trăm năm mươi nghìn đồng", pt01[0][8]);
            Assert.Equal(string.Format("{0:0,0}", 330000m), pt02[0][7]);
            Assert.Equal("Ba trăm ba mươi nghìn đồng", pt02[0][8]);
            // The contra accounts of each receipt.
            Assert.Equal(new object[] { "PT01", "131", 1250000d }, pt01[1]);
            Assert.Equal(new[] { "33311|30000", "5111|300000" }, pt02.Skip(1).Select(r => r[1] + "|" + r[2]));
        }

        [Fact]
        public void PhieuChungTu_GoodsReceipt_ListsItsItemLinesAndTotal()
        {
            List<Guid> vouchers = Vouchers(2031);

            var sheets = Sheets(Print(vouchers, "ACR01_4"));

            Assert.Equal(new[] { "PhieuNhapKho" }, sheets.Keys);
            var pnk = Rows(sheets["PhieuNhapKho"], "PNK01");
            // The header plus two item lines. The VAT line on 1331 has no item, so it gets no row.
            Assert.Equal(3, pnk.Count);
            // Header columns 5, 7, 9, 10 and 11 hold the unit, the invoice number, the store name,
            // then the debit and credit accounts.
            Assert.Equal(new object[] { "Bình An", "HD001", "Kho chính 2031", "1561", "331" }, new[] { 5, 7, 9, 10, 11 }.Select(c => pnk[0][c]));
            // 450,000 + 100,000 from the item lines is 550,000, without the 55,000 VAT line.
            Assert.Equal("Năm trăm năm mươi nghìn đồng", pnk[0][13]);
            // Item line: number, code, name, unit, quantity, price and amount; 10 × 45,000 =
            // 450,000.
            Assert.Equal(new object[] { "PNK01", "A2031", "Giấy A4", "Ram", 10d, 45000d, 450000d }, pnk[1]);
            Assert.Equal(new object[] { "PNK01", "B2031", "Bút bi", "Hộp", 4d, 25000d, 100000d }, pnk[2]);
        }

        [Fact]
        public void PhieuChungTu_KindNoneOfTheVouchersHas_PrintsThemAllAsAccountingVouchers()
        {
            List<Guid> vouchers = Vouchers(2032);

            // ACR01_3 selects the accounting-voucher sheet, and every selected voucher is printed
            // on it whatever its kind.
            var sheets = Sheets(Print(vouchers, "ACR01_3"));

            Assert.Equal(new[] { "ChungTuKeToan" }, sheets.Keys);
            var rows = sheets["ChungTuKeToan"];
            // Header rows are told apart as rows wider than eight cells that have a two-character
            // text in column 1.
            var headers = rows.Where(r => r.Length > 8 && r[1] is string && ((string)r[1]).Length == 2).ToList();
            Assert.Equal(new[] { "PC01", "PT01", "PNK01", "PT02", "PKT01" }, headers.Select(r => r[0]));
            // Column 7 is text and any spaces are removed before parsing. PNK01 totals 605,000 =
            // 450,000 + 100,000 + 55,000, with the VAT line included here.
            Assert.Equal(new[] { 320000m, 1250000m, 605000m, 330000m, 5000000m }, headers.Select(r => decimal.Parse(((string)r[7]).Replace(" ", ""))));
            Assert.Equal("Sáu trăm linh năm nghìn đồng", headers[2][8]);
            // Account lines are four cells wide with a number in column 3, and read as
            // debit/credit amount.
            var lines = rows.Where(r => r.Length == 4 && r[3] is double).Select(r => r[0] + "/" + r[1] + " " + r[3]).ToList();
            // All lines of every voucher appear in selection order. PT02's lines keep their line
            // order here, 5111 before 33311.
            Assert.Equal(new[] { "6422/1111 320000", "1111/131 1250000", "1561/331 450000", "1561/331 100000", "1331/331 55000",
                                 "1111/5111 300000", "1111/33311 30000", "642/334 5000000" }, lines);
        }

        [Fact]
        public void PhieuChungTu_EveryKindAsked_PrintsEachKindOnItsOwnSheet()
        {
            List<Guid> vouchers = Vouchers(2033);
            Guid unc = db.AddVoucher("UNC01", new DateTime(2033, 3, 6), "Công ty Bình An", "Trả nợ qua ngân hàng");
            db.AddLine(unc, 1, "331", "1121", 2000000m);
            Guid pxk = db.AddVoucher("PXK01", new DateTime(2033, 3, 7), "Lê Cường", "Xuất dùng");
            // An issue puts the item on the credit side; 3 × 45,000 = 135,000.
            Line(pxk, 1, "6422", "1561", 3, 45000m, null, Item("C2033", "Giấy in"));
            vouchers.Add(unc);
            vouchers.Add(pxk);

            var sheets = Sheets(Print(vouchers, "ACR01_1", "ACR01_2", "ACR01_3", "ACR01_4", "ACR01_5"));

            // The sheets come back in the order of the requested codes.
            Assert.Equal(new[] { "PhieuThu", "PhieuChi", "UyNhiemChi", "PhieuNhapKho", "PhieuXuatKho" }, sheets.Keys);
            var pc = Rows(sheets["PhieuChi"], "PC01");
            // For a payment the contra line shows the debit account 6422, where a receipt shows
            // the credit side.
            Assert.Equal(new object[] { "Ba trăm hai mươi nghìn đồng", "PC01", "6422", 320000d }, new[] { pc[0][8], pc[1][0], pc[1][1], pc[1][2] });
            var uyNhiem = Rows(sheets["UyNhiemChi"], "UNC01").Single();
            // The transfer order has a single row with no line rows. The payee is in column 4, the
            // formatted amount in 7 and the words in 8.
            Assert.Equal(new object[] { "Công ty Bình An", string.Format("{0:0,0}", 2000000m), "Hai triệu đồng" }, new[] { uyNhiem[4], uyNhiem[7], uyNhiem[8] });
            var pxkRows = Rows(sheets["PhieuXuatKho"], "PXK01");
            // Header columns 7 and 8 give the credit then the debit account, and column 10 the
            // amount in words.
            Assert.Equal(new object[] { "1561", "6422", "Một trăm ba mươi lăm nghìn đồng" }, new[] { pxkRows[0][7], pxkRows[0][8], pxkRows[0][10] });
            Assert.Equal(new object[] { "PXK01", "C2033", "Giấy in", "Ram", 3d, 45000d, 135000d }, pxkRows[1]);
        }

        [Fact]
        public void PhieuChungTu_TwoEqualLines_CountInTheItemLinesAndTheTotals()
        {
            Guid item = Item("D2034", "Mực in");
            Guid pnk = db.AddVoucher("PNK02", new DateTime(2034, 3, 5), "Lê Cường", "Nhập hai lô");
            Line(pnk, 1, "1561", "331", 10, 50000m, item, null);
            Line(pnk, 2, "1561", "331", 10, 50000m, item, null);
            Guid pxk = db.AddVoucher("PXK02", new DateTime(2034, 3, 6), "Lê Cường", "Xuất hai lần");
            Line(pxk, 1, "6422", "1561", 2, 50000m, null, item);
            Line(pxk, 2, "6422", "1561", 2, 50000m, null, item);
            Guid pkt = db.AddVoucher("PKT02", new DateTime(2034, 3, 31), "", "Lương hai bộ phận");
            db.AddLine(pkt, 1, "642", "334", 5000000m);
            db.AddLine(pkt, 2, "642", "334", 5000000m);

            var sheets = Sheets(Print(new[] { pnk, pxk }, "ACR01_4", "ACR01_5"));

            var pnkRows = Rows(sheets["PhieuNhapKho"], "PNK02");
            // Both lines count: 2 × 10 × 50,000 = 1,000,000.
            Assert.Equal("Một triệu đồng", pnkRows[0][13]);
            object[] pnkLine = { "PNK02", "D2034", "Mực in", "Ram", 10d, 50000d, 500000d };
            // The two equal lines print as two identical rows and are not merged.
            Assert.Equal(new[] { pnkLine, pnkLine }, pnkRows.Skip(1));
            var pxkRows = Rows(sheets["PhieuXuatKho"], "PXK02");
            // 2 × 2 × 50,000 = 200,000.
            Assert.Equal("Hai trăm nghìn đồng", pxkRows[0][10]);
            object[] pxkLine = { "PXK02", "D2034", "Mực in", "Ram", 2d, 50000d, 100000d };
            Assert.Equal(new[] { pxkLine, pxkLine }, pxkRows.Skip(1));
            // A separate print with PKT02 alone, checking that both equal 5,000,000 lines add up
            // on the accounting voucher.
            var ctkt = Rows(Sheets(Print(new[] { pkt }, "ACR01_3"))["ChungTuKeToan"], "PKT02").Single();
            Assert.Equal(new object[] { 2 * 5000000m, "Mười triệu đồng" }, new object[] { decimal.Parse(((string)ctkt[7]).Replace(" ", "")), ctkt[8] });
        }

        /// <summary>
        /// Two cash receipts of different amounts, a cash payment, a goods receipt of two item lines
        /// and a VAT line, and a payroll voucher, all in March of the year.
        /// </summary>
        private List<Guid> Vouchers(int year)
        {
            Guid pt01 = db.AddVoucher("PT01", new DateTime(year, 3, 4), "Trần An", "Thu nợ");
            db.AddLine(pt01, 1, "1111", "131", 1250000m);
            Guid pc01 = db.AddVoucher("PC01", new DateTime(year, 3, 4), "Lê Cường", "Mua văn phòng phẩm");
            db.AddLine(pc01, 1, "6422", "1111", 320000m);
            Guid pnk01 = db.AddVoucher("PNK01", new DateTime(year, 3, 5), "Lê Văn Cường", "Nhập hàng mua");
            // The store is also created through Item, and its id is stored as the voucher's IDKHO.
            Guid kho = Item("K" + year, "Kho chính " + year);
            db.Execute("UPDATE TB_CHUNGTU SET DONVI = 'Bình An', SOHOADON = 'HD001', IDKHO = @p1 WHERE ID = @p0", pnk01, kho);
            Line(pnk01, 1, "1561", "331", 10, 45000m, Item("A" + year, "Giấy A4"), null);
            // Overrides the default unit "Ram" with "Hộp".
            Line(pnk01, 2, "1561", "331", 4, 25000m, Item("B" + year, "Bút bi", "Hộp"), null);
            // A VAT line with no item, quantity or price.
            db.AddLine(pnk01, 3, "1331", "331", 55000m);
            Guid pt02 = db.AddVoucher("PT02", new DateTime(year, 3, 6), "Phạm Đức", "Bán lẻ");
            db.AddLine(pt02, 1, "1111", "5111", 300000m);
            // Second line of PT02, against the VAT account 33311.
            db.AddLine(pt02, 2, "1111", "33311", 30000m);
            Guid pkt01 = db.AddVoucher("PKT01", new DateTime(year, 3, 31), "", "Tiền lương tháng 3");
            db.AddLine(pkt01, 1, "642", "334", 5000000m);
            return new List<Guid> { pt01, pc01, pnk01, pt02, pkt01 };
        }

        private Guid Item(string ma, string ten, string dvt = "Ram")
        {
            // One id serves both the catalogue entry and its material entry; the group is named
            // after the code.
            Guid nhom = Guid.NewGuid(), id = Guid.NewGuid();
            db.Execute("INSERT INTO DMS_NHOMCHITIET (ID, TYPEID, TEN) VALUES (@p0, 2, @p1)", nhom, ma);
            db.Execute("INSERT INTO DM_CHITIET (ID, IDNHOM, MA, MAAO, TEN) VALUES (@p0, @p1, @p2, @p2, @p3)", id, nhom, ma, ten);
            // Same id and group as the catalogue row, with the unit added.
            db.Execute("INSERT INTO DM_CHITIETVATTU (ID, IDNHOM, MA, DVT) VALUES (@p0, @p1, @p2, @p3)", id, nhom, ma, dvt);
            return id;
        }

        private void Line(Guid voucher, int stt, string tkNo, string tkCo, decimal soLuong, decimal donGia, Guid? itemNo, Guid? itemCo)
        {
            // SOTIEN is quantity × price, for example 10 × 45,000 = 450,000. An item id that is
            // not given is passed as null.
            db.Execute("INSERT INTO TB_CHUNGTUCHITIET (ID, IDCHUNGTU, STT, TKNO, TKCO, SOTIEN, SOLUONG, DONGIA, IDCHITIETNO, IDCHITIETCO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                       Guid.NewGuid(), voucher, stt, tkNo, tkCo, soLuong * donGia, soLuong, donGia, itemNo, itemCo);
        }

        /// <summary>Prints the vouchers as a caller does: the selected vouchers as keys, each with the code list.</summary>
        private static string Print(IEnumerable<Guid> vouchers, params string[] codes)
        {
            // Each key is a TB_ChungTu carrying only its ID, and every key shares the same
            // ArrayList of codes.
            Hashtable selected = new Hashtable();
            ArrayList list = new ArrayList(codes);
            foreach (Guid id in vouchers)
            {
                selected.Add(new TB_ChungTu { IDChungTu = id }, list);
            }
            return new ReportFunction().PhieuChungTu(selected);
        }

        /// <summary>The rows whose first cell is the voucher number, in sheet order.</summary>
        private static List<object[]> Rows(List<object[]> sheet, string soChungTu)
        {
            // For numeric cells r[0] as string is null, so such cells never match a number.
            return sheet.Where(r => r.Length > 0 && (r[0] as string) == soChungTu).ToList();
        }

        /// <summary>Every sheet of the written workbook by name: its rows, numbers as double, other cells as text.</summary>
        private static Dictionary<string, List<object[]>> Sheets(string file)
        {
            var sheets = new Dictionary<string, List<object[]>>();
            using (FileStream stream = File.OpenRead(file))
            {
                IWorkbook book = new XSSFWorkbook(stream);
                for (int i = 0; i < book.NumberOfSheets; i++)
                {
                    ISheet sheet = book.GetSheetAt(i);
                    // Missing rows become empty arrays and missing cells empty strings, which
                    // keeps column indexes aligned. NPOI reports LastCellNum as -1 for a row
                    // without cells, and Math.Max turns that into 0.
                    sheets[sheet.SheetName] = Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r))
                        .Select(row => row == null ? new object[0] : Enumerable.Range(0, Math.Max(0, (int)row.LastCellNum)).Select(c => row.GetCell(c))
                            .Select(c => c == null ? "" : c.CellType == CellType.Numeric ? (object)c.NumericCellValue : c.ToString()).ToArray())
                        .ToList();
                }
            }
            return sheets;
        }
    }
}
