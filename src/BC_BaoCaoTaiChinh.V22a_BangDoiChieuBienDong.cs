/*
 * Builds a statement-of-changes-in-equity style report: it fetches rows for a date range and the
 * matching prior-year range, computes the total lines, and fills an Excel template through
 * FlexCel. Rows without a formula are copied as they are, while rows with a formula in CONGMASO
 * are summed from other rows' MASO codes. Totals whose codes are all present are computed in the
 * first pass. Any others are deferred to dtPhaiTinh and worked out in a second pass, which can
 * also subtract codes. The finished rows go to the template sorted by STT, and the generated file
 * path is returned, or an empty string when there is no data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Daldadex.Common.Utils;
using FlexCel.Report;

namespace Daldadex.Reporting
{
    partial class BC_BaoCaoTaiChinh
    {
        public string V22a_BangDoiChieuBienDong(DateTime startDate1, DateTime endDate1, string idReport, string pathTemp)
        {
            // The start is moved to midnight and the end to 23:59:59, so the whole of the end day
            // falls inside the range, not just its first instant.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            
            // A fresh GUID names the output file, so runs that share pathTemp do not overwrite
            // each other's files.
            string outFileName = Guid.NewGuid().ToString();

            string path = string.Empty;
            // The report object is disposed at the end of the using block, after Run has written
            // the file.
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // The prior-year range moves the same dates back one year; AddYears turns 29 Feb
                // 2024 into 28 Feb 2023, since that year has no 29 Feb.
                DateTime lastStartDate = startDate1.AddYears(-1);
                DateTime lastEndDate = endDate1.AddYears(-1);
                // FromDateOf is 1 Jan of the start year. LastFromDateOf and LastToDate bound the
                // whole prior calendar year, 1 Jan to 31 Dec 23:59:59.
                DateTime FromDateOf = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
                DateTime LastStartDate = new DateTime(lastStartDate.Year, lastStartDate.Month, lastStartDate.Day, 0, 0, 0);
                DateTime LastEndDate = new DateTime(lastEndDate.Year, lastEndDate.Month, lastEndDate.Day, 23, 59, 59);
                DateTime LastFromDateOf = new DateTime(lastStartDate.Year, 1, 1, 0, 0, 0);
                DateTime LastToDate = new DateTime(lastStartDate.Year, 12, 31, 23, 59, 59);
                // The query gets the current range, the year-to-date start, the prior-year range
                // and the whole prior year, plus idReport, and returns the rows to compute.
                DataTable dtData = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_THUYETMINH_V22A", "Data", startDate, endDate, FromDateOf, LastStartDate, LastEndDate, LastFromDateOf, LastToDate, idReport);
                
                // With no rows, no file is written and the caller gets an empty path back.
                if (dtData.Rows.Count == 0)
                {
                    path = string.Empty;
                }
                else
                {
                // dtKetQua collects every finished row, plain or total, and later totals look up
                // their codes in it by trimmed MASO.
                DataTable dtKetQua = new DataTable();
                dtKetQua.Columns.Add("CHITIEU", typeof(string));
                dtKetQua.Columns.Add("MASO", typeof(string));
                dtKetQua.Columns.Add("VDTCSH", typeof(decimal));
                dtKetQua.Columns.Add("TDVCP", typeof(decimal));
                dtKetQua.Columns.Add("VKCSH", typeof(decimal));
                dtKetQua.Columns.Add("CP", typeof(decimal));
                dtKetQua.Columns.Add("CLDGLSP", typeof(decimal));
                dtKetQua.Columns.Add("CLTGHD", typeof(decimal));
                dtKetQua.Columns.Add("NVDTXDCB", typeof(decimal));
                // In dtKetQua, CONGMASO holds the int 1 or 0, marking a total line or a plain line,
                // for the template. dtPhaiTinh keeps the formula string, because the second pass
                // needs it.
                dtKetQua.Columns.Add("CONGMASO", typeof(int));
                dtKetQua.Columns.Add("STT", typeof(int));

                // dtPhaiTinh holds totals that could not be computed in the first pass, along with
                // their formula text.
                DataTable dtPhaiTinh = new DataTable();
                dtPhaiTinh.Columns.Add("CHITIEU", typeof(string));
                dtPhaiTinh.Columns.Add("MASO", typeof(string));
                dtPhaiTinh.Columns.Add("VDTCSH", typeof(decimal));
                dtPhaiTinh.Columns.Add("TDVCP", typeof(decimal));
                dtPhaiTinh.Columns.Add("VKCSH", typeof(decimal));
                dtPhaiTinh.Columns.Add("CP", typeof(decimal));
                dtPhaiTinh.Columns.Add("CLDGLSP", typeof(decimal));
                dtPhaiTinh.Columns.Add("CLTGHD", typeof(decimal));
                dtPhaiTinh.Columns.Add("NVDTXDCB", typeof(decimal));
                dtPhaiTinh.Columns.Add("CONGMASO", typeof(string));
                dtPhaiTinh.Columns.Add("STT", typeof(int));

                // CONGMASO is reused by both passes and holds the current row's formula.
                string CONGMASO = "";
                // Each amount column is unboxed straight to decimal and STT to int, so a DBNull in
                // any of them throws InvalidCastException.
                var listData = dtData.Rows.Cast<DataRow>().Select(row => new
                    {
                        CHITIEU = row["CHITIEU"].ToString(),
                        MASO = row["MASO"].ToString(),
                        VDTCSH = (decimal)row["VDTCSH"],
                        TDVCP = (decimal)row["TDVCP"],
                        VKCSH = (decimal)row["VKCSH"],
                        CP = (decimal)row["CP"],
                        CLDGLSP = (decimal)row["CLDGLSP"],
                        CLTGHD = (decimal)row["CLTGHD"],
                        NVDTXDCB = (decimal)row["NVDTXDCB"],
                        CONGMASO = row["CONGMASO"].ToString(),
                        STT = (int)row["STT"]
                    }).OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT).ToList();
                
                // Rows come ordered by CONGMASO length, then STT, so plain rows (empty CONGMASO)
                // are copied first and short formulas are tried before longer ones. A total whose
                // codes are all already in dtKetQua is summed at once; any other is deferred to
                // dtPhaiTinh.
                foreach (var item in listData)
                {
                    CONGMASO = item.CONGMASO.ToString();
                    // Only the exact values empty and a single space count as no formula; ToString
                    // on DBNull yields an empty string, so a null formula takes the plain-row
                    // branch too.
                    if (CONGMASO != "" && CONGMASO != null && CONGMASO != " ")
                    {
                        // list is what utility.List returns for the formula, and each entry is
                        // compared to trimmed MASO values below.
                        List<string> list = utility.List(CONGMASO);
                        // matchedRows holds every dtKetQua row whose trimmed MASO is in list, so
                        // two rows with the same MASO are both counted.
                        var matchedRows = dtKetQua.Rows.Cast<DataRow>().Where(myRow => list.Contains(myRow["MASO"].ToString().Trim())).Select(myRow =>
                                new
                                {
                                VDTCSH = (decimal)myRow["VDTCSH"],
                                TDVCP = (decimal)myRow["TDVCP"],
                                VKCSH = (decimal)myRow["VKCSH"],
                                CP = (decimal)myRow["CP"],
                                CLDGLSP = (decimal)myRow["CLDGLSP"],
                                CLTGHD = (decimal)myRow["CLTGHD"],
                                NVDTXDCB = (decimal)myRow["NVDTXDCB"]
                                }).ToList();
                        // The total is built here only when every listed code already has a row in
                        // dtKetQua. If a code is missing, or a listed code carries a minus sign and
                        // so does not match a trimmed MASO, the line is deferred.
                        if (matchedRows.Count() >= list.Count && CoDuMaSo(dtKetQua, list))
                        {
                            DataRow dr = dtKetQua.NewRow();
                            dr["CHITIEU"] = item.CHITIEU;
                            dr["MASO"] = item.MASO;
                            // This pass only adds; for example, a list of 01 and 02 with VDTCSH
                            // 100 and 40 gives 140.
                            dr["VDTCSH"] = matchedRows.Sum(c => c.VDTCSH);
                            dr["TDVCP"] = matchedRows.Sum(c => c.TDVCP);
                            dr["VKCSH"] = matchedRows.Sum(c => c.VKCSH);
                            dr["CP"] = matchedRows.Sum(c => c.CP);
                            dr["CLDGLSP"] = matchedRows.Sum(c => c.CLDGLSP);
                            dr["CLTGHD"] = matchedRows.Sum(c => c.CLTGHD);
                            dr["NVDTXDCB"] = matchedRows.Sum(c => c.NVDTXDCB);
                            // CONGMASO is non-empty in this branch, so this always stores 1.
                            dr["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                            dr["STT"] = item.STT;
                            dtKetQua.Rows.Add(dr);
                        }
                        else
                        {
                            // The deferred row keeps the raw formula; its copied amounts are not
                            // used later, because the second pass sums from zero.
                            DataRow dr = dtPhaiTinh.NewRow();
                            dr["CHITIEU"] = item.CHITIEU;
                            dr["MASO"] = item.MASO;
                            dr["VDTCSH"] = item.VDTCSH;
                            dr["TDVCP"] = item.TDVCP;
                            dr["VKCSH"] = item.VKCSH;
                            dr["CP"] = item.CP;
                            dr["CLDGLSP"] = item.CLDGLSP;
                            dr["CLTGHD"] = item.CLTGHD;
                            dr["NVDTXDCB"] = item.NVDTXDCB;
                            dr["CONGMASO"] = item.CONGMASO;
                            dr["STT"] = item.STT;
                            dtPhaiTinh.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        // A plain row is copied with its amounts unchanged, so later formulas can
                        // refer to its MASO.
                        DataRow dr = dtKetQua.NewRow();
                        dr["CHITIEU"] = item.CHITIEU;
                        dr["MASO"] = item.MASO;
                        dr["VDTCSH"] = item.VDTCSH;
                        dr["TDVCP"] = item.TDVCP;
                        dr["VKCSH"] = item.VKCSH;
                        dr["CP"] = item.CP;
                        dr["CLDGLSP"] = item.CLDGLSP;
                        dr["CLTGHD"] = item.CLTGHD;
                        dr["NVDTXDCB"] = item.NVDTXDCB;
                        // In this branch the formula is empty or blank, so Trim leaves an empty
                        // string and this stores 0.
                        dr["CONGMASO"] = item.CONGMASO.Trim() != "" ? 1 : 0;
                        dr["STT"] = item.STT;
                        dtKetQua.Rows.Add(dr);
                    }
                }
                // The deferred rows are read back with their formula strings and ordered by STT.
                var listPhaiTinh = dtPhaiTinh.Rows.Cast<DataRow>().Select(row =>
                    new
                    {
                                CHITIEU = row["CHITIEU"].ToString(),
                                MASO = row["MASO"].ToString(),
                                VDTCSH = (decimal)row["VDTCSH"],
                                TDVCP = (decimal)row["TDVCP"],
                                VKCSH = (decimal)row["VKCSH"],
                                CP = (decimal)row["CP"],
                                CLDGLSP = (decimal)row["CLDGLSP"],
                                CLTGHD = (decimal)row["CLTGHD"],
                                NVDTXDCB = (decimal)row["NVDTXDCB"],
                                CONGMASO = row["CONGMASO"].ToString(), 
                                STT = (int)row["STT"]
                    }).OrderBy(c => c.STT).ToList();
                // Deferred totals are worked out in STT order, so a total can use another deferred
                // total only if that one has a smaller STT. Otherwise its code is not yet in
                // dtKetQua and adds 0.
                foreach (var item in listPhaiTinh)
                {
                    CONGMASO = item.CONGMASO;
                    // The new row is added to dtKetQua only after all codes in the formula have
                    // been summed.
                    DataRow dr = dtKetQua.NewRow();
                    
                    List<string> list = utility.List(CONGMASO);
                    // Each amount column has its own running total, starting at zero, so a formula
                    // whose codes match nothing yields all zeros.
                    decimal vdtcsh = 0;
                    decimal tdvcp = 0;
                    decimal vkcsh = 0;
                    decimal cp = 0;
                    decimal cldglsp = 0;
                    decimal cltghd = 0;
                    decimal nvdtxdcb = 0;
                    foreach (var itemcongmaso in list)
                    {
                        // A code containing a minus sign is subtracted instead of added.
                        if (itemcongmaso.Trim().Contains('-'))
                        {
                            // Replace then Trim removes a leading minus: -05 becomes a space and
                            // 05, then 05, which is matched against trimmed MASO.
                            var matchedRows = dtKetQua.Rows.Cast<DataRow>().Where(myRow => myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-',' ').Trim()).Select(myRow => new
                        {
                            VDTCSH = (decimal)myRow["VDTCSH"],
                            TDVCP = (decimal)myRow["TDVCP"],
                            VKCSH = (decimal)myRow["VKCSH"],
                            CP = (decimal)myRow["CP"],
                            CLDGLSP = (decimal)myRow["CLDGLSP"],
                            CLTGHD = (decimal)myRow["CLTGHD"],
                            NVDTXDCB = (decimal)myRow["NVDTXDCB"]
                        }).ToList();
                            // For example, codes 01 and -02 with VDTCSH 100 and 40 give 0 + 100 -
                            // 40 = 60.
                            vdtcsh = vdtcsh - matchedRows.Sum(c => c.VDTCSH);
                            tdvcp = tdvcp - matchedRows.Sum(c => c.TDVCP);
                            vkcsh = vkcsh - matchedRows.Sum(c => c.VKCSH);
                            cp = cp - matchedRows.Sum(c => c.CP);
                            cldglsp = cldglsp - matchedRows.Sum(c => c.CLDGLSP);
                            cltghd = cltghd - matchedRows.Sum(c => c.CLTGHD);
                            nvdtxdcb = nvdtxdcb - matchedRows.Sum(c => c.NVDTXDCB);

                        }
                        else
                        {
                            // A code with no row in dtKetQua adds nothing, so a missing code counts
                            // as zero rather than failing.
                            var matchedRows = dtKetQua.Rows.Cast<DataRow>().Where(myRow => myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()).Select(myRow => new
                        {
                            VDTCSH = (decimal)myRow["VDTCSH"],
                            TDVCP = (decimal)myRow["TDVCP"],
                            VKCSH = (decimal)myRow["VKCSH"],
                            CP = (decimal)myRow["CP"],
                            CLDGLSP = (decimal)myRow["CLDGLSP"],
                            CLTGHD = (decimal)myRow["CLTGHD"],
                            NVDTXDCB = (decimal)myRow["NVDTXDCB"]
                        }).ToList();
                            // Codes without a minus add every matching row's amounts to the
                            // running totals.
                            vdtcsh = vdtcsh + matchedRows.Sum(c => c.VDTCSH);
                            tdvcp = tdvcp + matchedRows.Sum(c => c.TDVCP);
                            vkcsh = vkcsh + matchedRows.Sum(c => c.VKCSH);
                            cp = cp + matchedRows.Sum(c => c.CP);
                            cldglsp = cldglsp + matchedRows.Sum(c => c.CLDGLSP);
                            cltghd = cltghd + matchedRows.Sum(c => c.CLTGHD);
                            nvdtxdcb = nvdtxdcb + matchedRows.Sum(c => c.NVDTXDCB);
                        }
                    }
                    dr["CHITIEU"] = item.CHITIEU;
                    dr["MASO"] = item.MASO;
                    dr["VDTCSH"] = vdtcsh;
                    dr["TDVCP"] = tdvcp;
                    dr["VKCSH"] = vkcsh;
                    dr["CP"] = cp;
                    dr["CLDGLSP"] = cldglsp;
                    dr["CLTGHD"] = cltghd;
                    dr["NVDTXDCB"] = nvdtxdcb;
                    // Deferred rows always have a non-empty formula, so they are marked 1 as total
                    // lines.
                    dr["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                    dr["STT"] = item.STT;
                    // Once added, this total can be used by later deferred rows with a larger STT.
                    dtKetQua.Rows.Add(dr);
                }
                // The rows are re-sorted by STT, so the printed order follows STT no matter which
                // pass produced each row; an empty STT sorts as 0.
                var ketqua = dtKetQua.Rows.Cast<DataRow>().Select(row => new
                    {
                                CHITIEU = row["CHITIEU"],
                                MASO = row["MASO"],
                                VDTCSH = (decimal)row["VDTCSH"],
                                TDVCP = (decimal)row["TDVCP"],
                                VKCSH = (decimal)row["VKCSH"],
                                CP = (decimal)row["CP"],
                                CLDGLSP = (decimal)row["CLDGLSP"],
                                CLTGHD = (decimal)row["CLTGHD"],
                                NVDTXDCB = (decimal)row["NVDTXDCB"],
                                CONGMASO = row["CONGMASO"],
                                STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0
                    }).OrderBy(c => c.STT).ToList();
                // The table name Data must match the band name used in the template.
                fr.AddTable("Data", ketqua);
                   // ToShortDateString uses the current culture, so the date format in the header
                   // depends on the machine's settings.
                   fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    // The currency unit, address and company name come from shared company
                    // settings that the caller must have loaded.
                    fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    // When TenCongTyFSC is empty, Company and PhienBan are set to a single space,
                    // so the template still has a value for both.
                    if (DaldadexStatic.Company.TenCongTyFSC != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                        // Application.ProductVersion is the running assembly's product version,
                        // added after the product name.
                        string PhienBan = "Daldadex " + Application.ProductVersion;
                        fr.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }
                    // Only idReport "V.22a" uses the V.22A template; every other value falls
                    // through to the V.20C template.
                    if(idReport == "V.22a")
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.22ABangDoiChieuBienDongCuaVonChuSoHuu.xlsx", pathTemp + "\\" + outFileName + ".xls");
                    else
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.20C.CacKhoanNoThuTaiChinh.xlsx", pathTemp + "\\" + outFileName + ".xls");
                    // The returned path is the same file name that Run was given.
                    path = pathTemp + "\\" + outFileName + ".xls";
                }
            }
            // This is either the generated file path or an empty string when the query returned no
            // rows.
            return path;
        } 
    }
}
