/*
 * Builds the general-journal Excel report for a date range. It fetches rows from the
 * REPORTS_SONHATKYCHUNG procedure through sqlAssistant and sets company, form and footer header
 * fields on a FlexCel report. It adds both the raw rows and a per-voucher summary table, along
 * with debit and credit totals. The report is written to a GUID-named file under pathTemp, and the
 * method returns that path, or an empty string when the range has no rows.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Daldadex.Common.Utils;
using FlexCel.Report;
using FirebirdSql.Data.FirebirdClient;
using DevExpress.XtraEditors;
namespace Daldadex.Reporting
{
    internal partial class BC_SoKeToan
    {
        #region Reports
        public string SoNKC(DateTime startDate1, DateTime endDate1, string pathTemp)
        {
            // Both bounds are widened to whole days, so 5 Mar 14:30 to 7 Mar 09:00 queries 5 Mar
            // 00:00:00 through 7 Mar 23:59:59.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A fresh GUID name means repeated runs into the same temp folder never reuse an
            // output file.
            string fileName = Guid.NewGuid().ToString();
            string file = string.Empty;

            using (FlexCelReport flexCelReport = new FlexCelReport(true))
            {
                DataTable dataTable = sqlAssistant.storeTableParameterStartDateEndDate("REPORTS_SONHATKYCHUNG", "Data", startDate, endDate);
                // When the range has no rows, no file is produced and the caller receives an empty
                // string.
                if (dataTable.Rows.Count == 0)
                {
                    file = string.Empty;
                }
                else
                {
                    flexCelReport.AddTable("Data", dataTable);
                    flexCelReport.SetValue("FromDate", startDate.ToShortDateString());
                    flexCelReport.SetValue("ToDate", endDate.ToShortDateString());
                    flexCelReport.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    flexCelReport.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    flexCelReport.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    // The software-credit and version footer is filled only when TenCongTyFSC
                    // differs from the empty string; otherwise single spaces keep the template
                    // cells blank.
                    if (DaldadexStatic.Company.TenCongTyFSC != "")
                    {
                        flexCelReport.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                        String PhienBan = "Daldadex " + Application.ProductVersion;
                        flexCelReport.SetValue("PhienBan", PhienBan);

                    }
                    else
                    {
                        flexCelReport.SetValue("Company", " ");
                        flexCelReport.SetValue("PhienBan", " ");
                    }
                    // The form number and regulation header depend on DaldadexStatic.QD. Any value
                    // other than 48 or 15 leaves both fields blank.
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        flexCelReport.SetValue("MauSo", "Mẫu số S03a-DNN");
                        flexCelReport.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        flexCelReport.SetValue("MauSo", "Mẫu số S03a-DN");
                        flexCelReport.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        flexCelReport.SetValue("MauSo", "");
                        flexCelReport.SetValue("QuyetDinh", "");
                    }
                    // Projecting onto voucher-level columns drops the amount columns, so detail
                    // lines of one voucher become equal anonymous objects that Distinct merges
                    // into one row. Dates are parsed from strings, so a null date would throw.
                    var query = dataTable.Rows.Cast<DataRow>().Select(
                                myRow => new
                                {
                                    IDCHUNGTU = myRow["IDCHUNGTU"],
                                    NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                    SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                    NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                    HOTEN = myRow["HOTEN"].ToString() + " - ",
                                    DIENGIAI = myRow["DIENGIAI"].ToString(),
                                }).Distinct();
                    flexCelReport.AddTable("Data1", query.ToList());

                    // Totals are summed over every detail row, not the merged Data1 list, so
                    // amounts are not lost by the merge.
                    decimal Tienno = 0;
                    decimal Tienco = 0;
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        Tienco = Tienco + Convert.ToDecimal(dataTable.Rows[i]["SOTIENCO"].ToString());
                        Tienno = Tienno + Convert.ToDecimal(dataTable.Rows[i]["SOTIENNO"].ToString());
                    }
                    flexCelReport.SetValue("TONGTIENCO", Tienco);
                    flexCelReport.SetValue("TONGTIENNO", Tienno);
                    // pathTemplate is joined to the template name without a separator, while
                    // pathTemp gets a backslash added.
                    flexCelReport.Run(DaldadexStatic.pathTemplate + "Reports_SoNhatKyChung.xlsx", pathTemp + "\\" + fileName + ".xls");
                    file = pathTemp + "\\" + fileName + ".xls"; 
                }
            }
            return file;
        }
    #endregion
    }
}
