/*
 * Produces an Excel report file from rows that a stored procedure returns for a date range and its
 * prior-year counterparts. Some rows carry a formula in CONGMASO that lists other rows' MASO
 * codes, and their amounts are rebuilt from those rows. Resolution runs in two passes over the
 * shared table dt1. The first pass copies plain rows and computes formula rows whose codes are all
 * present. The second pass, over dtBoSung, handles the rest, subtracting items marked with '-'.
 * The resolved rows, sorted by STT, are then fed with company and form labels into a FlexCel
 * template, and the output path is returned.
 */
using Daldadex.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Data;
using FlexCel.Report;
using Daldadex.Reporting;

namespace Daldadex.Reporting
{
    internal partial class BC_BaoCaoTaiChinh
    {
        #region BC_BaoCaoTaiChinh
        /// <summary>
        /// Returns the full path of the generated .xls file under pathTemp, or an empty string when
        /// the procedure yields no rows. idReport goes to the stored procedure and also selects
        /// which template is run.
        /// </summary>
        public string V08_TangGiamTSCD(DateTime startDate1, DateTime endDate1, string idReport, string pathTemp)
        {
            // Widens the requested range to whole days, from 00:00:00 on the first day to 23:59:59
            // on the last, so rows timestamped late on the end date are included.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 00, 00, 00);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string uuid = Guid.NewGuid().ToString();
            string strReturn = string.Empty;
            // The using block disposes the FlexCelReport on both the early empty return and the
            // normal path.
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // The same range shifted back one year; AddYears maps a 29 February start or end
                // to 28 February of the previous year.
                DateTime startDateNam = startDate1.AddYears(-1);
                DateTime endDateNam = endDate1.AddYears(-1);
                // For a range in year Y, this is 1 January of Y, a year-to-date start.
                DateTime startDateYear = new DateTime(startDate.Year, 1, 1, 00, 00, 00);
                DateTime startDateNamYear = new DateTime(startDateNam.Year, startDateNam.Month, startDateNam.Day, 00, 00, 00);
                DateTime endDateNamYear = new DateTime(endDateNam.Year, endDateNam.Month, endDateNam.Day, 23, 59, 59);
                // These two bound the whole previous calendar year, Y-1, from 1 January 00:00:00
                // to 31 December 23:59:59.
                DateTime startDateNamPrevYear = new DateTime(startDateNam.Year, 1, 1, 00, 00, 00);
                DateTime endDateNamPrevious = new DateTime(startDateNam.Year, 12, 31, 23, 59, 59);

                // The returned table must supply CHITIEU, MASO, CONGMASO, decimal amount columns
                // and an int STT, because the casts below unbox those exact types.
                DataTable dt = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_THUYETMINH_TANGGIAMTSCD", "Data", startDate, endDate, startDateYear, startDateNamYear, endDateNamYear, startDateNamPrevYear, endDateNamPrevious, idReport);

                // No file is written in this case, so callers must treat an empty string as
                // "nothing to print".
                if (dt.Rows.Count == 0)
                {
                    return strReturn = string.Empty;
                }

                // dt1 collects resolved rows; here CONGMASO holds only a 0/1 flag for "was a
                // formula row", not the formula itself.
                DataTable dt1 = new DataTable();
                dt1.Columns.Add("CHITIEU", typeof(string));
                dt1.Columns.Add("MASO", typeof(string));
                dt1.Columns.Add("NHACUA", typeof(decimal));
                dt1.Columns.Add("MAYMOC", typeof(decimal));
                dt1.Columns.Add("PTVTTD", typeof(decimal));
                dt1.Columns.Add("TBDCQL", typeof(decimal));
                dt1.Columns.Add("TSCD", typeof(decimal));
                dt1.Columns.Add("CONGMASO", typeof(int));
                dt1.Columns.Add("STT", typeof(int));

                // dtBoSung keeps CONGMASO as a string because the formula text is still needed to
                // resolve these rows in the second pass.
                DataTable dtBoSung = new DataTable();
                dtBoSung.Columns.Add("CHITIEU", typeof(string));
                dtBoSung.Columns.Add("MASO", typeof(string));
                dtBoSung.Columns.Add("NHACUA", typeof(decimal));
                dtBoSung.Columns.Add("MAYMOC", typeof(decimal));
                dtBoSung.Columns.Add("PTVTTD", typeof(decimal));
                dtBoSung.Columns.Add("TBDCQL", typeof(decimal));
                dtBoSung.Columns.Add("TSCD", typeof(decimal));
                dtBoSung.Columns.Add("CONGMASO", typeof(string));
                dtBoSung.Columns.Add("STT", typeof(int));

                string congmaso = "";

                // Sorting by formula length puts rows with empty CONGMASO first, so base amounts
                // are already in dt1 before most formula rows that refer to them are reached; ties
                // fall back to STT.
                var dataDefault = (from row in dt.Rows.Cast<DataRow>()
                                   select new
                                   {
                                       CHITIEU = row["CHITIEU"].ToString(),
                                       MASO = row["MASO"].ToString(),
                                       NHACUA = (decimal)row["NHACUA"],
                                       MAYMOC = (decimal)row["MAYMOC"],
                                       PTVTTD = (decimal)row["PTVTTD"],
                                       TBDCQL = (decimal)row["TBDCQL"],
                                       TSCD = (decimal)row["TSCD"],
                                       CONGMASO = row["CONGMASO"].ToString(),
                                       STT = (int)row["STT"]

                                   }).OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT);
                foreach (var add in dataDefault)
                {
                    congmaso = add.CONGMASO.ToString();
                    // An empty or single-space CONGMASO marks a plain row whose amounts are taken
                    // as returned.
                    if (congmaso != "" && congmaso != null && congmaso != " ")
                    {
                        List<string> lstmaso = utility.List(congmaso);
                        // This query is deferred, so Count and each Sum below re-scan dt1; dt1 is
                        // not changed between them, so they all see the same matching rows. Items
                        // are compared as written, so an item with '-' matches only a MASO spelled
                        // the same way.
                        var query = from myRow in dt1.Rows.Cast<DataRow>()
                                    where lstmaso.Contains(myRow["MASO"].ToString().Trim())
                                    select new
                                    {
                                        NHACUA = (decimal)myRow["NHACUA"],
                                        MAYMOC = (decimal)myRow["MAYMOC"],
                                        PTVTTD = (decimal)myRow["PTVTTD"],
                                        TBDCQL = (decimal)myRow["TBDCQL"],
                                        TSCD = (decimal)myRow["TSCD"],

                                    };

                        // A formula row is computed here only when every code it lists is already
                        // in dt1; if any is missing, the row is parked in dtBoSung and resolved in
                        // the second pass below.
                        if (query.Count() >= lstmaso.Count && CoDuMaSo(dt1, lstmaso))
                        {
                            // Example: if rows 01 and 02 have NHACUA 5 and 3 and this row lists 01
                            // and 02, its NHACUA becomes 8; each amount column is summed the same
                            // way.
                            DataRow row = dt1.NewRow();
                            row["CHITIEU"] = add.CHITIEU;
                            row["MASO"] = add.MASO;
                            row["NHACUA"] = query.Sum(c => c.NHACUA);
                            row["MAYMOC"] = query.Sum(c => c.MAYMOC);
                            row["PTVTTD"] = query.Sum(c => c.PTVTTD);
                            row["TBDCQL"] = query.Sum(c => c.TBDCQL);
                            row["TSCD"] = query.Sum(c => c.TSCD);
                            // CONGMASO is non-empty on this branch, so the flag stored is 1.
                            row["CONGMASO"] = add.CONGMASO != "" ? 1 : 0;
                            row["STT"] = add.STT;

                            dt1.Rows.Add(row);
                        }
                        else
                        {
                            // A parked row keeps its returned amounts only until the second pass,
                            // which recomputes them from the formula.
                            DataRow row = dtBoSung.NewRow();
                            row["CHITIEU"] = add.CHITIEU;
                            row["MASO"] = add.MASO;
                            row["NHACUA"] = add.NHACUA;
                            row["MAYMOC"] = add.MAYMOC;
                            row["PTVTTD"] = add.PTVTTD;
                            row["TBDCQL"] = add.TBDCQL;
                            row["TSCD"] = add.TSCD;
                            row["CONGMASO"] = add.CONGMASO;
                            row["STT"] = add.STT;
                            dtBoSung.Rows.Add(row);
                        }
                    }
                    else
                    {
                        DataRow row = dt1.NewRow();
                        row["CHITIEU"] = add.CHITIEU;
                        row["MASO"] = add.MASO;
                        row["NHACUA"] = add.NHACUA;
                        row["MAYMOC"] = add.MAYMOC;
                        row["PTVTTD"] = add.PTVTTD;
                        row["TBDCQL"] = add.TBDCQL;
                        row["TSCD"] = add.TSCD;
                        // This branch is reached only for "" or " ", so the trimmed test always
                        // stores 0.
                        row["CONGMASO"] = add.CONGMASO.Trim() != "" ? 1 : 0;
                        row["STT"] = add.STT;

                        dt1.Rows.Add(row);
                    }

                }
                // Deferred rows are resolved in STT order. A reference to another deferred row
                // with a larger STT finds nothing in dt1 yet and so contributes zero.
                var dataReport = (from row in dtBoSung.Rows.Cast<DataRow>()
                                  select new
                                  {
                                      CHITIEU = row["CHITIEU"].ToString(),
                                      MASO = row["MASO"].ToString(),
                                      NHACUA = (decimal)row["NHACUA"],
                                      MAYMOC = (decimal)row["MAYMOC"],
                                      PTVTTD = (decimal)row["PTVTTD"],
                                      TBDCQL = (decimal)row["TBDCQL"],
                                      TSCD = (decimal)row["TSCD"],
                                      CONGMASO = row["CONGMASO"].ToString(),
                                      STT = (int)row["STT"]

                                  }).OrderBy(c => c.STT);
                foreach (var add in dataReport)
                {
                    congmaso = add.CONGMASO;
                    // The row starts from zero in every amount column rather than from the
                    // procedure's values.
                    DataRow row = dt1.NewRow();
                    List<string> lstmaso = utility.List(congmaso);
                    decimal NHACUA = 0;
                    decimal MAYMOC = 0;
                    decimal PTVTTD = 0;
                    decimal TBDCQL = 0;
                    decimal TSCD = 0;

                    foreach (string itemcongmaso in lstmaso)
                    {
                        // An item containing '-' is subtracted. The code looked up is the item
                        // with every '-' turned into a space and trimmed. Example: if row 10 holds
                        // 8 and row 02 holds 3, the items 10 and -02 give 8 - 3 = 5.
                        if (itemcongmaso.Trim().Contains('-'))
                        {
                            var query = from myRow in dt1.Rows.Cast<DataRow>()
                                        where myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-', ' ').Trim()
                                        select new
                                        {
                                            NHACUA = (decimal)myRow["NHACUA"],
                                            MAYMOC = (decimal)myRow["MAYMOC"],
                                            PTVTTD = (decimal)myRow["PTVTTD"],
                                            TBDCQL = (decimal)myRow["TBDCQL"],
                                            TSCD = (decimal)myRow["TSCD"],

                                        };
                            NHACUA -= query.Sum(c => c.NHACUA);
                            MAYMOC -= query.Sum(c => c.MAYMOC);
                            PTVTTD -= query.Sum(c => c.PTVTTD);
                            TBDCQL -= query.Sum(c => c.TBDCQL);
                            TSCD -= query.Sum(c => c.TSCD);
                        }
                        else
                        {
                            // Any other item is added. All rows in dt1 whose trimmed MASO matches
                            // are summed, and a missing code adds zero.
                            var query = from myRow in dt1.Rows.Cast<DataRow>()
                                        where myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()
                                        select new
                                        {
                                            NHACUA = (decimal)myRow["NHACUA"],
                                            MAYMOC = (decimal)myRow["MAYMOC"],
                                            PTVTTD = (decimal)myRow["PTVTTD"],
                                            TBDCQL = (decimal)myRow["TBDCQL"],
                                            TSCD = (decimal)myRow["TSCD"],

                                        };
                            NHACUA += query.Sum(c => c.NHACUA);
                            MAYMOC += query.Sum(c => c.MAYMOC);
                            PTVTTD += query.Sum(c => c.PTVTTD);
                            TBDCQL += query.Sum(c => c.TBDCQL);
                            TSCD += query.Sum(c => c.TSCD);
                        }
                    }
                    row["CHITIEU"] = add.CHITIEU;
                    row["MASO"] = add.MASO;
                    row["NHACUA"] = NHACUA;
                    row["MAYMOC"] = MAYMOC;
                    row["PTVTTD"] = PTVTTD;
                    row["TBDCQL"] = TBDCQL;
                    row["TSCD"] = TSCD;
                    // Rows in dtBoSung came only from the non-empty formula branch, so this flag
                    // is 1.
                    row["CONGMASO"] = add.CONGMASO != "" ? 1 : 0;
                    row["STT"] = add.STT;
                    // Adding each resolved row to dt1 at once lets later deferred rows in this
                    // loop refer to it.
                    dt1.Rows.Add(row);
                }
                // Final ordering is by STT alone; a blank STT is read as 0 and sorts first.
                var data = (from row in dt1.Rows.Cast<DataRow>()
                            select new
                            {
                                CHITIEU = row["CHITIEU"],
                                MASO = row["MASO"],
                                NHACUA = (decimal)row["NHACUA"],
                                MAYMOC = (decimal)row["MAYMOC"],
                                PTVTTD = (decimal)row["PTVTTD"],
                                TBDCQL = (decimal)row["TBDCQL"],
                                TSCD = (decimal)row["TSCD"],
                                CONGMASO = row["CONGMASO"],
                                STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0

                            }).OrderBy(c => c.STT).ToList();
                // The sorted list is handed to the template as the table named Data, alongside the
                // scalar values set below.
                fr.AddTable("Data", data);
                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);

