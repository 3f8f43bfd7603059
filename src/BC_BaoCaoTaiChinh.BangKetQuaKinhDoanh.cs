/*
 * Builds a business results or cash flow report as an Excel file from rows returned by a stored
 * procedure, and returns the path of that file. BangKetQuaKinhDoanh sets up the current-period and
 * prior-year date ranges, loads the rows, then works out each total line from the MASO codes in
 * its CONGMASO formula. Total lines are worked out in two passes, using the shared tables dt0
 * (finished rows) and dtCongMaSo (totals put off until later). The rows, ordered by STT, are then
 * bound to a FlexCel template chosen by idReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Utils;
using FlexCel.Report;
using System.Data;
using System.Windows.Forms;
using Daldadex.Common;

namespace Daldadex.Reporting
{
    partial class BC_BaoCaoTaiChinh
    {
        #region Store

        #region BC_BaoCaoTaiChinh

        public string BangKetQuaKinhDoanh(DateTime startDate1, DateTime endDate1, string idReport, string pathTemp)
        {
            // The start is moved to midnight and the end to 23:59:59, so any time of day in the
            // inputs is dropped and the whole last day is counted.
            var startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0,0,0);
            var endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23,59,59);
            // A GUID file name keeps each run's output apart inside pathTemp.
            string FileName = Guid.NewGuid().ToString();
            string _result = string.Empty;
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // These are the prior-year bounds. AddYears clamps a leap day to the last day of
                // that month.
                DateTime startDateYear = startDate1.AddYears(-1);
                DateTime endDateYear = endDate1.AddYears(-1);

                DateTime dateFromFirstOfYear = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
                DateTime lastYearStartDate = new DateTime(startDateYear.Year, startDateYear.Month, startDateYear.Day, 0, 0, 0);
                DateTime lastYearEndDate = new DateTime(endDateYear.Year, endDateYear.Month, endDateYear.Day, 23, 59, 59);
                DateTime lastYearFirstOfYear = new DateTime(startDateYear.Year, 1, 1, 0, 0, 0);
                // This runs from 1 January to 31 December of the year before startDate.
                DateTime lastYearEndLastYear = new DateTime(startDateYear.Year, 12, 31, 23, 59, 59);
                
                // The seven dates and idReport go to the stored procedure by name, and the result
                // table is named "Data".
                DataTable dt = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_BANGCANDOIKETOANVAKQKD", "Data", startDate, endDate, dateFromFirstOfYear, lastYearStartDate, lastYearEndDate, lastYearFirstOfYear, lastYearEndLastYear, idReport);
                // An empty result returns string.Empty and writes no file.
                if(dt.Rows.Count == 0)
                {
                    _result = string.Empty;
                }
                else
                {
                    // dt0 collects finished rows, with CONGMASO cut down to an int flag.
                    // dtCongMaSo holds total lines whose formula string is kept so the second pass
                    // can parse it.
                    DataTable dt0 = new DataTable();
                    dt0.Columns.Add("CHITIEU", typeof(string));
                    dt0.Columns.Add("MASO", typeof(string));
                    dt0.Columns.Add("THUYETMINH", typeof(string));
                    dt0.Columns.Add("SOCUOIKY", typeof(decimal));
                    dt0.Columns.Add("SODAUNAM", typeof(decimal));
                    dt0.Columns.Add("CONGMASO", typeof(int));
                    dt0.Columns.Add("STT", typeof(int));

                    DataTable dtCongMaSo = new DataTable();
                    dtCongMaSo.Columns.Add("CHITIEU", typeof(string));
                    dtCongMaSo.Columns.Add("MASO", typeof(string));
                    dtCongMaSo.Columns.Add("THUYETMINH", typeof(string));
                    dtCongMaSo.Columns.Add("SOCUOIKY", typeof(decimal));
                    dtCongMaSo.Columns.Add("SODAUNAM", typeof(decimal));
                    dtCongMaSo.Columns.Add("CONGMASO", typeof(string));
                    dtCongMaSo.Columns.Add("STT", typeof(int));
             
                    string itemcongmaso = "";
                    var query = from row in dt.Rows.Cast<DataRow>()
                                select new
                                {
                                    // The direct casts need SOCUOIKY and SODAUNAM to be non-null
                                    // decimals and STT a non-null int. Anything else throws
                                    // InvalidCastException.
                                    CHITIEU = row["CHITIEU"].ToString(),
                                    MASO = row["MASO"].ToString(),
                                    THUYETMINH = row["THUYETMINH"].ToString(),
                                    SOCUOIKY = (decimal)row["SOCUOIKY"],
                                    SODAUNAM = (decimal)row["SODAUNAM"],
                                    CONGMASO = row["CONGMASO"].ToString(),
                                    STT = (int)row["STT"]
                                };
                    // Sorting by formula length puts every row with an empty CONGMASO first, so
                    // all detail rows are in dt0 before any total looks them up. Shorter formulas
                    // come before longer ones, and STT breaks ties.
                    var query1 = query.OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT).ToList();
                    foreach (var item in query1)
                    {
                        // An empty or single-space formula marks a detail row, which goes to the
                        // else branch and is copied as is.
                        itemcongmaso = item.CONGMASO.ToString() ;
                        if (itemcongmaso != "" && itemcongmaso != null && itemcongmaso != " ")
                        {
                            // congmason holds the codes this total refers to. They are compared
                            // against trimmed MASO values in dt0.
                            List<string> congmason = utility.List(itemcongmaso);
                            var query2 = (from myRow in dt0.Rows.Cast<DataRow>()
                                          where congmason.Contains(myRow["MASO"].ToString().Trim())
                                          select new
                                          {
                                              SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                              SODAUNAM = (decimal)myRow["SODAUNAM"]
                                          }).ToList();
                            // A total is summed in this pass only when each of its codes has a
                            // row. Otherwise it goes to dtCongMaSo and is worked out after every
                            // row has been placed.
                            if (query2.Count() >= congmason.Count && CoDuMaSo(dt0, congmason))
                            {
                                // This pass only adds. Codes marked with '-' are subtracted only
                                // in the second loop below.
                                DataRow rcongmaso = dt0.NewRow();
                                rcongmaso["CHITIEU"] = item.CHITIEU;
                                rcongmaso["MASO"] = item.MASO;
                                rcongmaso["THUYETMINH"] = item.THUYETMINH;
                                // For example, codes 01 and 02 holding SOCUOIKY 100 and 40 give a
                                // total of 140.
                                rcongmaso["SOCUOIKY"] = query2.Sum(c => c.SOCUOIKY);
                                rcongmaso["SODAUNAM"] = query2.Sum(c => c.SODAUNAM);
                                rcongmaso["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                                rcongmaso["STT"] = item.STT;
                                dt0.Rows.Add(rcongmaso);
                            }
                            else
                            {
                                // The amounts copied here are not read later, because the second
                                // loop works out both sums again from the formula.
                                DataRow rcongmaso = dtCongMaSo.NewRow();
                                rcongmaso["CHITIEU"] = item.CHITIEU;
                                rcongmaso["MASO"] = item.MASO;
                                rcongmaso["THUYETMINH"] = item.THUYETMINH;
                                rcongmaso["SOCUOIKY"] = item.SOCUOIKY;
                                rcongmaso["SODAUNAM"] = item.SODAUNAM;
                                rcongmaso["CONGMASO"] = item.CONGMASO;
                                rcongmaso["STT"] = item.STT;
                                dtCongMaSo.Rows.Add(rcongmaso);
                            }
                        }
                        else
                        {
                            DataRow rDatacha = dt0.NewRow();
                            rDatacha["CHITIEU"] = item.CHITIEU;
                            rDatacha["MASO"] = item.MASO;
                            rDatacha["THUYETMINH"] = item.THUYETMINH;
                            rDatacha["SOCUOIKY"] = item.SOCUOIKY;
                            rDatacha["SODAUNAM"] = item.SODAUNAM;
                            // A single-space CONGMASO trims to empty and gets flag 0, the same as
                            // a detail row.
                            rDatacha["CONGMASO"] = item.CONGMASO.Trim() != "" ? 1 : 0;
                            rDatacha["STT"] = item.STT;
                            dt0.Rows.Add(rDatacha);
                        }
                    }
                    var query2a = from row in dtCongMaSo.Rows.Cast<DataRow>()
                                  select new
                                  {
                                      CHITIEU = row["CHITIEU"].ToString(),
                                      MASO = row["MASO"].ToString(),
                                      THUYETMINH = row["THUYETMINH"].ToString(),
                                      SOCUOIKY = (decimal)row["SOCUOIKY"],
                                      SODAUNAM = (decimal)row["SODAUNAM"],
                                      CONGMASO = row["CONGMASO"].ToString(),
                                      STT = (int)row["STT"]
                                  };
                    // Deferred totals are handled in STT order and each is added to dt0 at once. A
                    // later total can use an earlier one, but a code whose row has a higher STT
                    // finds nothing yet and adds zero.
                    var query3 = query2a.OrderBy(c => c.STT).ToList();
                    foreach (var item in query3)
                    {
                        itemcongmaso = item.CONGMASO;
                        DataRow rcongmaso = dt0.NewRow();
                        List<string> lstArr = utility.List(itemcongmaso);
                        // Both sums start at zero, so a code with no matching row changes nothing.
                        decimal sumSoDauNam = 0, sumSoCuoiKy = 0;
                        foreach (string itemcongmaso1 in lstArr)
                        {
                            // A code containing '-' is matched after the dash is replaced and
                            // trimmed, so "-11" looks up MASO "11" and its amounts are subtracted.
                            if (itemcongmaso1.Trim().Contains('-') == true)
                            {
                                var query1a = (from myRow in dt0.Rows.Cast<DataRow>()
                                               where myRow["MASO"].ToString().Trim() == itemcongmaso1.Replace('-', ' ').Trim()
                                               select new
                                               {
                                                   SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                                   SODAUNAM = (decimal)myRow["SODAUNAM"]
                                               }).ToList();
                                // For example, ["10","-11"] with SOCUOIKY 500 and 200 gives +500 −
                                // 200 = 300.
                                sumSoDauNam -= query1a.Sum(c => c.SODAUNAM);
                                sumSoCuoiKy -= query1a.Sum(c => c.SOCUOIKY);
                            }
                            else
                            {
                                var query5 = (from myRow in dt0.Rows.Cast<DataRow>()
                                              where myRow["MASO"].ToString().Trim() == itemcongmaso1.Trim()
                                              select new
                                              {
                                                  SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                                  SODAUNAM = (decimal)myRow["SODAUNAM"]
                                              }).ToList();
                                sumSoDauNam += query5.Sum(c => c.SODAUNAM);
                                sumSoCuoiKy += query5.Sum(c => c.SOCUOIKY);
                            }
                        }
                        rcongmaso["CHITIEU"] = item.CHITIEU;
                        rcongmaso["MASO"] = item.MASO;
                        rcongmaso["THUYETMINH"] = item.THUYETMINH;
                        rcongmaso["SOCUOIKY"] = sumSoCuoiKy;
                        rcongmaso["SODAUNAM"] = sumSoDauNam;
                        // CONGMASO is non-blank for every deferred row, so this flag is always 1.
                        rcongmaso["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                        rcongmaso["STT"] = item.STT;
                        dt0.Rows.Add(rcongmaso);
                    }
                    var query2b = from row in dt0.Rows.Cast<DataRow>()
                                  select new
                                  {
                                      CHITIEU = row["CHITIEU"],
                                      MASO = row["MASO"],
                                      THUYETMINH = row["THUYETMINH"],
                                      SOCUOIKY = row["SOCUOIKY"],
                                      SODAUNAM = row["SODAUNAM"],
                                      CONGMASO = row["CONGMASO"],
                                      STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0
                                  };
                    // dt0 holds detail rows first, then first-pass totals, then deferred totals.
                    // Sorting by STT puts them back into report order for the template's Data
                    // range.
                    var query4 = query2b.OrderBy(c => c.STT).ToList();
                    fr.AddTable("Data", query4);
                    // ToShortDateString formats the dates in the current culture.
                    fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    // The vendor credit line and the application's product version are shown only
                    // when TenCongTyFSC is set. Otherwise single spaces fill both template fields.
                    if (DaldadexStatic.Company.TenCongTyFSC != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                        string phienban = "Daldadex " + Application.ProductVersion;
                        fr.SetValue("PhienBan", phienban);
                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }


                    // For a QD value other than these two, MauSo and QuyetDinh are not set.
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

                    // idReport picks the template. Run is called only for "ACR05_3" and "ACR05_4",
                    // and writes the file as .xls under pathTemp.
                    if (idReport == "ACR05_3")
                    {
                        fr.Run(DaldadexStatic.pathTemplate + @"Reports_BaoCaoKetQuaKinhDoanh.xlsx", pathTemp + @"\" + FileName + ".xls");
                    }
                    if (idReport == "ACR05_4")
                    {
                        fr.Run(DaldadexStatic.pathTemplate + @"Reports_BaoCaoLuuChuyenTienTe.xlsx", pathTemp + @"\" + FileName + ".xls");
                    }
                    // This path is returned whatever the value of idReport.
                    _result = pathTemp + @"\" + FileName + ".xls";
                 }
            }
            // The result is string.Empty when the procedure returned no rows, and otherwise the
            // output file path.
            return _result;
        }
        #endregion
        #endregion
    }
}
