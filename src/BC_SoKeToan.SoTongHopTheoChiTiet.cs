/*
 * Builds two general-ledger summary reports by filling FlexCel Excel templates and returns the
 * path of the generated file. SoTongHopChiTietTaiKhoan passes one stored-procedure result for a
 * single account and detail group straight to its template. SoTongHopTheoTatCaCacChiTiet instead
 * assembles its own table, one group at a time. For each group it merges the group's detail list
 * with opening-balance and movement rows, then appends total and net-balance rows. Both methods
 * set the same header values from DaldadexStatic before calling Run, and each writes to a fresh
 * GUID-named .xls under pathTemp.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using FlexCel.Report;
using System.Linq;
using System.Data.SqlClient;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using System.Data.Common;
using System.Security.Cryptography;
using DevExpress.XtraEditors;

namespace Daldadex.Reporting
{
    partial class BC_SoKeToan
    {
        public string SoTongHopChiTietTaiKhoan(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, string pathTemp)
        {
            // The time of day is dropped from both inputs so the range covers whole days: a start
            // at 14:30 becomes 00:00:00 and the end becomes 23:59:59 of its day.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // January 1 of the start date's year, passed to the procedure along with the range.
            DateTime startOfYear = new DateTime(startDate.Year, 01, 1, 00, 00, 00);

            // A new GUID per call gives each output file a distinct name, so repeated runs into
            // the same pathTemp do not overwrite one another.
            string uniqueId = string.Format("{0}", Guid.NewGuid());
            string pathReportTemp = string.Empty;

            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // The procedure result goes to the template unchanged as the "Data" table; no
                // totals are computed in C# for this report.
                DataTable getData = sqlAssistant.storeTableParameterSoTHCTTaiKhoan("REPORTS_SOTHCHITIETTAIKHOAN", "Data", startDate, endDate, startOfYear, taiKhoan, IDNhom);

                fr.AddTable("Data", getData);

                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());

                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                // The credit line and version text appear only when TenCongTyFSC is non-empty;
                // otherwise a single space is set so the template fields still get a value.
                if (DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);

                    string version = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", version);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }

                // The decree caption depends on DaldadexStatic.QD; any value other than the two
                // handled ones leaves the caption empty.
                if (DaldadexStatic.QD == QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (DaldadexStatic.QD == QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }

                fr.SetValue("TheoTaiKhoan", taiKhoan);

                // Single quotes in the account code are doubled so the code is embedded as one SQL
                // string literal, and a null code is treated as empty.
                string sql = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + (taiKhoan ?? "").Replace("'", "''") + "'";
                var getTenTK = sqlAssistant.GetDataTable(sql);
                // When no account row matches, the heading shows the code alone; otherwise it
                // shows "code - name" from the first row returned.
                if (getTenTK.Rows.Count == 0)
                {
                    fr.SetValue("TaiKhoan", taiKhoan);
                }
                else
                {
                    fr.SetValue("TaiKhoan", taiKhoan + " - " + getTenTK.Rows[0][0].ToString());
                }

                // Every SetValue and AddTable call must come before Run, because Run fills the
                // template from whatever has been registered by then.
                fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietTaiKhoanTheoChiTiet.xlsx", pathTemp + "\\" + uniqueId + ".xls");

                pathReportTemp = pathTemp + "\\" + uniqueId + ".xls";
            }
            return pathReportTemp;
        }

        /// <summary>
        /// Report over several detail groups. Each element of listNhom must be a DMS_NhomChiTiet,
        /// because the foreach cast throws for any other type. The method returns the path of the
        /// written .xls file.
        /// </summary>
        public string SoTongHopTheoTatCaCacChiTiet(DateTime startDate1, DateTime endDate1, ArrayList listNhom, string pathTemp)
        {
            string uniqueId1 = string.Format("{0}", Guid.NewGuid());
            string pathReportTemp = string.Empty;

            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            using (FlexCelReport fr = new FlexCelReport(true))
            {

                // Hand-built table that the template reads as "Data". Per group it holds a header
                // row, the detail rows that have activity and, if there are any, a total row and a
                // net-balance row. IDNHOM ties every row to its group for the later sums.
                DataTable mGetData = new DataTable();
                mGetData.Columns.Add("MA", typeof(string));
                mGetData.Columns.Add("MAAO", typeof(string));
                mGetData.Columns.Add("TEN", typeof(string));
                mGetData.Columns.Add("SODUNODAUKY", typeof(decimal));
                mGetData.Columns.Add("SODUCODAUKY", typeof(decimal));
                mGetData.Columns.Add("PHATSINHNO", typeof(decimal));
                mGetData.Columns.Add("PHATSINHCO", typeof(decimal));
                mGetData.Columns.Add("SODUCUOIKYNO", typeof(decimal));
                mGetData.Columns.Add("SODUCUOIKYCO", typeof(decimal));
                mGetData.Columns.Add("IDNHOM", typeof(string));
                mGetData.Columns.Add("CHA", typeof(int));

                foreach (DMS_NhomChiTiet DM in listNhom)
                {
                    // The query appends '^' to MAAO as MAAO1, so the StartsWith matches below
                    // respect code boundaries. "01^" is a prefix of "01^..." but not of "011^".
                    string sql = "SELECT DM.MA, DM.MAAO, DM.Ten, DM.IDNhom, DM.MAAO " +
                        " || '^'" +
                        " AS MAAO1,DM.CHA FROM DM_ChiTiet DM WHERE UUID_TO_CHAR(DM.IDNhom) ='" + DM.ID.ToFireBird() + "' ORDER BY DM.MAAO";

                    DataTable dt1 = sqlAssistant.GetDataTable(sql);

                    // Opening balances for the group, limited to the group's
                    // ListTaiKhoanPrintTongHop accounts; DUDAU is signed, with positive read as
                    // debit and negative as credit below.
                    DataTable result = sqlAssistant.storeTableParameterIDNhom_TK("REPORTS_SODUSOTONGHOPTATCA", "Data", startDate, endDate, DM.ID, DM.ListTaiKhoanPrintTongHop);
                    var listDuDau = (from DataRow myRow in result.Rows
                             select new
                             {
                                 MAAO = myRow["MAAO"].ToString(),
                                 MAAO1 = myRow["MAAO1"].ToString(),
                                 DUDAU = (decimal)myRow["DUDAU"],
                                 IDNHOM = (Guid)myRow["IDNHOM1"],
                             }).ToList();

                    // Debit and credit movements in the period for the same group and account
                    // list.
                    DataTable result2 = sqlAssistant.storeTableParameterIDNhom_TK("REPORTS_PHATSINHSOTONGHOPTATCA", "Data", startDate, endDate, DM.ID, DM.ListTaiKhoanPrintTongHop);
                    var listPhatSinh = (from DataRow myRow in result2.Rows
                                   select new
                                   {
                                       MAAO = myRow["MAAO"].ToString(),
                                       MAAO1 = myRow["MAAO1"].ToString(),
                                       PHATSINHNO = (decimal)myRow["PHATSINHNO"],
                                       PHATSINHCO = (decimal)myRow["PHATSINHCO"],
                                       IDNHOM = (Guid)myRow["IDNHOM1"],
                                   }).ToList();

                    var listChiTiet = (from DataRow myRow in dt1.Rows
                              select new
                              {
                                  MA = myRow["MA"].ToString(),
                                  MAAO = myRow["MAAO"].ToString(),
                                  TEN = myRow["TEN"].ToString(),
                                  CHA = myRow["CHA"].ToString(),
                                  IDNHOM = (Guid)myRow["IDNHOM"],
                                  MAAO1 = myRow["MAAO1"].ToString()
                              }).ToList();

                    // Group header row showing only the group name; its amounts are zero, so it
                    // adds nothing when the group totals are summed later.
                    DataRow newrow = mGetData.NewRow();
                    newrow["MA"] = null;
                    newrow["MAAO"] = null;
                    newrow["TEN"] = DM.Ten.ToString();
                    newrow["SODUNODAUKY"] = 0;
                    newrow["SODUCODAUKY"] = 0;
                    newrow["PHATSINHNO"] = 0;
                    newrow["PHATSINHCO"] = 0;
                    newrow["SODUCUOIKYNO"] = 0;
                    newrow["SODUCUOIKYCO"] = 0;
                    newrow["CHA"] = 1;
                    newrow["IDNHOM"] = DM.ID.ToString();
                    mGetData.Rows.Add(newrow);

                    bool checkRow = false;
                    // Each detail's figures are the sums of every result row whose MAAO1 starts
                    // with the detail's MAAO1, so a detail also takes in amounts of codes nested
                    // under it.
                    foreach (var item in listChiTiet)
                    {
                        int demDuDau = (from a in listDuDau
                                      where a.MAAO1.StartsWith(item.MAAO1)
                                      select a.MAAO1).Count();

                        int demPhatSinh = (from a in listPhatSinh
                                       where a.MAAO1.StartsWith(item.MAAO1)
                                       select a.MAAO1).Count();

                        // Details with no matching balance or movement rows are skipped entirely.
                        if (demDuDau >= 1 || demPhatSinh >= 1)
                        {
                            decimal da = (from c in listDuDau
                                          where c.MAAO1.StartsWith(item.MAAO1)
                                          select c.DUDAU).Sum();

                            decimal ps1 = (from c in listPhatSinh
                                           where c.MAAO1.StartsWith(item.MAAO1)
                                           select c.PHATSINHNO).Sum();

                            decimal ps2 = (from c in listPhatSinh
                                           where c.MAAO1.StartsWith(item.MAAO1)
                                           select c.PHATSINHCO).Sum();

                            // Closing balance = opening + debit - credit. With da 500, ps1 200 and
                            // ps2 900, du is -200, shown as 200 in SODUCUOIKYCO and 0 in
                            // SODUCUOIKYNO.
                            decimal du = da + ps1 - ps2;

                            // Details that match rows but whose sums are all zero are also left
                            // out and do not count toward checkRow.
                            if (da != 0 || ps1 != 0 || ps2 != 0)
                            {
                                DataRow newrow1 = mGetData.NewRow();
                                newrow1["MA"] = item.MA;
                                newrow1["MAAO"] = item.MAAO;
                                newrow1["TEN"] = item.TEN;
                                // A signed balance is split into two non-negative columns:
                                // positive goes to debit (NO), negative goes to credit (CO) as its
                                // absolute value, and the other column gets 0.
                                newrow1["SODUNODAUKY"] = da > 0 ? da : 0;
                                newrow1["SODUCODAUKY"] = da < 0 ? Math.Abs(da) : 0;
                                newrow1["PHATSINHNO"] = ps1;
                                newrow1["PHATSINHCO"] = ps2;
                                newrow1["SODUCUOIKYNO"] = du > 0 ? du : 0;
                                newrow1["SODUCUOIKYCO"] = du < 0 ? Math.Abs(du) : 0;
                                // The flag is 1 when the detail's CHA text is empty or the
                                // all-zero GUID text, and 0 otherwise; header and summary rows
                                // always use 1.
                                newrow1["CHA"] = item.CHA.ToString() == "" || item.CHA.ToString() == null || item.CHA.ToString() == "00000000-0000-0000-0000-000000000000" ? 1 : 0;
                                newrow1["IDNHOM"] = (item.IDNHOM).ToString();
                                mGetData.Rows.Add(newrow1);

                                checkRow = true;
                            }
                        }
                    }

                    // Summary rows are added only when at least one detail row was written, so a
                    // group with no activity shows just its header.
                    if (checkRow == true)
                    {
                        // These sums run before the total row is added, so the total does not
                        // count itself; they cover the header and detail rows tagged with this
                        // group's ID.
                        decimal duDauNo = mGetData.AsEnumerable().Where(c => (string)c["IDNHOM"] == DM.ID.ToString()).Sum(c => (decimal)c["SODUNODAUKY"]);
                        decimal duDauCo = mGetData.AsEnumerable().Where(c => (string)c["IDNHOM"] == DM.ID.ToString()).Sum(c => (decimal)c["SODUCODAUKY"]);
                        decimal duCuoiNo = mGetData.AsEnumerable().Where(c => (string)c["IDNHOM"] == DM.ID.ToString()).Sum(c => (decimal)c["SODUCUOIKYNO"]);
                        decimal duCuoiCo = mGetData.AsEnumerable().Where(c => (string)c["IDNHOM"] == DM.ID.ToString()).Sum(c => (decimal)c["SODUCUOIKYCO"]);

                        DataRow newrow2 = mGetData.NewRow();
                        newrow2["MA"] = null;
                        newrow2["MAAO"] = null;
                        newrow2["TEN"] = "Tổng cộng";
                        newrow2["SODUNODAUKY"] = duDauNo;
                        newrow2["SODUCODAUKY"] = duDauCo;
                        // The debit and credit movement totals are summed inline over the same
                        // group rows.
                        newrow2["PHATSINHNO"] = mGetData.AsEnumerable().Where(c => (string)c["IDNHOM"] == DM.ID.ToString()).Sum(c => (decimal)c["PHATSINHNO"]);
                        newrow2["PHATSINHCO"] = mGetData.AsEnumerable().Where(c => (string)c["IDNHOM"] == DM.ID.ToString()).Sum(c => (decimal)c["PHATSINHCO"]);
                        newrow2["SODUCUOIKYNO"] = duCuoiNo;
                        newrow2["SODUCUOIKYCO"] = duCuoiCo;
                        newrow2["CHA"] = 1;
                        newrow2["IDNHOM"] = DM.ID.ToString();
                        mGetData.Rows.Add(newrow2);

                        // Net-balance row: each side nets debit against credit and shows the
                        // difference on the larger side. With duDauNo 700 and duDauCo 300, it
                        // shows 400 opening debit and 0 opening credit.
                        DataRow newrow3 = mGetData.NewRow();
                        newrow3["MA"] = null;
                        newrow3["MAAO"] = null;
                        newrow3["TEN"] = "Số dư";
                        newrow3["SODUNODAUKY"] = duDauNo - duDauCo > 0 ? duDauNo - duDauCo : 0;
                        newrow3["SODUCODAUKY"] = duDauNo - duDauCo < 0 ? duDauCo - duDauNo : 0;
                        newrow3["PHATSINHNO"] = 0;
                        newrow3["PHATSINHCO"] = 0;
                        newrow3["SODUCUOIKYNO"] = duCuoiNo - duCuoiCo > 0 ? duCuoiNo - duCuoiCo : 0;
                        newrow3["SODUCUOIKYCO"] = duCuoiNo - duCuoiCo < 0 ? duCuoiCo - duCuoiNo : 0;
                        newrow3["CHA"] = 1;
                        newrow3["IDNHOM"] = DM.ID.ToString();
                        mGetData.Rows.Add(newrow3);
                    }
                }

                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                if (DaldadexStatic.QD == QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (DaldadexStatic.QD == QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }

                if (DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                    string version = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", version);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }

                // The table is registered only after every group has been processed, so the
                // template receives all groups in listNhom order.
                fr.AddTable("Data", mGetData);
                fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopTheoTatCaCacChiTiet.xlsx", pathTemp + "\\" + uniqueId1 + ".xls");

                // The returned path is the same one passed to Run.
                pathReportTemp = pathTemp + "\\" + uniqueId1 + ".xls";

            }

            return pathReportTemp;
        }
    }
}