                // The credit line and the version string from Application.ProductVersion are
                // filled only when TenCongTyFSC is non-empty; otherwise single spaces are set so
                // the template fields still receive a value.
                if (DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                    string tenphienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", tenphienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                // The form number and decree label depend on DaldadexStatic.QD. For a value other
                // than QD_48 or QD_15, MauSo and QuyetDinh are not set at all.
                if (DaldadexStatic.QD == QD.QD_48)
                {
                    fr.SetValue("MauSo", "Mẫu số F01 -DNN");
                    fr.SetValue("QuyetDinh", "Ban hành theo QĐ số 48 Của Bộ trưởng BTC");
                }
                else if (DaldadexStatic.QD == QD.QD_15)
                {
                    fr.SetValue("MauSo", "Mẫu số S06-DN");
                    fr.SetValue("QuyetDinh", "Ban hành theo QĐ số 15 Của Bộ trưởng BTC");
                }

                // Only the exact string "V.08" picks the V.08 template; any other idReport runs
                // the V.09 template with the same data.
                if (idReport == "V.08")
                {
                    fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.08.TangGiamTSCD.xlsx", pathTemp + "\\" + uuid + ".xls");
                }
                else
                {
                    fr.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.09.TangGiamTSCDThueTC.xlsx", pathTemp + "\\" + uuid + ".xls");
                }
                // The new GUID makes the file name unique per call, and the returned path is the
                // same one passed to Run.
                strReturn = pathTemp + "\\" + uuid + ".xls";
            }
            return strReturn;
        }
        #endregion
    }
}
