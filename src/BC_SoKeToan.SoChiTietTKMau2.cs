/*
 * Builds a detail ledger for one account, split by the selected sub-accounts, and writes it as a
 * FlexCel spreadsheet. SoChiTietTK_Mau2 runs one query per selected sub-account and gathers the
 * results into shared tables keyed by a caret-suffixed MAAO. It then keeps only the sub-accounts
 * that have entries in the period. For each kept sub-account, SoDuDauKyNo and SoDuDauKyCo split
 * one signed opening balance read by SoDuDauKy. Period totals are combined with the summed opening
 * balances into a closing balance before the template is filled, and the output path (or an empty
 * string) is returned.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using FlexCel.Report;
using Daldadex.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;

namespace Daldadex.Reporting
{
    partial class BC_SoKeToan
    {
         #region  Sổ chi tiết TKế - Dạng 2
                /// <summary>
                /// Returns the path of the .xls written under pathTemp, named by a new GUID, or an
                /// empty string when no selected sub-account has entries. AIDChiTiet must hold only
                /// DM_ChiTiet items, because the foreach casts each element to that type.
                /// </summary>
                public string SoChiTietTK_Mau2(DateTime startDate1,DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet,string pathTemp)
        {
            // Widening to whole days makes the range run from midnight of the first day to
            // 23:59:59 of the last, whatever times the caller passed.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 00, 00,00);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A fresh GUID per call gives repeated runs distinct output files in the same pathTemp
            // folder.
            string fileName = Guid.NewGuid().ToString();
            string filePath = string.Empty;
            using (FlexCelReport flexCelReport = new FlexCelReport(true))
            {

                // dt collects entry rows from every sub-account, dt1 collects MA/TEN/MAAO identity
                // rows, and dt2 holds one identity row per selected item.
                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                DataTable dt2 = new DataTable();
                dt2.Columns.Add("MA", typeof(string));
                dt2.Columns.Add("TEN", typeof(string));
                dt2.Columns.Add("MAAO", typeof(string));



                if (AIDChiTiet.Count != 0)
                {
                    foreach (DM_ChiTiet ct in AIDChiTiet)
                    {
                        // The trailing caret is added to every MAAO stored in dt, dt1 and dt2, so
                        // the key comparisons made later line up across all three tables.
                        string maao = ct.MaAo + "^";
                        DataRow dr2 = dt2.NewRow();
                        dr2["MA"] = ct.Ma;
                        dr2["TEN"] = ct.Ten != "" ? ct.Ten : "";
                        dr2["MAAO"] = maao;
                        dt2.Rows.Add(dr2);       
                        // One stored-procedure call per sub-account; the two projections below
                        // read the same result, one for identity rows and one for full entry rows.
                        DataTable dtSP1 = sqlAssistant.storetableSoCTTaiKhoan("REPORTS_SOCHITIETTAIKHOANTAI", "Data", startDate, endDate, taiKhoan, IDNhom, maao);
                        var list2 = dtSP1.Rows.Cast<DataRow>().Select(myRow => new { MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "", MAAO = myRow["MAAO"] + "^" }).ToList();
                        var list2Temp = dtSP1.Rows.Cast<DataRow>().Select(myRow => new { ID = myRow["ID"].ToString(), IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), CHA = myRow["CHA"].ToString(), MA = myRow["MA"].ToString(), MAAO = myRow["MAAO"] + "^", TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "", NGAYGHISO = myRow["NGAYGHISO"], NGAYCHUNGTU = myRow["NGAYCHUNGTU"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = myRow["SOTIENNO"], SOTIENCO = myRow["SOTIENCO"] }).ToList();

                        DataTable dtSP2 = DataSetLinqOperators.CopyToDataTable2(list2);                 
                        // Merge into a table without a primary key appends rows, so both tables
                        // accumulate across iterations; duplicates are removed later by Distinct.
                        dt1.Merge(dtSP2);

                        DataTable dtCT_1 = DataSetLinqOperators.CopyToDataTable2(list2Temp);
                        dt.Merge(dtCT_1);



                    }
                }
                // Adding the selected items after the query results puts every selected
                // sub-account into dt1 even when its query returned nothing, so dt1 is empty only
                // when AIDChiTiet is empty.
                dt1.Merge(dt2);

                if (dt1.Rows.Count == 0)
                {
                    filePath = string.Empty;

                }
                else
                {
                    #region Insert record to temp
                    
                    DataTable dtKetQua = new DataTable();
                    // Distinct compares MA, TEN and MAAO together, so an identical triple coming
                    // from both the query and the selection list collapses to one entry.
                    var data = (from myRow in dt1.Rows.Cast<DataRow>() select new { MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "", MAAO = myRow["MAAO"].ToString() }).Distinct().ToList();
                    foreach (var item in data)
                    {

                        // For each key, matching entries are deduplicated and sorted by posting
                        // date before being appended, so dtKetQua stays grouped by sub-account in
                        // the order of data.
                        IEnumerable<DataRow> rowsChiTiet = from myRow in dt.Rows.Cast<DataRow>()
                                                         where myRow.Field<string>("MAAO") == item.MAAO                                                        
                                                         select myRow;
                        var dataChiTietMaAo = (from myRow in rowsChiTiet select new { ID = myRow["ID"].ToString(), IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), CHA = myRow["CHA"].ToString(), MA = myRow["MA"].ToString(), MAAO = myRow["MAAO"].ToString(), TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "", NGAYGHISO = myRow["NGAYGHISO"], NGAYCHUNGTU = myRow["NGAYCHUNGTU"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = myRow["SOTIENNO"], SOTIENCO = myRow["SOTIENCO"] }).Distinct().ToList().OrderBy(c => c.NGAYGHISO);
                        DataTable dtChiTietMaAo = DataSetLinqOperators.CopyToDataTable2(dataChiTietMaAo);
                        dtKetQua.Merge(dtChiTietMaAo);                                             

                    }
                    #endregion

                    // Sorting the whole set by NGAYGHISO interleaves the sub-accounts by date;
                    // OrderBy is stable, so entries that share a date keep their grouped order.
                    var dataChiTiet = (from myRow in dtKetQua.Rows.Cast<DataRow>() select new { ID = myRow["ID"].ToString(), IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), CHA = myRow["CHA"].ToString(), MA = myRow["MA"].ToString(), MAAO = myRow["MAAO"].ToString(), TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "", NGAYGHISO = myRow["NGAYGHISO"], NGAYCHUNGTU = myRow["NGAYCHUNGTU"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = myRow["SOTIENNO"], SOTIENCO = myRow["SOTIENCO"] }).Distinct().ToList().OrderBy(c => c.NGAYGHISO);

                    // Collects the keys of sub-accounts that actually have entries, so selected
                    // sub-accounts with none can be dropped from the balance table.
                    List<string> listMAAO = new List<string>();
                    foreach (DataRow row in dtKetQua.Rows)
                    {
                        listMAAO.Add(row["MAAO"].ToString());
                    }

                    DataTable dtMa = DataSetLinqOperators.CopyToDataTable2(data);
                    // Each surviving sub-account costs two stored-procedure calls, one through
                    // SoDuDauKyNo and one through SoDuDauKyCo. ToList runs them once, and the
                    // OrderBy after it only sorts that list, so Count, Sum and the report do not
                    // query again. Example: a signed balance of -150 gives SODUNO 0, SODUCO 150
                    // and SODUCONG -150.
                    var dataSoDu = dtMa.Rows.Cast<DataRow>()
                        .Where(myRow => listMAAO.Contains(myRow["MAAO"].ToString()))
                        .Select(myRow =>
                        {
                            string maao = myRow["MAAO"].ToString();
                            decimal soDuNo = SoDuDauKyNo(startDate, taiKhoan, IDNhom, maao);
                            decimal soDuCo = SoDuDauKyCo(startDate, taiKhoan, IDNhom, maao);
                            return new { MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString(), MAAO = maao, SODUNO = soDuNo, SODUCO = soDuCo, SODUCONG = soDuNo - soDuCo };
                        }).Distinct().ToList().OrderBy(c => c.MAAO);

                    // The list is empty only when no selected sub-account has entries in the
                    // period; in that case no file is written.
                    if (dataSoDu.Count() != 0)
                    {
                        flexCelReport.AddTable("Data", dataChiTiet);
                        flexCelReport.AddTable("Data1", dataSoDu);

                        flexCelReport.SetValue("TheoTaiKhoan", taiKhoan);
                        flexCelReport.SetValue("FromDate", startDate.ToShortDateString());
                        flexCelReport.SetValue("ToDate", endDate.ToShortDateString());
                        flexCelReport.SetValue("DonViTien", DaldadexStatic.Company.DonViTien);
                        flexCelReport.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        flexCelReport.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                        

                        // The footer credit and version text are filled only when a name is
                        // configured; otherwise both cells get a single space.
                        if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                        {
                            flexCelReport.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                            string phienban = "Daldadex " + Application.ProductVersion;
                            flexCelReport.SetValue("PhienBan", phienban);
                        }
                        else
                        {
                            flexCelReport.SetValue("Company", " ");
                            flexCelReport.SetValue("PhienBan", " ");
                        }
                        // The legal-basis caption follows the configured regime, and any other
                        // regime leaves it blank.
                        if(DaldadexStatic.QD==QD.QD_48)
                        {

                             flexCelReport.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        }
                        else if (DaldadexStatic.QD==QD.QD_15)
                        {

                            flexCelReport.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        }
                        else
                        {
                            flexCelReport.SetValue("QuyetDinh", "");
                        }
                        // Single quotes in the account code are doubled to keep the SQL literal
                        // well-formed. When no row matches, the caption falls back to the bare
                        // code.
                        string strKetQua4 = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + (taiKhoan ?? "").Replace("'", "''") + "'";
                        DataTable dtKetQua5 = sqlAssistant.GetDataTable(strKetQua4);
                        if (dtKetQua5.Rows.Count == 0)
                        {
                            flexCelReport.SetValue("TaiKhoan", taiKhoan );

                        }
                        else
                        {
                            flexCelReport.SetValue("TaiKhoan", taiKhoan + " - " + dtKetQua5.Rows[0][0].ToString());

                        }

                        // The decimal casts require both amount columns to hold decimal values; a
                        // DBNull or any other type throws InvalidCastException here. Distinct
                        // drops rows that are identical across every projected column before they
                        // are summed.
                        var dataTinhTong = (from myRow in dtKetQua.Rows.Cast<DataRow>() select new { ID = myRow["ID"].ToString(), IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), CHA = myRow["CHA"].ToString(), MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "", NGAYGHISO = myRow["NGAYGHISO"], NGAYCHUNGTU = myRow["NGAYCHUNGTU"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = (decimal)myRow["SOTIENNO"], SOTIENCO = (decimal)myRow["SOTIENCO"] }).Distinct().ToList();

                        decimal TongNO = dataTinhTong.Sum(c => c.SOTIENNO) ;
                        decimal TongCO = dataTinhTong.Sum(c => c.SOTIENCO);

                        // Example: debit 300 and credit 1000 give -700. Adding a summed opening
                        // balance of 500 gives -200, so SODUTONGNO is 0 and SODUTONGCO is 200.
                        decimal SoDuTongNO = TongNO - TongCO;

                        decimal TongSoDuDauKy = dataSoDu.Sum(c => c.SODUCONG);
                        
                        flexCelReport.SetValue("TONGTIENCO", TongCO);
                        flexCelReport.SetValue("TONGTIENNO", TongNO);
                        
                        
                        // At most one of the two closing cells is nonzero, and both are 0 when the
                        // balance nets to zero.
                        flexCelReport.SetValue("SODUTONGNO", (SoDuTongNO + TongSoDuDauKy) > 0 ? (SoDuTongNO + TongSoDuDauKy) : 0);
                        flexCelReport.SetValue("SODUTONGCO", (SoDuTongNO + TongSoDuDauKy) < 0 ? Math.Abs(SoDuTongNO + TongSoDuDauKy) : 0);
                        // Run fills the template and writes the output file; filePath is assigned
                        // only after Run returns.
                        flexCelReport.Run(DaldadexStatic.pathTemplate + "Reports_SoChiTietTaiKhoan.xlsx", pathTemp + "\\" + fileName + ".xls");

                        filePath = pathTemp + "\\" + fileName + ".xls";
                    }
                    else
                    {
                        filePath = string.Empty;
                    }

                }
            }
            
            return filePath;
        
        }
        
        /// <summary>
        /// The sub-account's opening debit before startDate: its signed balance when positive, else 0.
        /// </summary>
        private decimal SoDuDauKyNo(DateTime startDate, string taiKhoan, Guid IDNhom, string maao)
        {
            return Math.Max(SoDuDauKy(startDate, taiKhoan, IDNhom, maao), 0);
        }

        /// <summary>
        /// The sub-account's opening credit before startDate: the size of its signed balance when negative, else 0.
        /// </summary>
        private decimal SoDuDauKyCo(DateTime startDate, string taiKhoan, Guid IDNhom, string maao)
        {
            // A signed balance of -150 gives 150 here and 0 from SoDuDauKyNo, so at most one of
            // the pair is nonzero.
            return Math.Max(-SoDuDauKy(startDate, taiKhoan, IDNhom, maao), 0);
        }

        /// <summary>
        /// Returns one sub-account's signed opening balance before startDate, which its two callers
        /// read as positive for debit and negative for credit.
        /// </summary>
        private decimal SoDuDauKy(DateTime startDate, string taiKhoan, Guid IDNhom, string maao)
        {
            // Reads the first cell of the first row as text and parses it with the current
            // culture. An empty result set, or a DBNull cell (whose text is empty), throws instead
            // of giving zero.
            return Convert.ToDecimal(this.sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, maao, taiKhoan).Rows[0][0].ToString());
        }
        #endregion
    
                
                
    }
}
