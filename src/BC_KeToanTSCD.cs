/*
 * Builds fixed-asset accounting reports as Excel files by filling FlexCel templates with data from
 * stored procedures and catalog queries. Each public method widens the chosen dates to whole days
 * and turns the selected catalog entries into an asset code filter. It then fetches rows through
 * the shared SQLAssistant, reshapes or totals them in memory with LINQ, and passes header values
 * and tables to a FlexCelReport. Finally it runs the report against a template under
 * DaldadexStatic.pathTemplate and writes a GUID-named .xls file into pathTemp. The methods are
 * independent of each other and need no call order. Besides the SQLAssistant instance, they share
 * only the static company and regulation settings they read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
using FlexCel.Report;
using System.Windows.Forms;
namespace Daldadex.Reporting
{
    /// <summary>
    /// Holds one report builder per public method. Each method returns the full path of the file it
    /// wrote, and keeps nothing between calls apart from the SQL helper.
    /// </summary>
    internal class BC_KeToanTSCD
    {
        /// <summary>
        /// Shared by every report method of this instance, both for inline SQL (GetDataTable) and
        /// for the stored-procedure calls that take a date range, an account and a code filter.
        /// </summary>
        SQLAssistant sqlAssistant = new SQLAssistant();
        Utility utility = new Utility();
        /// <summary>
        /// Builds the asset card report for any number of selected assets by querying them in
        /// batches. It fills three template tables: the distinct asset codes as the group frame
        /// ("Data"), the ledger rows ("Data1") and the depreciation rows ("Data2"). It returns an
        /// empty string instead of a path when the ledger query yields no rows.
        /// </summary>
        public string TheTSCD1(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            // A new GUID per call gives each output file a unique name, so repeated runs into the
            // same pathTemp folder do not overwrite each other.
            string fileRandom = System.Guid.NewGuid().ToString();//luutru

            // The start date is moved to midnight and the end date to 23:59:59, so both chosen
            // days are covered in full. For example, picking day A through day B queries from A
            // 00:00:00 to B 23:59:59, whatever times the pickers carried.
            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            // numberof is the batch size for asset codes per stored-procedure call, and startat is
            // the running offset into chitiet.
            int numberof = 30; int startat = 0;
            string ma = "";
            DataTable tb = new DataTable();
            DataTable tbkh = new DataTable();
            try
            {
                while (true)
                {

                    // Pages through the asset codes 30 at a time with Skip/Take. With 65 selected
                    // assets the loop sends 30, 30 and then 5 codes; the fourth pass takes nothing
                    // and ends the loop. Cast fails if chitiet holds anything other than
                    // DM_ChiTiet.
                    List<string> lstMA = chitiet.Cast<Daldadex.Common.Entity.DM_ChiTiet>().Select(a => a.Ma).Skip(startat).Take(numberof).ToList<string>();
                    // This is the only exit from the while(true) loop. It is reached once the
                    // offset passes the end of the list, or at once when chitiet is empty.
                    if (lstMA == null || lstMA.Count() == 0)
                        break;
                    int i = 1;
                    ma = "";
                    // Joins the batch into one comma-separated string with no trailing comma;
                    // codes A, B and C become "A,B,C".
                    foreach (string item in lstMA)
                    {
                        if (i == 1)
                            ma = ma + item;
                        else
                            ma = ma + "," + item;
                        i++;
                    }
                    // The ledger procedure is called with the management account, while the
                    // depreciation procedure below gets the depreciation account. Both receive the
                    // same code batch and date range.
                    DataTable tmp = sqlAssistant.storeTableParameterTheTSCD("REPORTS_THETSCD", "Data", ngay1, ngay2, taikhoanquanly, ma);
                    // Merge adds each batch's rows to the running table. On the first batch the
                    // empty table also takes on the columns of the result, so tb needs no schema
                    // set up beforehand.
                    tb.Merge(tmp);
                    DataTable tmp1 = sqlAssistant.storeTableParameterTheTSCD("REPORTS_GIATRIHAOMONTSCD", "Data", ngay1, ngay2, taikhoankhauhao, ma);
                    tbkh.Merge(tmp1);
                    startat += numberof;
                }
                // The header values are set only after every batch has been fetched, and the
                // template reads them by these exact names.
                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                // When TenCongTyFSC is not empty, the footer gets a credit line and the
                // application version. Otherwise both fields get a single space, so the template
                // cells still receive a value.
                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                // The regulation header is chosen by DaldadexStatic.QD. Values other than 48 and
                // 15 leave "QuyetDinh" unset in this report.
                if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "Ban hành theo QĐ số 48 Của Bộ trưởng BTC");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "Ban hành theo QĐ số 15 Của Bộ trưởng BTC");
                }
                //khung nhom
                var groups = from myRow in tb.AsEnumerable()
                             select new
                             {
                                 // Projects only the MA column of each ledger row, under the
                                 // property name TKCO, which is the name the template's "Data"
                                 // band uses.
                                 TKCO = myRow["MA"].ToString(),
                             };

                // Distinct works on anonymous types by value, so each asset code shows up once no
                // matter how many ledger rows it has.
                var groupList = groups.Distinct().ToList();

                // The names "Data", "Data1" and "Data2" must match the named ranges in
                // Reports_TheTaiSanCoDinh.xlsx. Renaming any of them here breaks the template
                // binding.
                fr.AddTable("Data", groupList);

                fr.AddTable("Data1", tb);
                fr.AddTable("Data2", tbkh);
                // The template is run only when at least one asset code came back. Otherwise no
                // file is written and FilePath stays empty, so callers must check for an empty
                // result before opening it.
                if (groupList.Count() > 0)
                {
                    fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_TheTaiSanCoDinh.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                    FilePath = pathTemp + "\\" + fileRandom + ".xls";
                }
                else
                    FilePath = string.Empty;

            }
            finally
            {
                // Disposing in finally releases the report object whether Run succeeds or throws.
                // An exception still reaches the caller, and nothing is returned in that case.
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
        /// <summary>
        /// Builds the asset card for exactly one asset. It lines up that asset's ledger vouchers
        /// with its yearly depreciation rows, one by one, into a single "Data" table with a running
        /// depreciation total. It also fills header fields from the asset detail record.
        /// </summary>
        public string TheTSCD(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            string fileRandom = System.Guid.NewGuid().ToString();//luutru

            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            string ma = ""; string maHienThi = ""; 
            // The code filter is taken only when exactly one entry is selected. With zero or
            // several entries, both ma and maHienThi stay empty and every query below runs with an
            // empty code.
            if (chitiet.Count == 1)
            {
                foreach (Daldadex.Common.Entity.DM_ChiTiet item in chitiet)
                {
                    // MaAo is the filter passed to the queries, while maHienThi keeps the display
                    // code Ma for the header fallback further down.
                    ma = ma + item.MaAo;  
                    maHienThi = item.Ma;             
                }
            }
            // Looks up the asset's descriptive fields by MAAO. Single quotes in the code are
            // doubled before the code is placed inside the SQL literal.
            string sql = "SELECT E.Ma, E.Ten, E.NoiSanXuat, E.NamSanXuat, E.NamSuDung, E.CongSuat FROM DM_ChiTietTaiSan AS E  WHERE E.MAAO='" + ma.Replace("'", "''") + "'";
            DataTable tblistAssetsInfor = sqlAssistant.GetDataTable(sql);
            DataTable tb = new DataTable();
            DataTable tbkh = new DataTable();
          
            try
            {
                tb = sqlAssistant.storeTableParameterTheTSCD("REPORTS_THETSCD", "Data", ngay1, ngay2, taikhoanquanly, ma);

                // Distinct on all four projected fields merges ledger lines that share voucher
                // number, date, description and cost into one voucher row. The date is stored as a
                // short date string here.
                var groups = (from myRow in tb.AsEnumerable()
                             select new
                             {
                                 SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                 NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                 DIENGIAI = myRow["DIENGIAI"].ToString(),
                                 NGUYENGIA = (decimal)myRow["NGUYENGIA"],
                                
                             }).Distinct().ToList();
                // subTB holds the distinct vouchers plus a synthetic MAAO key used only for
                // pairing them with depreciation rows.
                DataTable subTB = new DataTable();
                subTB.Columns.Add("SOCHUNGTU", typeof(string));
                subTB.Columns.Add("NGAYGHISO", typeof(string));
                subTB.Columns.Add("DIENGIAI", typeof(string));
                subTB.Columns.Add("NGUYENGIA", typeof(decimal));
                subTB.Columns.Add("MAAO", typeof(string));
                int incr = 0;
                foreach (var chungtu in groups)
                {
                    
                    DataRow rowSubTB = subTB.NewRow();
                    rowSubTB["SOCHUNGTU"] = chungtu.SOCHUNGTU;					
                    rowSubTB["NGAYGHISO"] = chungtu.NGAYGHISO;
                    rowSubTB["DIENGIAI"] = chungtu.DIENGIAI;
                    rowSubTB["NGUYENGIA"] = chungtu.NGUYENGIA;
                    // The first voucher is keyed with the bare code and later ones get a counter
                    // suffix. For a code X the keys run X, X1, X2 and so on, in the order the
                    // distinct vouchers come out.
                    if (incr == 0)
                        rowSubTB["MAAO"] = ma;
                    else
                        rowSubTB["MAAO"] = ma + incr.ToString();
                    subTB.Rows.Add(rowSubTB);
                    incr += 1;
                }

                // Fetches the yearly depreciation rows for the same asset and dates, using the
                // depreciation account.
                tbkh = sqlAssistant.storeTableParameterTheTSCD("REPORTS_GIATRIHAOMONTSCD", "Data", ngay1, ngay2, taikhoankhauhao, ma);

                DataTable tbkh11 = new DataTable();
                tbkh11.Columns.Add("NAM", typeof(int));
                tbkh11.Columns.Add("GIATRIHAOMON", typeof(decimal));
                tbkh11.Columns.Add("CONGDON", typeof(decimal));
                tbkh11.Columns.Add("MAAO", typeof(string));
                var nhom2 = from myRow in tbkh.AsEnumerable()
                            select new
                            {
                                // A NAM that reads as empty, which is the case for DBNull, becomes
                                // 0. Any other value must already be an int for the cast to
                                // succeed.
                                NAM = myRow["NAM"].ToString() != null && myRow["NAM"].ToString() != "" ? (int)myRow["NAM"] : 0,
                                GIATRIHAOMON = (decimal)myRow["GIATRIHAOMON"],
                            };
                // Rows are sorted by year before the running total is built, so CONGDON always
                // accumulates in year order. Rows with year 0 come first.
                var sortByYear = nhom2.OrderBy(c => c.NAM);
                decimal conglai = 0;
                int count = 0;
                foreach (var haomon in sortByYear)
                {
                    // CONGDON holds the running sum up to and including this row. Yearly amounts
                    // of 10 and 15 give CONGDON values of 10 and 25.
                    conglai += haomon.GIATRIHAOMON;
                    DataRow newRow11 = tbkh11.NewRow();
                    // Depreciation rows get the same key pattern as the vouchers (X, X1, X2),
                    // which is what lets the nth voucher join with the nth year below.
                    if (count == 0)
                        newRow11["MAAO"] =  ma;
                    else
                        newRow11["MAAO"] = ma + count.ToString();
                    // A year value of exactly 1 is written as 0. Every other year is copied
                    // unchanged.
                    newRow11["NAM"] = haomon.NAM != 1 ? haomon.NAM : 0;
                    newRow11["GIATRIHAOMON"] = haomon.GIATRIHAOMON;
                    newRow11["CONGDON"] = conglai;
                    tbkh11.Rows.Add(newRow11);
                    count = count + 1;
                }
                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);

                // Uses the first catalog row when the lookup found the asset. Otherwise the header
                // shows the display code with dotted placeholders for the other fields.
                if (tblistAssetsInfor.Rows.Count > 0)
                {
                    fr.SetValue("MA", tblistAssetsInfor.Rows[0]["Ma"].ToString());
                    fr.SetValue("Ten", tblistAssetsInfor.Rows[0]["Ten"].ToString());
                    fr.SetValue("NoiSanXuat",tblistAssetsInfor.Rows[0]["NoiSanXuat"].ToString());
                    fr.SetValue("NamSanXuat", tblistAssetsInfor.Rows[0]["NamSanXuat"].ToString());
                    fr.SetValue("NamSuDung", tblistAssetsInfor.Rows[0]["NamSuDung"].ToString());
                    fr.SetValue("CongSuat", tblistAssetsInfor.Rows[0]["CongSuat"].ToString());
                }
                else
                {
                    fr.SetValue("MA", maHienThi);
                    fr.SetValue("Ten", "……………… " );
                    fr.SetValue("NoiSanXuat", "……………… "); 
                    fr.SetValue("NamSanXuat", "……………… "); 
                    fr.SetValue("NamSuDung", "……………… " );
                    fr.SetValue("CongSuat", "……………… "); 
                }
                // Unlike TheTSCD1, this method writes an empty QuyetDinh for any other regulation
                // setting, so the field is always set.
                if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }
                // tbAll collects the rows that have no partner on the other side, using the same
                // column set as the joined rows, so the two can be merged into one "Data" table.
                DataTable tbAll = new DataTable();
                tbAll.Columns.Add("SOCHUNGTU", typeof(string));
                tbAll.Columns.Add("NGAYGHISO", typeof(string));
                tbAll.Columns.Add("DIENGIAI", typeof(string));
                tbAll.Columns.Add("NGUYENGIA", typeof(decimal));
                tbAll.Columns.Add("NAM", typeof(int));
                tbAll.Columns.Add("GIATRIHAOMON", typeof(decimal));
                tbAll.Columns.Add("CONGDON", typeof(decimal));

                // Picks which side has leftovers. With more vouchers than depreciation years, the
                // extra vouchers are added with zero depreciation. Otherwise the extra years are
                // added with blank voucher fields. With equal counts the else branch runs and
                // nothing is left over.
                if (subTB.Rows.Count > tbkh11.Rows.Count)
                {
                // The join matches rows by position through the synthetic keys. With three
                // vouchers (X, X1, X2) and two years (X, X1), this yields two combined rows.
                var nhom3 = (from a in subTB.AsEnumerable()
                             join b in tbkh11.AsEnumerable() on a["MAAO"] equals b["MAAO"]
                            select new
                            {
                                SOCHUNGTU = a["SOCHUNGTU"].ToString(),
                                NGAYGHISO = Convert.ToDateTime(a["NGAYGHISO"].ToString()).Year > 1900 ? Convert.ToDateTime(a["NGAYGHISO"].ToString()).ToShortDateString() : null,
                                DIENGIAI = a["DIENGIAI"].ToString(),
                                NGUYENGIA = (decimal)a["NGUYENGIA"],
                                NAM = (int)b["NAM"],
                                GIATRIHAOMON = (decimal)b["GIATRIHAOMON"],
                                CONGDON = (decimal)b["CONGDON"],
                                MAAO = a["MAAO"].ToString(),
                            }).Distinct().ToList();

                // The keys that found a partner, used to pick out the unmatched vouchers.
                var items = nhom3.Select(c => c.MAAO).ToList();

                // Selects the vouchers whose key did not join. In the three-voucher, two-year
                // example that is only X2.
                var nhom4 = (from myRow in subTB.AsEnumerable()
                            .Where(a => !items.Contains((a["MAAO"].ToString())))

                            select new
                            {
                                SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year > 1900 ? Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString() : null,
                                DIENGIAI = myRow["DIENGIAI"].ToString(),
                                NGUYENGIA = (decimal)myRow["NGUYENGIA"],
                            }).ToList();


                // Each unmatched voucher goes into the output with year, yearly depreciation and
                // running total all set to 0.
                foreach (var all in nhom4)
                {
                    DataRow rowAll = tbAll.NewRow();
                    rowAll["SOCHUNGTU"] = all.SOCHUNGTU;
                    rowAll["NGAYGHISO"] = all.NGAYGHISO;
                    rowAll["DIENGIAI"] = all.DIENGIAI;
                    rowAll["NGUYENGIA"] = all.NGUYENGIA;
                    rowAll["NAM"] = 0;
                    rowAll["GIATRIHAOMON"] = 0;
                    rowAll["CONGDON"] = 0;
                    tbAll.Rows.Add(rowAll);
                }

                // Joined rows come first and unmatched rows are appended after them by Merge. The
                // result is the single "Data" table the template reads.
                DataTable tbTong = DataSetLinqOperators.CopyToDataTable2(nhom3);
                tbTong.Merge(tbAll);
                fr.AddTable("Data", tbTong);
                }
                else
                {

                    // Mirror of the branch above, taken when depreciation years are at least as
                    // many as vouchers. Here the key is read from the depreciation side.
                    var nhom3 = (from b in subTB.AsEnumerable()
                                 join a in tbkh11.AsEnumerable() on b["MAAO"] equals a["MAAO"]
                                 select new
                                 {
                                     SOCHUNGTU = b["SOCHUNGTU"].ToString(),
                                     NGAYGHISO = Convert.ToDateTime(b["NGAYGHISO"].ToString()).Year > 1900 ? Convert.ToDateTime(b["NGAYGHISO"].ToString()).ToShortDateString() : null,
                                     DIENGIAI = b["DIENGIAI"].ToString(),
                                     NGUYENGIA = (decimal)b["NGUYENGIA"],
                                     NAM = (int)a["NAM"],
                                     GIATRIHAOMON = (decimal)a["GIATRIHAOMON"],
                                     CONGDON = (decimal)a["CONGDON"],
                                     MAAO = a["MAAO"].ToString(),
                                 }).Distinct().ToList();
                    var items = nhom3.Select(c => c.MAAO).ToList();

                    // Selects the depreciation rows whose key did not join. With two vouchers and
                    // three years, this is the third year (key X2).
                    var nhom4 = (from myRow in tbkh11.AsEnumerable()
                                .Where(a => !items.Contains((a["MAAO"].ToString())))

                                 select new
                                 {
                                     NAM = (int)myRow["NAM"],
                                     GIATRIHAOMON = (decimal)myRow["GIATRIHAOMON"],
                                     CONGDON = (decimal)myRow["CONGDON"],
                                     MAAO = myRow["MAAO"].ToString(),
                                 }).ToList();


                    // Unmatched years keep their year, amount and running total, while the voucher
                    // columns stay null and cost is set to 0.
                    foreach (var all in nhom4)
                    {
                        DataRow rowAll = tbAll.NewRow();
                        rowAll["SOCHUNGTU"] = null;
                        rowAll["NGAYGHISO"] = null;
                        rowAll["DIENGIAI"] = null;
                        rowAll["NGUYENGIA"] = 0;
                        rowAll["NAM"] = all.NAM;
                        rowAll["GIATRIHAOMON"] = all.GIATRIHAOMON;
                        rowAll["CONGDON"] = all.CONGDON;
                        tbAll.Rows.Add(rowAll);
                    }

                    DataTable tbTong = DataSetLinqOperators.CopyToDataTable2(nhom3);
                    tbTong.Merge(tbAll);
                    fr.AddTable("Data", tbTong);
                }

                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                // Unlike TheTSCD1, this method always runs the template, even when no rows were
                // found, so a file path is always returned on success.
                fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_TheTaiSanCoDinh.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                FilePath = pathTemp + "\\" + fileRandom + ".xls";
            }
            finally
            {
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
        /// <summary>
        /// Builds the depreciation table. For each catalog asset it totals original cost and
        /// in-period depreciation from two stored procedures and derives a rate. It can also leave
        /// out assets whose cost is no longer above the period's depreciation.
        /// </summary>
        public string BangHaoMonTSCD(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            string fileRandom = System.Guid.NewGuid().ToString();//luutru
            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            string ma = "";
            // Null entries are skipped. The code filter is set only for a single selection, and
            // otherwise stays empty.
            if (chitiet.Count == 1)
            {
                foreach (Daldadex.Common.Entity.DM_ChiTiet item in chitiet)
                {
                    if (item != null)
                    {
                        ma = ma + item.MaAo;
                    }
                }
            }
            // Loads the asset catalog, joined to its group and detail tables, restricted to group
            // TYPEID 4 and ordered by MAAO. The ORDER BY sets the row order of the report table.
            string sql = "SELECT DM.Ma, DM.Ten, DM.MAAO, E.MaCachKhauHao, E.GiaTriTinhKhauHao,E.CHA FROM ";
            sql += "DM_ChiTiet as DM inner join DMS_NhomChiTiet as DMS on DM.IDNHOM=DMS.ID INNER JOIN DM_ChiTietTaiSan AS E  ON DM.ID = E.ID ";
            sql += "WHERE DMS.TYPEID=4 ORDER BY DM.MAAO";
            DataTable tblistAssets = sqlAssistant.GetDataTable(sql);
            DataTable tbnguyengia = new DataTable();
            DataTable tbtienkhauhao = new DataTable();
            try
            {
                tbnguyengia = sqlAssistant.storeTableParameterTheTSCD("REPORTS_NGUYENGIAHAOMONTSCD", "Data", ngay1, ngay2, taikhoanquanly, ma);
                var nguyengia = (from myRow in tbnguyengia.AsEnumerable()
                                 select new
                                 {
                                     // A '^' is added after each result code so that the
                                     // StartsWith test below matches whole code segments only.
                                     // These queries are deferred and are re-read for every
                                     // catalog asset in the loop.
                                     MAAO2 = myRow["MAAO"].ToString() + '^',
                                     NGUYENGIA = (decimal)myRow["NGUYENGIA"],
                                 });                
                tbtienkhauhao = sqlAssistant.storeTableParameterTheTSCD("REPORTS_KHAUHAOTRONGKY", "Data", ngay1, ngay2, taikhoankhauhao, ma);
                var khtrongky = (from myRow in tbtienkhauhao.AsEnumerable()
                                  select new
                                  {
                                      MAAO2 = myRow["MAAO"].ToString() + '^',
                                      KHAUHAOTRONGKY = (decimal)myRow["KHAUHAOTRONGKY"],
                                  });             
                // Only code, name, parent link and the depreciation base value (GiaTriTinhKhauHao,
                // kept as a raw object) are carried into the loop.
                var joinTable = from p in tblistAssets.AsEnumerable()                                
                                select new
                                {
                                    MA=p["MA"].ToString(),
                                    MAAO = p["MAAO"].ToString(),
                                    TEN = p["TEN"].ToString(),
                                    CHA = p["CHA"].ToString(),
                                    gt = p["GiaTriTinhKhauHao"]
                                };

                DataTable tb = new DataTable();
                tb.Columns.Add("MA", typeof(string));
                tb.Columns.Add("MAAO", typeof(string));
                tb.Columns.Add("TEN", typeof(string));
                tb.Columns.Add("TYLE", typeof(int));
                tb.Columns.Add("NGUYENGIA", typeof(decimal));
                tb.Columns.Add("KHAUHAOTRONGKY", typeof(decimal));
                tb.Columns.Add("CHA", typeof(int));
                foreach (var item in joinTable)
                {
                    // A result row counts for the asset when its code equals the asset's MAAO or
                    // continues it after a '^'. For MAAO "A", the rows "A" and "A^B" match but
                    // "AB" does not.
                    int dongnhom1 = nguyengia.Where(a => a.MAAO2.StartsWith(item.MAAO + '^')).Select(a => a.MAAO2).Count();
                    int dongnhom2 = khtrongky.Where(a => a.MAAO2.StartsWith(item.MAAO + '^')).Select(a => a.MAAO2).Count();
                    // Assets with no cost rows and no in-period depreciation rows are left out of
                    // the report entirely.
                    if (dongnhom1 >= 1 || dongnhom2 >= 1)
                    {
                        // Both amounts are summed over every matching row, so a code with several
                        // result rows, or with '^'-extended child codes, is totalled into one
                        // line.
                        decimal sotien = nguyengia.Where(a => a.MAAO2.StartsWith(item.MAAO + '^')).Sum(c => c.NGUYENGIA);
                        decimal khauhaotrongky = khtrongky.Where(a => a.MAAO2.StartsWith(item.MAAO + '^')).Sum(c => c.KHAUHAOTRONGKY);
                        DataRow newRow = tb.NewRow();
                        newRow["MA"] = item.MA;
                        newRow["MAAO"] = item.MAAO;
                        newRow["TEN"] = item.TEN;
                        // TYLE is computed only when the base value is present, not zero, and cost
                        // is positive; otherwise it is 0. Cost cancels out of the formula, so the
                        // rate is 1200 divided by the base value. A base of 60 gives 12 / 60 * 100
                        // = 20.
                        newRow["TYLE"] = (item.gt.ToString() != "0" && item.gt != null && item.gt.ToString() != "" && sotien > 0 ? sotien * 12 / Convert.ToDecimal(item.gt) / sotien * 100 : 0);
                        newRow["NGUYENGIA"] = sotien;
                        newRow["KHAUHAOTRONGKY"] = khauhaotrongky;
                        // CHA becomes 1 only when the asset's CHA text matches one of the three
                        // tested blank forms, and 0 for anything else. The template reads this int
                        // column.
                        newRow["CHA"] = item.CHA.ToString() == "" || item.CHA.ToString() == null || item.CHA.ToString() == "00000000-0000-0000-0000-000000000000" ? 1 : 0;
                        // With TheoDoiKhauHao at 0 every matched asset is listed. Otherwise an
                        // asset is kept only while its cost is strictly greater than this period's
                        // depreciation, so a cost of 100 against depreciation of 100 drops the
                        // row.
                        if(Daldadex.Common.Utils.DaldadexStatic.Company.TheoDoiKhauHao == 0)
                        {
                            tb.Rows.Add(newRow);
                        }
                        else
                        {
                            if (sotien > khauhaotrongky)
                            {
                                tb.Rows.Add(newRow);
                            }
                        }
                    }
                }
                
                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                if(Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }
                // The single table "Data" must match the named range in
                // Reports_BangTinhHaoMonTSCD.xlsx.
                fr.AddTable("Data", tb);

                fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_BangTinhHaoMonTSCD.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                FilePath = pathTemp + "\\" + fileRandom + ".xls";
            }
            finally
            {
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
        /// <summary>
        /// Builds the fixed-asset listing. For each catalog asset it gathers quantity, original
        /// cost, in-period depreciation and accumulated depreciation, works out the remaining
        /// value, and lists the asset's descriptive fields next to these figures.
        /// </summary>
        public string BangKeTSCD(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            string fileRandom = System.Guid.NewGuid().ToString();//luutru
            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            string ma = "";
            if (chitiet.Count == 1)
            {
                foreach (Daldadex.Common.Entity.DM_ChiTiet item in chitiet)
                {
                    if (item != null)
                    {
                        ma = ma + item.MaAo;
                    }
                }
            }
            string sql = "SELECT DM.Ma, DM.Ten, DM.MAAO, E.MaCachKhauHao, E.GiaTriTinhKhauHao,E.CHA,E.DVT,E.NoiSanXuat, E.NamSanXuat, E.NamSuDung FROM ";
            sql += "DM_ChiTiet as DM inner join DMS_NhomChiTiet as DMS on DM.IDNHOM=DMS.ID INNER JOIN DM_ChiTietTaiSan AS E  ON DM.ID = E.ID ";
            sql += "WHERE DMS.TYPEID=4 ORDER BY DM.MAAO";
            DataTable tblistAssets = sqlAssistant.GetDataTable(sql);
            DataTable tbnguyengiasl = new DataTable();
            DataTable tbKHTrongKy = new DataTable();
            DataTable tbLuyKeKH = new DataTable();
            try
            {
                tbnguyengiasl = sqlAssistant.storeTableParameterTheTSCD("REPORTS_BANGKETSCD_NGUYENGIASL", "Data", ngay1, ngay2, taikhoanquanly, ma);
                var nguyengiasl = (from myRow in tbnguyengiasl.AsEnumerable()
                                     select new
                                     {
                                         // The same '^' suffix scheme as in the depreciation
                                         // table. Each of the three result sets is matched per
                                         // asset with StartsWith on MAAO plus '^'.
                                         MAAO = myRow["MAAO"].ToString() + '^',
                                         SOLUONG = (decimal)myRow["SOLUONG"],
                                         NGUYENGIA = (decimal)myRow["NGUYENGIA"],
                                     });
                tbKHTrongKy = sqlAssistant.storeTableParameterTheTSCD("REPORTS_BANGKETSCD_KH_TRONGKY", "Data", ngay1, ngay2, taikhoankhauhao, ma);
                var khtrongky = (from myRow in tbKHTrongKy.AsEnumerable()
                                 select new
                                 {
                                     MAAO = myRow["MAAO"].ToString() + '^',
                                     KHAUHAOTRONGKY = (decimal)myRow["KHAUHAOTRONGKY"],
                                 });
                tbLuyKeKH = sqlAssistant.storeTableParameterTheTSCD("REPORTS_BANGKETSCD_LUYKEKHAUHAO", "Data", ngay1, ngay2, taikhoankhauhao, ma);
                // Rows with negative accumulated depreciation are dropped before any matching.
                // They neither count toward an asset's presence nor reduce its total.
                var luykekhauhao = (from myRow in tbLuyKeKH.AsEnumerable().Where(myRow => ((decimal)myRow["LUYKEKHAUHAO"]) >= 0)
                                     select new
                                     {
                                         MAAO = myRow["MAAO"].ToString() + '^',
                                         LUYKEKHAUHAO = (decimal)myRow["LUYKEKHAUHAO"],
                                     });
                // Carries the descriptive columns as raw objects, which are written into the
                // string columns of tb as they are.
                var joinTable = from p in tblistAssets.AsEnumerable()
                                select new
                                {
                                    MA = p["MA"].ToString(),
                                    MAAO = p["MAAO"].ToString(),
                                    TEN = p["TEN"].ToString(),
                                    CHA = p["CHA"].ToString(),
                                    DVT = p["DVT"],
                                    NoiSanXuat = p["NoiSanXuat"],
                                    NamSanXuat = p["NamSanXuat"],
                                    NamSuDung = p["NamSuDung"],
                                };

                DataTable tb = new DataTable();
                tb.Columns.Add("MA", typeof(string));
                tb.Columns.Add("MAAO", typeof(string));
                tb.Columns.Add("TEN", typeof(string));
                tb.Columns.Add("DVT", typeof(string));
                tb.Columns.Add("NoiSanXuat", typeof(string));
                tb.Columns.Add("NamSanXuat", typeof(string));
                tb.Columns.Add("NamSuDung", typeof(string));
                tb.Columns.Add("SOLUONG", typeof(decimal));
                tb.Columns.Add("NGUYENGIA", typeof(decimal));
                tb.Columns.Add("KHAUHAOLUYKE", typeof(decimal));
                tb.Columns.Add("KHAUHAOTRONGKY", typeof(decimal));
                tb.Columns.Add("GIATRICONLAI", typeof(decimal));
                tb.Columns.Add("CHA", typeof(int));
                foreach (var item in joinTable)
                {
                    // An asset is listed only when it has cost/quantity rows or non-negative
                    // accumulated depreciation rows. In-period depreciation alone does not bring
                    // an asset into the listing.
                    int dongnhom1 = nguyengiasl.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Select(a => a.MAAO).Count();
                    int dongnhom2 = luykekhauhao.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Select(a => a.MAAO).Count();
                    if (dongnhom1 >= 1 || dongnhom2 >= 1)
                    {
                        decimal nguyengia = nguyengiasl.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.NGUYENGIA);
                        decimal luykekhauhao_ = luykekhauhao.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.LUYKEKHAUHAO);
                        DataRow newRow = tb.NewRow();
                        newRow["MA"] = item.MA;
                        newRow["MAAO"] = item.MAAO;
                        newRow["TEN"] = item.TEN;
                        newRow["DVT"] = item.DVT;
                        newRow["NoiSanXuat"] = item.NoiSanXuat;
                        newRow["NamSanXuat"] = item.NamSanXuat;
                        newRow["NamSuDung"] = item.NamSuDung;
                        // Quantity and in-period depreciation are summed with the same segment
                        // matching as cost. Assets without matching rows get 0, because Sum over
                        // no rows returns 0.
                        newRow["SOLUONG"] = nguyengiasl.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOLUONG);
                        newRow["NGUYENGIA"] = nguyengia;
                        newRow["KHAUHAOTRONGKY"] = khtrongky.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.KHAUHAOTRONGKY);
                        newRow["KHAUHAOLUYKE"] = luykekhauhao_;
                        // The remaining value is cost minus accumulated depreciation, for example
                        // 100 - 30 = 70. It can go negative if accumulated depreciation exceeds
                        // cost.
                        newRow["GIATRICONLAI"] = nguyengia - luykekhauhao_;
                        newRow["CHA"] = item.CHA.ToString() == "" || item.CHA.ToString() == null || item.CHA.ToString() == "00000000-0000-0000-0000-000000000000" ? 1 : 0;
                        if(Daldadex.Common.Utils.DaldadexStatic.Company.TheoDoiKhauHao == 0)
                        {
                            tb.Rows.Add(newRow);
                        }
                        else
                        {
                            // With depreciation tracking switched on, fully depreciated assets are
                            // hidden. An asset with cost 100 and accumulated depreciation of 100
                            // or more is left out.
                            if (nguyengia > luykekhauhao_)
                            {
                                tb.Rows.Add(newRow);
                            }
                        }
                    }
                }

                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }
                fr.AddTable("Data", tb);

                // The output is written from Reports_BangKeTSCD.xlsx, with "Data" as its only
                // table.
                fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_BangKeTSCD.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                FilePath = pathTemp + "\\" + fileRandom + ".xls";
            }
            finally
            {
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
        /// <summary>
        /// Builds the increase/decrease summary. For each catalog asset it combines opening
        /// quantity and value with in-period increases and decreases, and derives the closing
        /// figures.
        /// </summary>
        public string TinhHinhTangGiamTSCD(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            string fileRandom = System.Guid.NewGuid().ToString();//luutru
            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            string ma = "";
            if (chitiet.Count == 1)
            {
                foreach (Daldadex.Common.Entity.DM_ChiTiet item in chitiet)
                {
                    if (item != null)
                    {
                        ma = ma + item.MaAo;
                    }
                }
            }
            string sql = "SELECT DM.Ma, DM.Ten, DM.MAAO,E.CHA,E.DVT FROM ";
            sql += "DM_ChiTiet as DM inner join DMS_NhomChiTiet as DMS on DM.IDNHOM=DMS.ID INNER JOIN DM_ChiTietTaiSan AS E  ON DM.ID = E.ID ";
            sql += "WHERE DMS.TYPEID=4 ORDER BY DM.MAAO";
            DataTable tblistAssets = sqlAssistant.GetDataTable(sql);
            DataTable tbtgTscdTD = new DataTable();
            DataTable tbtgTscdDD = new DataTable();
            try
            {
                // In-period increases and decreases come back together in one result, with four
                // amount columns per row.
                tbtgTscdTD = sqlAssistant.storeTableParameterTheTSCD("REPORTS_TANGGIAMTSCDTANGTRONGKY", "Data", ngay1, ngay2, taikhoanquanly, ma);
                var tgTscdTD = (from myRow in tbtgTscdTD.AsEnumerable()
                                select new
                                {
                                    MAAO = myRow["MAAO"].ToString() + '^',
                                    SOLUONGTANGTK = (decimal)myRow["SOLUONGTANGTK"],
                                    SOTIENTANGTK = (decimal)myRow["SOTIENTANGTK"],
                                    SOLUONGGIAMTK = (decimal)myRow["SOLUONGGIAMTK"],
                                    SOTIENGIAMTK = (decimal)myRow["SOTIENGIAMTK"],
                                });
                // Opening balances come from a separate procedure, called with the same account
                // and filter as the in-period one.
                tbtgTscdDD = sqlAssistant.storeTableParameterTheTSCD("REPORTS_TANGGIAMTSCD_DAUKY", "Data", ngay1, ngay2, taikhoanquanly, ma);
                var tgTscdDD = (from myRow in tbtgTscdDD.AsEnumerable()
                                 select new
                                 {
                                     MAAO = myRow["MAAO"].ToString() + '^',
                                     SOLUONGDAU = (decimal)myRow["SOLUONGDAU"],
                                     SOTIENDAU = (decimal)myRow["SOTIENDAU"],
                                 });
                var joinTable = from p in tblistAssets.AsEnumerable()
                                select new
                                {
                                    MA = p["MA"].ToString(),
                                    MAAO = p["MAAO"].ToString(),
                                    TEN = p["TEN"].ToString(),
                                    DVT = p["DVT"].ToString(),
                                    CHA = p["CHA"].ToString(),
                                };

                DataTable tb = new DataTable();
                tb.Columns.Add("MA", typeof(string));
                tb.Columns.Add("MAAO", typeof(string));
                tb.Columns.Add("TEN", typeof(string));
                tb.Columns.Add("DVT", typeof(string));
                tb.Columns.Add("SOLUONGDAU", typeof(decimal));
                tb.Columns.Add("SOTIENDAU", typeof(decimal));
                tb.Columns.Add("SOLUONGTANGTK", typeof(decimal));
                tb.Columns.Add("SOTIENTANGTK", typeof(decimal));
                tb.Columns.Add("SOLUONGGIAMTK", typeof(decimal));
                tb.Columns.Add("SOTIENGIAMTK", typeof(decimal));
                tb.Columns.Add("SOLUONGCUOI", typeof(decimal));
                tb.Columns.Add("SOTIENCUOI", typeof(decimal));
                tb.Columns.Add("CHA", typeof(int));
                foreach (var item in joinTable)
                {
                    // An asset is listed when either source has a row for it. Missing figures on
                    // the other side sum to 0.
                    int dongnhom1 = tgTscdTD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Select(a => a.MAAO).Count();
                    int dongnhom2 = tgTscdDD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Select(a => a.MAAO).Count();
                    if (dongnhom1 >= 1 || dongnhom2 >= 1)
                    {
                        decimal SLDau = tgTscdDD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOLUONGDAU);
                        decimal STDau = tgTscdDD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOTIENDAU);
                        decimal SLTang = tgTscdTD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOLUONGTANGTK);
                        decimal STTang = tgTscdTD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOTIENTANGTK);
                        decimal SLGiam = tgTscdTD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOLUONGGIAMTK);
                        decimal STGiam = tgTscdTD.Where(a => a.MAAO.StartsWith(item.MAAO + '^')).Sum(c => c.SOTIENGIAMTK);
                        DataRow newRow = tb.NewRow();
                        newRow["MA"] = item.MA;
                        newRow["MAAO"] = item.MAAO;
                        newRow["TEN"] = item.TEN;
                        newRow["DVT"] = item.DVT;
                        newRow["SOLUONGDAU"] = SLDau;
                        newRow["SOTIENDAU"] = STDau;
                        newRow["SOLUONGTANGTK"] = SLTang;
                        newRow["SOTIENTANGTK"] = STTang;
                        newRow["SOLUONGGIAMTK"] = SLGiam;
                        newRow["SOTIENGIAMTK"] = STGiam;
                        // Closing equals opening plus increases minus decreases, for both quantity
                        // and value. An opening quantity of 5 with 2 added and 1 removed gives 6.
                        newRow["SOLUONGCUOI"] = (SLDau + SLTang - SLGiam);
                        newRow["SOTIENCUOI"] = (STDau + STTang - STGiam);
                        // Rows are always added here, with no TheoDoiKhauHao filter, unlike the
                        // two reports above.
                        newRow["CHA"] = item.CHA.ToString() == "" || item.CHA.ToString() == null || item.CHA.ToString() == "00000000-0000-0000-0000-000000000000" ? 1 : 0;
                        tb.Rows.Add(newRow);
                    }
                }

                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }
                fr.AddTable("Data", tb);

                // The output is written from Reports_TinhHinhTangGiamTSCD.xlsx, with "Data" as its
                // only table.
                fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_TinhHinhTangGiamTSCD.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                FilePath = pathTemp + "\\" + fileRandom + ".xls";
            }
            finally
            {
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
        /// <summary>
        /// Builds the fixed-asset register. The stored procedure's result is passed to the template
        /// as "Data" without any reshaping, and only the header values are set here.
        /// </summary>
        public string SoTSCD(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            string fileRandom = System.Guid.NewGuid().ToString();//luutru
            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            string ma = "";
            // The filter is set only for a single selected asset. With no selection or several,
            // the procedure receives an empty code.
            if (chitiet.Count == 1)
            {
                foreach (Daldadex.Common.Entity.DM_ChiTiet item in chitiet)
                {
                    if (item != null)
                    {
                        ma = ma + item.MaAo;
                    }
                }
            }

            try
            {
                // The depreciation account argument is accepted but not sent to this procedure;
                // only the management account is used.
                DataTable tbTSCD = sqlAssistant.storeTableParameterTheTSCD("REPORTS_SOTSCD", "Data", ngay1, ngay2, taikhoanquanly, ma);
                fr.AddTable("Data", tbTSCD);
                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }
                fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_SoTaiSanCoDinh.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                FilePath = pathTemp + "\\" + fileRandom + ".xls";
            }
            finally
            {
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
        /// <summary>
        /// Builds the asset tracking book. Like the register, it passes the procedure result
        /// straight to "Data", and it also puts the selected asset's name in the header.
        /// </summary>
        public string SoTheoDoiTSCD(DateTime tungay1, DateTime denngay1, string taikhoanquanly, string taikhoankhauhao, ArrayList chitiet, string pathTemp)
        {
            string FilePath = string.Empty;
            string fileRandom = System.Guid.NewGuid().ToString();//luutru
            DateTime ngay1 = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime ngay2 = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            FlexCelReport fr = new FlexCelReport(true);
            string ma = "";
            string ten = "";
            if (chitiet.Count == 1)
            {
                foreach (Daldadex.Common.Entity.DM_ChiTiet item in chitiet)
                {
                    if(item != null)
                    {
                        ma = ma + item.MaAo;
                        // The name is captured together with the code, so it stays empty whenever
                        // the selection is not exactly one non-null entry.
                        ten = item.Ten;
                    }
                    
                }
            }

            try
            {
                DataTable tbTSCD = sqlAssistant.storeTableParameterTheTSCD("REPORTS_SOTHEODOI_TSCD", "Data", ngay1, ngay2, taikhoanquanly, ma);
                fr.AddTable("Data", tbTSCD);
                // TEN is the header field only this report sets. Its template is
                // Reports_SoTheoDoiTSCD.xlsx.
                fr.SetValue("TEN", ten);
                fr.SetValue("FromDate", ngay1.ToShortDateString());
                fr.SetValue("ToDate", ngay2.ToShortDateString());
                fr.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                if(Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", phienban);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    fr.SetValue("QuyetDinh", "");
                }
                fr.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_SoTheoDoiTSCD.xlsx", pathTemp + "\\" + fileRandom + ".xls");
                FilePath = pathTemp + "\\" + fileRandom + ".xls";
            }
            finally
            {
                if (fr != null) fr.Dispose();
            }
            return FilePath;
        }
    }
}
