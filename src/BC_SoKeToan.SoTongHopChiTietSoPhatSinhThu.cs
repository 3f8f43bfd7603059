/*
 * Builds a FlexCel Excel summary of debit and credit postings per detail code for one account over
 * a date range, and returns the path of the file it writes. SoTongHopChiTietSoPhatSinhThu loads
 * postings from 1 January of the start year through the end date with a stored procedure, and
 * loads the code list for the group. For each code it sums the amounts inside the range and the
 * amounts before it. Rows with no positive amount are dropped, and the debit and credit flags
 * choose one of three templates and the columns that are filled. LayTenTaiKhoan supplies the
 * account name for the header, and both methods use the shared sqlAssistant field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Utils;
using FlexCel.Report;
using System.Windows.Forms;
using System.Data;

namespace Daldadex.Reporting
{
    partial class BC_SoKeToan
    {
        /// <summary>
        /// Shared database helper, used for the report procedure, the code list query and the
        /// account lookup in LayTenTaiKhoan.
        /// </summary>
        private SQLAssistant sqlAssistant = new SQLAssistant();
        /// <summary>
        /// Used here only to build the account list that is shown in the header and matched by
        /// LayTenTaiKhoan.
        /// </summary>
        private Utility utility = new Utility();

        /// <summary>
        /// Returns the path of the written .xls under pathTemp, or an empty string when nothing was
        /// written. That happens when no code rows exist, or when both flags are set and tkNo is
        /// empty. Exceptions from the queries or from FlexCel are not caught; they reach the caller
        /// after the report object has been disposed.
        /// </summary>
        public string SoTongHopChiTietSoPhatSinhThu(DateTime startDate1, DateTime endDate1, Guid IDNhom, string tkNo, string tkCo, bool checkno, bool checkco, string pathTemp)
        {
            // The dates are widened to whole days: startDate begins at 00:00:00 and endDate ends
            // at 23:59:59. ngaydaunam is 1 January of the start year, where the fetched data
            // begins, so the sums before startDate run from that day.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime ngaydaunam = new DateTime(startDate1.Year, 1, 1, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            // The random GUID names the output file, so repeated runs into the same pathTemp don't
            // overwrite one another.
            var guid = Guid.NewGuid().ToString();
            string pathSaveReport = string.Empty;
            FlexCelReport fr = new FlexCelReport(true);

            try
            {
                // danhSachMa is built from the accounts as they were passed in, before the flag
                // handling below rewrites tkNo and tkCo.
                var taiKhoan = tkNo + "," + tkCo;
                string danhSachMa = utility.SplitStringLoop(taiKhoan);

                // When debit is not selected, the account goes to the credit filter alone.
                // Otherwise the credit filter is set to the debit account, so the stored procedure
                // gets the same account twice.
                if (!checkno)
                {
                    tkCo = tkNo;
                    tkNo = "";
                }
                else
                {
                    tkCo = tkNo;
                    
                }

                // The query starts at ngaydaunam rather than at startDate, so the same rows feed
                // both the movement inside the range and the running total before startDate.
                var dtSoDuNoCoDuDauKy = sqlAssistant.storeTableParameterGroup3("REPORTS_SOTHCHITIETSOPHATSINH", "Data", ngaydaunam, endDate, tkNo, tkCo, IDNhom);

                DataTable dt = new DataTable();

                // List MAAO
                var dtListMaao = sqlAssistant.storeTableParameterIDNHOM("REPORTS_GETMAOAODMCHITIET", "Data", IDNhom);
                // "^" is added to MAAO here and again in the posting list below, so the equality
                // test in the loop compares values built the same way.
                var listMAAO = dtListMaao.Rows.Cast<DataRow>().Select(myRow => new
                {
                    MA = myRow["MA"].ToString(),
                    TEN = myRow["TEN"].ToString(),
                    MAAO = myRow["MAAO"] + "^"

                }).ToList();

                // List SoDuNgDauKy
                var listSoDuDauKy = dtSoDuNoCoDuDauKy.Rows.Cast<DataRow>().Select(myRow => new
                {
                    ID = myRow["ID"].ToString(),
                    MA = myRow["MA"].ToString(),
                    TEN = myRow["TEN"].ToString(),
                    MAAO = myRow["MAAO"] + "^",
                    NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()),
                    NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()),
                    SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()),
                    SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString())
                }).Distinct().ToList();

                // listSoDuDauKy went through Distinct on an anonymous type, which compares by
                // value, so postings equal in ID, codes, dates and both amounts are counted once.
                // Example: with a range from 1 to 31 March, a debit of 100 on 15 January and a
                // debit of 50 on 10 March give LUYKENO 100 and PHATSINHNO 50. The in-range test
                // compares dates and the earlier test compares against midnight of startDate, so
                // both split at the same boundary. MA and TEN come from the code list item, not
                // from the postings.
                foreach (var item in listMAAO)
                {
                    // A code produces a row here if it has at least one posting from 1 January
                    // to endDate. The Where runs before the GroupBy, and each code yields a single
                    // group.
                    var listTT = listSoDuDauKy
                        .Where(s => s.MAAO == item.MAAO)
                        .GroupBy(a => new { a.MA, a.TEN, a.MAAO })
                        .Select(c => new
                        {
                            MA = item.MA,
                            TEN = item.TEN,
                            MAAO = item.MAAO,
                            PHATSINHNO = listSoDuDauKy
                                .Where(n => n.NGAYGHISO.Date >= startDate.Date && n.NGAYGHISO.Date <= endDate.Date && n.MAAO == item.MAAO)
                                .Sum(s => s.SOTIENNO),
                            PHATSINHCO = listSoDuDauKy
                                .Where(n => n.NGAYGHISO.Date >= startDate.Date && n.NGAYGHISO.Date <= endDate.Date && n.MAAO == item.MAAO)
                                .Sum(s => s.SOTIENCO),
                            LUYKENO = listSoDuDauKy.Where(n => n.NGAYGHISO < startDate && n.MAAO == item.MAAO)
                                    .Sum(s => s.SOTIENNO),
                            LUYKECO = listSoDuDauKy.Where(n => n.NGAYGHISO < startDate && n.MAAO == item.MAAO)
                                    .Sum(s => s.SOTIENCO)
                        }).ToList();
                    var dt2 = DataSetLinqOperators.CopyToDataTable2(listTT);

                    // dt starts with no columns, and Merge adds any columns it lacks, so dt takes
                    // its schema from the per-code tables.
                    dt.Merge(dt2);
                }                
                
                // No code had postings in the fetched period, so no file is written and the empty
                // path is returned.
                if (dt.Rows.Count == 0)
                {
                    pathSaveReport = string.Empty;
                }
                else
                {
                    // Keeps rows with at least one amount above zero, so a row whose sums are all
                    // zero or negative is left out. Distinct compares the projected fields by
                    // value, and OrderBy sorts on MAAO as a string, "^" suffix included.
                    var ls = (from myRow in dt.Rows.Cast<DataRow>()
                              where Convert.ToDecimal(myRow["PHATSINHNO"].ToString()) > 0 || Convert.ToDecimal(myRow["PHATSINHCO"].ToString()) > 0 || Convert.ToDecimal(myRow["LUYKENO"].ToString()) > 0 || Convert.ToDecimal(myRow["LUYKECO"].ToString()) > 0
                              select new
                              {
                                  MA = myRow["MA"].ToString(),
                                  TEN = myRow["TEN"].ToString(),
                                  MAAO = myRow["MAAO"].ToString(),
                                  PHATSINHNO = myRow["PHATSINHNO"],
                                  PHATSINHCO = myRow["PHATSINHCO"],
                                  LUYKENO = myRow["LUYKENO"],
                                  LUYKECO = myRow["LUYKECO"],
                              }).Distinct().ToList().OrderBy(c => c.MAAO);

                    // Both flags set gives the full four-column layout, and debit alone gives the
                    // debit template. Every other case, including both flags cleared, falls
                    // through to the credit template.
                    if (checkno && checkco != false)
                    {

                        // The header totals are summed over every fetched posting, not over the
                        // rows of ls, so they are not limited to the codes listed in the table.
                        decimal PHATSINHNO = listSoDuDauKy.Where(s => s.NGAYGHISO.Date >= startDate.Date && s.NGAYGHISO.Date <= endDate.Date).Sum(s => s.SOTIENNO);
                        decimal PHATSINHCO = listSoDuDauKy.Where(s => s.NGAYGHISO.Date >= startDate.Date && s.NGAYGHISO.Date <= endDate.Date).Sum(s => s.SOTIENCO);
                        decimal LUYKENO = listSoDuDauKy.Where(s => s.NGAYGHISO < startDate).Sum(s => s.SOTIENNO);
                        decimal LUYKECO = listSoDuDauKy.Where(s => s.NGAYGHISO < startDate).Sum(s => s.SOTIENCO);

                        // In this branch checkno is true, so tkCo equals tkNo and the test holds
                        // exactly when tkNo is non-empty. Otherwise no file is written and the
                        // returned path stays empty.
                        if (tkCo != "" || tkNo != "")
                        {
                            fr.AddTable("Data", ls);
                            fr.SetValue("TheoTaiKhoan", "");
                            fr.SetValue("phatsinhno", PHATSINHNO);
                            fr.SetValue("phatsinhco", PHATSINHCO);
                            fr.SetValue("luykeno", LUYKENO);
                            fr.SetValue("luykeco", LUYKECO);
                            fr.SetValue("FromDate", startDate.ToShortDateString());
                            fr.SetValue("ToDate", endDate.ToShortDateString());
                            fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                            fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                            fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                            // The software credit and version line appear only when the vendor
                            // name is set; otherwise both cells get a single space.
                            if (DaldadexStatic.Company.TenCongTyFSC != "")
                            {
                                fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                                string phienban1 = "Daldadex " + Application.ProductVersion;
                                fr.SetValue("PhienBan", phienban1);
                            }
                            else
                            {
                                fr.SetValue("Company", " ");
                                fr.SetValue("PhienBan", " ");
                            }
                            fr.SetValue("QuyetDinh", "");

                            // The header shows the account list, followed by the first matching
                            // name when LayTenTaiKhoan finds one.
                            var tenTaiKhoan = LayTenTaiKhoan(danhSachMa);
                            if (tenTaiKhoan.Rows.Count == 0)
                                fr.SetValue("TaiKhoan", danhSachMa);
                            else
                                fr.SetValue("TaiKhoan", danhSachMa + " - " + tenTaiKhoan.Rows[0][0].ToString());

                            // The output name reuses this call's GUID, and the returned path on
                            // the next line is built from the same parts, so it names the file
                            // written here.
                            fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietSoPhatSinh.xlsx", pathTemp +"\\"+ guid+".xls");
                            pathSaveReport = pathTemp +"\\"+ guid + ".xls";
                        }
                    }
                    else if (checkno && !checkco)
                    {
                        // The debit view keeps only rows with debit movement or a debit running
                        // total, so a row with only credit amounts drops out here.
                        var phatsinhNo = ls.Where(c => (decimal)c.PHATSINHNO > 0 || (decimal)c.LUYKENO > 0)
                                            .Select(c => new { MA = c.MA, TEN = c.TEN, MAAO = c.MAAO, PHATSINHNO = c.PHATSINHNO, LUYKENO = c.LUYKENO }).ToList();

                        // As in the full layout, these totals come from every fetched posting
                        // rather than from phatsinhNo.
                        decimal PHATSINHNO = listSoDuDauKy.Where(s => s.NGAYGHISO.Date >= startDate.Date && s.NGAYGHISO.Date <= endDate.Date).Sum(s => s.SOTIENNO);
                        decimal LUYKENO = listSoDuDauKy.Where(s => s.NGAYGHISO < startDate).Sum(s => s.SOTIENNO);

                        fr.SetValue("phatsinhno", PHATSINHNO);
                        fr.SetValue("luykeno", LUYKENO);
                        fr.AddTable("Data", phatsinhNo);
                        fr.SetValue("TheoTaiKhoan", "");                        
                        fr.SetValue("FromDate", startDate.ToShortDateString());
                        fr.SetValue("ToDate", endDate.ToShortDateString());
                        fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                        fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                        if (DaldadexStatic.Company.TenCongTyFSC != "")
                        {
                            fr.SetValue("Company", "Sản phẩm phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                            string phienban1 = "Daldadex Version " + Application.ProductVersion;
                            fr.SetValue("PhienBan", phienban1);
                        }
                        else
                        {
                            fr.SetValue("Company", " ");
                            fr.SetValue("PhienBan", " ");
                        }
                        fr.SetValue("QuyetDinh", "");
                        var tenTaiKhoan = LayTenTaiKhoan(danhSachMa);
                        if (tenTaiKhoan.Rows.Count == 0)
                            fr.SetValue("TaiKhoan", danhSachMa);
                        else
                            fr.SetValue("TaiKhoan", danhSachMa + " - " + tenTaiKhoan.Rows[0][0].ToString());
                        // Uses the same output naming as the full layout, with the debit-only
                        // template.
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietSoPhatSinh_Phatsinhno.xlsx", pathTemp + "\\" + guid + ".xls");
                        pathSaveReport = pathTemp +"\\"+ guid + ".xls";
                    }
                    else
                    {
                        // Mirrors the debit view: keeps rows with credit movement or a credit
                        // running total and drops rows with only debit amounts.
                        var phatsinhCo = ls.Where(c => (decimal)c.PHATSINHCO > 0 || (decimal)c.LUYKECO > 0)
                                       .Select(c => new { MA = c.MA, TEN = c.TEN, MAAO = c.MAAO, PHATSINHCO = c.PHATSINHCO, LUYKECO = c.LUYKECO }).ToList();
                        fr.AddTable("Data", phatsinhCo);
                        fr.SetValue("TheoTaiKhoan", "");
                        decimal PHATSINHCO = listSoDuDauKy.Where(s => s.NGAYGHISO.Date >= startDate.Date && s.NGAYGHISO.Date <= endDate.Date).Sum(s => s.SOTIENCO);
                        decimal LUYKECO = listSoDuDauKy.Where(s => s.NGAYGHISO < startDate).Sum(s => s.SOTIENCO);
                        fr.SetValue("phatsinhco", PHATSINHCO);
                        fr.SetValue("luykeco", LUYKECO);
                        fr.SetValue("FromDate", startDate.ToShortDateString());
                        fr.SetValue("ToDate", endDate.ToShortDateString());
                        fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                        fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                        fr.SetValue("QuyetDinh", "");
                        if (DaldadexStatic.Company.TenCongTyFSC != "")
                        {
                            fr.SetValue("Company", "Sản phẩm phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                            string phienban1 = "Daldadex Version " + Application.ProductVersion;
                            fr.SetValue("PhienBan", phienban1);
                        }
                        else
                        {
                            fr.SetValue("Company", " ");
                            fr.SetValue("PhienBan", " ");
                        }
                        var tenTaiKhoan = LayTenTaiKhoan(danhSachMa);
                        if (tenTaiKhoan.Rows.Count == 0)
                            fr.SetValue("TaiKhoan", danhSachMa);
                        else
                            fr.SetValue("TaiKhoan", danhSachMa + " - " + tenTaiKhoan.Rows[0][0].ToString());
                        // Uses the credit-only template and the same GUID-based output name.
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietSoPhatSinh_Phatsinhco.xlsx", pathTemp + "\\" + guid + ".xls");
                        pathSaveReport = pathTemp +"\\"+ guid + ".xls";
                    }
                }

            }
            finally
            {
                // Runs whether or not an exception was thrown. fr is assigned before the try
                // block, so it is set whenever this line is reached.
                if (fr != null) fr.Dispose();
            }
            return pathSaveReport;
        }

        /// <summary>
        /// Finds account names for the codes in danhSachMa. Example: "'111', '131'" splits into
        /// "111" and "131" once spaces and single quotes are trimmed, and empty pieces are dropped.
        /// </summary>
        private DataTable LayTenTaiKhoan(string danhSachMa)
        {
            var maList = danhSachMa.Split(',').Select(s => s.Trim().Trim('\'').Trim()).Where(s => s != "").ToList();
            // The whole account table is loaded and filtered in memory. The result has a single
            // TEN column with names in the order the query returns them, and the caller reads only
            // the first one.
            var dmTaiKhoan = sqlAssistant.GetDataTable("select DM.MA, DM.TEN from DM_TAIKHOAN as DM");
            var result = new DataTable();
            result.Columns.Add("TEN", typeof(string));
            foreach (DataRow row in dmTaiKhoan.Rows)
            {
                if (maList.Contains(row["MA"].ToString().Trim()))
                    result.Rows.Add(row["TEN"].ToString());
            }
            return result;
        }

    }
}
