/*
 * Builds one detail note of the financial statements as a FlexCel spreadsheet and returns the path
 * of the written file, or an empty string. ChiTietThuyetMinh first works out current, year-to-date
 * and prior-year date bounds, then fetches the note's lines through sqlAssistant. It resolves
 * those lines into a result table in two passes. Plain lines, and formula lines whose codes are
 * already resolved, go in at once; the rest are deferred and computed afterwards as signed sums.
 * The rows sorted by STT, the company details and a template chosen by idReport then feed fr.Run,
 * which writes a uniquely named .xls file under pathTemp.
 */
using System;
using FlexCel.Report;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common;
using Daldadex.Common.Utils;


namespace Daldadex.Reporting
{
    partial class BC_BaoCaoTaiChinh
    {
        #region chi tiết thuyết minh
        /// <summary>
        /// Returns the full path of the generated file. An empty string comes back both when the
        /// query returns no rows and when idReport has no template case, so the result alone does
        /// not tell the two apart. Only the date parts of startDate1 and endDate1 count.
        /// </summary>
        public string ChiTietThuyetMinh(DateTime startDate1, DateTime endDate1,
                                            string idReport, string pathTemp)
        {
            // Widens the range to whole days: the start moves to 00:00:00 and the end to 23:59:59,
            // so a time passed by the caller never cuts off entries on the first or last day. A
            // start at 10:30 on some day becomes midnight of that same day.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A new random GUID names the output file, so repeated or concurrent runs into the
            // same pathTemp write to different files.
            var g = Guid.NewGuid();
            string path = string.Empty;
            // The report object is disposed at the end of this block, after fr.Run has written the
            // file; path is set inside the block and returned after it.
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                #region Prepare Data
                // Prior-year bounds come from shifting the caller's dates back one year; AddYears
                // turns 29 February into 28 February when the earlier year is not a leap year.
                DateTime startDatePrevyear = startDate1.AddYears(-1);
                DateTime endDatePrevyear = endDate1.AddYears(-1);
                // fiscalDate is 1 January of the start year. BackwardDate to BackwardDateend is
                // the same span one year earlier, and BackwardfiscalDate to BackwardfiscalDateend
                // covers that whole earlier calendar year. For a start in year Y, the backward
                // fiscal range runs from 1 January to 31 December of Y-1.
                DateTime fiscalDate = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
                DateTime BackwardDate = new DateTime(startDatePrevyear.Year, startDatePrevyear.Month, startDatePrevyear.Day, 0, 0, 0);
                DateTime BackwardDateend = new DateTime(endDatePrevyear.Year, endDatePrevyear.Month, endDatePrevyear.Day, 23, 59, 59);
                DateTime BackwardfiscalDate = new DateTime(startDatePrevyear.Year, 1, 1, 0, 0, 0);
                DateTime BackwardfiscalDateend = new DateTime(startDatePrevyear.Year, 12, 31, 23, 59, 59);
                DataTable dBase;
                // The three calls differ only in their last two integer arguments: V.02 passes 7
                // and 6, V.04 passes 4 and 3, and every other id passes 2 and 1.
                switch (idReport)
                {
                    case "V.02":
                        dBase = sqlAssistant.storeTableParameterChiTietThuyetMinh("REPORTS_CHITIETTHUYETMINH", "Data", startDate, endDate, fiscalDate, BackwardDate, BackwardDateend, BackwardfiscalDate, BackwardfiscalDateend, idReport, 7, 6);
                        break;
                    case "V.04":
                        dBase = sqlAssistant.storeTableParameterChiTietThuyetMinh("REPORTS_CHITIETTHUYETMINH", "Data", startDate, endDate, fiscalDate, BackwardDate, BackwardDateend, BackwardfiscalDate, BackwardfiscalDateend, idReport, 4, 3);
                        break;
                    default:
                        dBase = sqlAssistant.storeTableParameterChiTietThuyetMinh("REPORTS_CHITIETTHUYETMINH", "Data", startDate, endDate, fiscalDate, BackwardDate, BackwardDateend, BackwardfiscalDate, BackwardfiscalDateend, idReport, 2, 1);
                        break;
                }
                
                // Returning here skips everything below, so no file is written when the procedure
                // yields no rows.
                if (dBase.Rows.Count == 0) return string.Empty;

                // result holds the resolved lines that reach the report, with CONGMASO reduced to
                // an int flag. temp keeps the raw formula text as a string CONGMASO for lines that
                // cannot be summed yet.
                DataTable result = new DataTable();
                result.Columns.Add("CHITIEU", typeof(string));
                result.Columns.Add("MASO", typeof(string));
                result.Columns.Add("SOCUOIKY", typeof(decimal));
                result.Columns.Add("SODAUNAM", typeof(decimal));
                result.Columns.Add("CONGMASO", typeof(int));
                result.Columns.Add("STT", typeof(int));

                DataTable temp = new DataTable();
                temp.Columns.Add("CHITIEU", typeof(string));
                temp.Columns.Add("MASO", typeof(string));
                temp.Columns.Add("SOCUOIKY", typeof(decimal));
                temp.Columns.Add("SODAUNAM", typeof(decimal));
                temp.Columns.Add("CONGMASO", typeof(string));
                temp.Columns.Add("STT", typeof(int));
                string itemCONGMASO = "";
                // Sorting by formula length puts lines with an empty CONGMASO ahead of all formula
                // lines, so every plain line is in result before any formula is checked, and short
                // formulas are tried before long ones. The unboxing casts need non-null decimal
                // SOCUOIKY and SODAUNAM and an int STT in every row, or they throw.
                var list = dBase.Rows.Cast<DataRow>().Select(row => new
                {
                    CHITIEU = row["CHITIEU"].ToString(),
                    MASO = row["MASO"].ToString(),
                    SOCUOIKY = (decimal)row["SOCUOIKY"],
                    SODAUNAM = (decimal)row["SODAUNAM"],
                    CONGMASO = row["CONGMASO"].ToString(),
                    STT = (int)row["STT"]
                }).OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT).ToList();
                foreach (var item in list)
                {
                    #region Dữ liệu cộng mã số
                    itemCONGMASO = item.CONGMASO.ToString();
                    // A CONGMASO that is empty or a single space marks a plain line. Any other
                    // text, including several spaces, is treated as a formula and parsed by
                    // utility.List.
                    if ((itemCONGMASO != "") && itemCONGMASO != null && itemCONGMASO != " ")
                    {
                        #region Có công mã số
                        List<string> maSolist = utility.List(itemCONGMASO);
                        // Collects the amounts of already-resolved rows whose trimmed MASO appears
                        // in the parsed code list. If a MASO occurs more than once in result, each
                        // copy is counted and summed.
                        var myList = result.Rows.Cast<DataRow>().Where(myRow =>
                                                  maSolist.Contains(myRow["MASO"].ToString().Trim())
                                              ).Select(myRow => new
                                              {
                                                  SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                                  SODAUNAM = (decimal)myRow["SODAUNAM"]
                                              }).ToList();

                        // A formula line goes to result straight away only if every code it names
                        // is already there. Otherwise it waits in temp until all non-formula lines
                        // are placed. A code with a leading '-' matches no MASO here, so its line
                        // always waits.
                        if (myList.Count() >= maSolist.Count && CoDuMaSo(result, maSolist))
                        {
                            DataRow newD = result.NewRow();
                            newD["CHITIEU"] = item.CHITIEU;
                            newD["MASO"] = item.MASO;
                            // This immediate path only adds. The line's own amounts from the query
                            // are dropped and replaced by the sums of the referenced rows: with
                            // codes 110 and 120 holding 500 and 200, the line gets 700.
                            newD["SOCUOIKY"] = myList.Sum(c => c.SOCUOIKY);
                            newD["SODAUNAM"] = myList.Sum(c => c.SODAUNAM);
                            // Always 1 here, since this branch is reached only with a non-empty
                            // formula.
                            newD["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                            newD["STT"] = item.STT;
                            result.Rows.Add(newD);
                        }
                        else
                        {
                            // The deferred copy still carries the query's amounts, but the second
                            // pass recomputes both totals from zero. Only CHITIEU, MASO, CONGMASO
                            // and STT are used from it later.
                            DataRow newD = temp.NewRow();
                            newD["CHITIEU"] = item.CHITIEU;
                            newD["MASO"] = item.MASO;
                            newD["SOCUOIKY"] = item.SOCUOIKY;
                            newD["SODAUNAM"] = item.SODAUNAM;
                            newD["CONGMASO"] = item.CONGMASO;
                            newD["STT"] = item.STT;
                            temp.Rows.Add(newD);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Ko công mã số
                        DataRow newD = result.NewRow();
                        newD["CHITIEU"] = item.CHITIEU;
                        newD["MASO"] = item.MASO;
                        newD["SOCUOIKY"] = item.SOCUOIKY;
                        newD["SODAUNAM"] = item.SODAUNAM;
                        // Always 0 here, because this branch only sees an empty or single-space
                        // CONGMASO, which trims to empty.
                        newD["CONGMASO"] = item.CONGMASO.Trim() != "" ? 1 : 0;
                        newD["STT"] = item.STT; result.Rows.Add(newD);
                        #endregion
                    }
                    #endregion
                }
                // Deferred lines are resolved in STT order, and each joins result as soon as it is
                // computed. A deferred line therefore sees another deferred line only if that one
                // has a lower STT; a code with no row in result yet adds nothing.
                var itemLi = temp.Rows.Cast<DataRow>().Select(row => new
                {
                    CHITIEU = row["CHITIEU"].ToString(),
                    MASO = row["MASO"].ToString(),
                    SOCUOIKY = (decimal)row["SOCUOIKY"],
                    SODAUNAM = (decimal)row["SODAUNAM"],
                    CONGMASO = row["CONGMASO"].ToString(),
                    STT = (int)row["STT"]
                }).OrderBy(c => c.STT).ToList();
                foreach (var item in itemLi)
                {
                    itemCONGMASO = item.CONGMASO;
                    DataRow newD = result.NewRow();
                    List<string> mylist = utility.List(itemCONGMASO);
                    // Both totals start at zero for each line, so the stored amounts are purely
                    // the signed sum of the referenced rows.
                    decimal SODAUNAM = 0;
                    decimal SOCUOIKY = 0;
                    foreach (var itemcongmaso in mylist)
                    {
                        #region Công trừ
                        // A code containing '-' is subtracted: the dash becomes a space and the
                        // code is trimmed before matching MASO. For codes 110 and -120 with
                        // end-of-period amounts 500 and 200, SOCUOIKY ends at 500 - 200 = 300.
                        if (itemcongmaso.Trim().Contains('-'))
                        {
                            var myList = result.Rows.Cast<DataRow>().Where(myRow =>
                                                                        myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-', ' ').Trim()
                                                                    ).Select(myRow => new
                                                                    {
                                                                        SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                                                        SODAUNAM = (decimal)myRow["SODAUNAM"]
                                                                    }).ToList();
                            SODAUNAM -= myList.Sum(c => c.SODAUNAM);
                            SOCUOIKY -= myList.Sum(c => c.SOCUOIKY);
                        }
                        #endregion
                        #region Thông thường
                        else
                        {
                            // Codes without a dash are added; every row sharing that MASO is
                            // included in the sum.
                            var myList = result.Rows.Cast<DataRow>().Where(myRow =>
                                                                       myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()
                                                                   ).Select(myRow => new
                                                                   {
                                                                       SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                                                       SODAUNAM = (decimal)myRow["SODAUNAM"]
                                                                   }).ToList();
                            SODAUNAM += myList.Sum(c => c.SODAUNAM);
                            SOCUOIKY += myList.Sum(c => c.SOCUOIKY);
                        }
                        #endregion
                    }

                    newD["CHITIEU"] = item.CHITIEU;
                    newD["MASO"] = item.MASO;
                    newD["SOCUOIKY"] = SOCUOIKY;
                    newD["SODAUNAM"] = SODAUNAM;
                    // item.CONGMASO here is the raw formula text kept in temp, so the flag is 1
                    // for every deferred line.
                    newD["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                    newD["STT"] = item.STT;
                    result.Rows.Add(newD);
                }
                // Deferred lines were appended after the others, so this final sort by STT puts
                // every line back into its report position. An STT whose text is empty maps to 0
                // and sorts first.
                var li = result.Rows.Cast<DataRow>().Select(row => new
                {
                    CHITIEU = row["CHITIEU"],
                    MASO = row["MASO"],
                    SOCUOIKY = row["SOCUOIKY"],
                    SODAUNAM = row["SODAUNAM"],
                    CONGMASO = row["CONGMASO"],
                    STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0
                }).OrderBy(c => c.STT).ToList();
                // The list is registered as the report table named Data, and the template reads
                // its CHITIEU, MASO, SOCUOIKY, SODAUNAM, CONGMASO and STT fields through that
                // name.
                fr.AddTable("Data", li);
                #endregion

                #region Prepare Variables
                // The header shows the normalized bounds in the current culture's short date
                // pattern, so the displayed days match the queried range.
                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                // When TenCongTyFSC is empty, Company and PhienBan are still set, to a single
                // space, so the template finds both values in either case.
                if (DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                    // The version text joins the product name with the running Windows Forms
                    // application's ProductVersion.
                    var version = "Daldadex " + System.Windows.Forms.Application.ProductVersion;
                    fr.SetValue("PhienBan", version);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                #endregion

                // Each id maps to its own template under DaldadexStatic.pathTemplate, and the
                // output always goes to pathTemp joined with the GUID and the .xls extension. The
                // ids V.21a, V.21b, V.22b, V.22c and V.22d use template names with the letter in
                // upper case.
                switch (idReport)
                {
                    case "V.01":
                        // If fr.Run throws, the exception leaves the method and no path is
                        // returned.
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.01.Tien.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.02":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.02.CacKhoanDauTuTCNH.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.03":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.03.CacKhoanPhaiThuNganHan.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.04":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.04.HangTonKho.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.05":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.05.KhoanThuePhaiThuNhaNuoc.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.06":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.06.PhaiThuDaiHanNoiBo.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.07":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.07.PhaiThuDaiHanKhac.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.11":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.11.ChiPhiXayDungCoBanDoDang.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.13":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.13.DauTuDaiHanKhac.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.14":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.14.ChiPhiTraTruocDaiHan.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.15":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.15.CacKhoanVayVaNoNganHan.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.16":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.16.ThueVaCacKhoanPhaiNopNC.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.17":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.17.ChiPhiPhaiTra.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.18":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.18.CacKhoanPhaiTraPhaiNopNganHanKhac.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.19":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.19.PhaiTraDaiHanNoiBo.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.20(a,b)":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.20(a,b).CacKhoanVayNoDaiHan.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.21a":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.21A.TaiSanThueThuNhapHoanLai.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.21b":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.21B.ThueThuNhapHoanLaiPhaiTra.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.22b":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.22B.ChiTietVonDauTuCuaChuSoHuu.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.22c":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.22C.CacGiaoDichVeVon.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.22d":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.22D.CoPhieu.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.23":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.23.NguonKinhPhi.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.24":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.24.TaiSanThueNgoai.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.25":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.25.TongDoanhThuBanHangVaCungCapDV.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.26":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.26.CacKhoanPhaiGiamTruDoanhThu.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.27":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.27.DoanhThuThuanVeBanHangVaCungCapDV.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.28":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.28.GiaVonBanHang.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.29":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.29.DoanhThuHoatDongTaiChinh.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.30":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.30.ChiPhiTaiChinh.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.31":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.31.ChiPhiThueThuNhapDoanhNghiepHienHanh.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.32":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.32.ChiPhiThueDoanhNghiepHoanLai.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.33":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.33.ChiPhiSanXuatKinhDoanh.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    case "V.34":
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.34.CacGiaoDichKhongBangTien.xlsx", pathTemp + "\\" + g.ToString() + ".xls");
                        path = pathTemp + "\\" + g.ToString() + ".xls";
                        break;
                    default:
                        // An id without a case reaches here after its data was already built;
                        // fr.Run is not called, so no file is written.
                        path = string.Empty;
                        break;
                }
            }
            // Holds the output path of the matched case, or an empty string for an id without a
            // template.
            return path;
        }
        #endregion

    }
}
