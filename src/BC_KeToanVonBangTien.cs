/*
 * Builds accounting report workbooks with FlexCel from stored-procedure results and the company
 * settings held in DaldadexStatic. Each public method widens its date range to whole days and
 * loads rows through sqlAssistant. It then sets named template values (period, company header,
 * form code, decision text, account label) and runs an .xlsx template from
 * DaldadexStatic.pathTemplate into a GUID-named .xls under pathTemp, returning that path. The two
 * journal methods can instead return a DataTable when trangthai is 1, or a marker string when
 * expanding the contra-account filter fails. Empty string or null means there was nothing to
 * print. The methods share only the two helper fields, need no call order, and pass every text
 * value placed inside a SQL literal through SqlText.
 */
#region refenrence

using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Daldadex.Common.Utils;
using DevExpress.XtraEditors;
using FlexCel.Report;

#endregion

namespace Daldadex.Reporting
{
    class BC_KeToanVonBangTien
    {
        #region declare

        /// <summary>
        /// All database reads in this class go through this one instance, both the stored-procedure
        /// helpers and the plain SELECT lookups against DM_TAIKHOAN.
        /// </summary>
        SQLAssistant sqlAssistant = new SQLAssistant();
        /// <summary>
        /// Used only for Split_String, which breaks the taiKhoan argument of the two journal
        /// methods into separate account codes.
        /// </summary>
        Utility utility = new Utility();
        #endregion

        #region Reports

        /// <summary>
        /// Returns the path of the generated .xls, or an empty string when neither the movement
        /// query nor the opening-balance query returns a row. maTaiKhoan feeds both procedures and
        /// the DM_TAIKHOAN name lookup.
        /// </summary>
        public string SoQuyTienMat(DateTime startDate1, DateTime endDate1, string maTaiKhoan, string pathTemp)
        {
            // The range is widened to whole days whatever time part the caller passes. For
            // example, startDate1 of 5 March 14:20 becomes 5 March 00:00:00, and endDate1 of 31
            // March 09:00 becomes 31 March 23:59:59.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A fresh GUID per call gives each run its own output file, so repeated runs into the
            // same pathTemp do not write over each other.
            string file = Guid.NewGuid().ToString();
            string url = string.Empty;
            // The using block disposes the report object on every exit, including the early
            // empty-string return below.
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // Movement rows cover the whole period; the opening balance is asked for at
                // startDate only.
                DataTable data = sqlAssistant.storeTableParameterGroup1("REPORTS_SOQUYTIENMAT", "Data", startDate, endDate, maTaiKhoan);
                DataTable TonQuyDauKy = sqlAssistant.storeTableParameterSoDuDau("REPORTS_SODUDAUKY", "Data", startDate, maTaiKhoan);
                // Both tables must be empty to skip the report. A period with no movements but an
                // opening-balance row still produces a file showing only that balance.
                if (data.Rows.Count == 0 && TonQuyDauKy.Rows.Count == 0)
                {
                    return string.Empty;
                }
                else
                {
                    // A missing row, or an empty first cell (DBNull turns into empty text),
                    // becomes 0. Any other text goes through Convert.ToDecimal with the current
                    // culture and throws if it is not a number.
                    if (TonQuyDauKy.Rows.Count == 0 || TonQuyDauKy.Rows[0][0].ToString() == "")
                    {
                        fr.SetValue("TonQuyDauKy", 0);
                    }
                    else
                    {
                        fr.SetValue("TonQuyDauKy", Convert.ToDecimal(TonQuyDauKy.Rows[0][0].ToString()));
                    }
                    //Set Dia Chi
                    fr.AddTable("Data", data);
                    // ToShortDateString follows the current thread culture, so the header dates
                    // take the machine's date format.
                    fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    // A null TenCongTyMIRINIA also passes this test, because null differs from "",
                    // and then the footer text ends with nothing appended. Only an exactly empty
                    // value gets the single-space placeholders.
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        string PhienBan = "Daldadex " + Application.ProductVersion;
                        fr.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }
                    //Bien Mau
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        fr.SetValue("MauSo", "Mẫu số S05a DNN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");

                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        fr.SetValue("MauSo", "Mẫu số S07-DN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        fr.SetValue("MauSo", "");
                        fr.SetValue("QuyetDinh", "");
                    }
                    // SqlText doubles any quote in the code before it goes into the literal, so
                    // A'B is sent as A''B. Only the first matching row's name is used.
                    string sql = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + SqlText(maTaiKhoan) + "'";
                    DataTable det = sqlAssistant.GetDataTable(sql);

                    // An account code missing from DM_TAIKHOAN leaves TaiKhoan blank here.
                    // SoKeToanChiTietQuyTienMat and SoTienGui show the bare code in that case
                    // instead.
                    if (det.Rows.Count != 0)
                    {
                        fr.SetValue("TaiKhoan", maTaiKhoan + " - " + det.Rows[0][0].ToString()); //taikhoan
                    }
                    else
                    {
                        fr.SetValue("TaiKhoan", "");
                    }
                    // DaldadexStatic.pathTemplate must end with a directory separator, because the
                    // template name is appended directly.
                    fr.Run(DaldadexStatic.pathTemplate + "Reports_SoQuyTienMat.xlsx", pathTemp + @"\" + file + ".xls");
                    // url is assigned only after Run returns, so it names the file just written.
                    // If Run throws, the exception leaves the method and no path is returned.
                    url = pathTemp + @"\" + file + ".xls";

                }
            }
            return url;
        }
        // trangthai : 1 trả về table
        //           : khác trả về file url
        public object SoNhatKyThuTien(DateTime startDate1, DateTime endDate1, string taiKhoan, string taiKhoanDU, int trangthai,string pathTemp)
        {
            // The result is one of: a DataTable (trangthai 1), the output file path, null (no data
            // rows, or no account code from taiKhoan found in DM_TAIKHOAN), or one of the two
            // marker strings described below.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string file = Guid.NewGuid().ToString();
            object ketqua = null;
            //tach chuoi tai khoan doi ứng
            string MaTaiKhoanDoiUng = "";
            // This records that the expansion query threw. Its effect is decided only after the
            // filter check further down.
            bool loiSql = false;
            // The contra-account filter is expanded by the database function GETLISTMATAIKHOAN.
            // Each returned row supplies one code. SqlText doubles any quote in the input first.
            // When a filter is given and the expansion fails or runs past 1000 characters, the
            // marker "procedure" or "tk" is returned instead of a report.
            string sql = "select * from GETLISTMATAIKHOAN('" + SqlText(taiKhoanDU) + "')";
            // The expansion runs even when taiKhoanDU is null or blank. SqlText(null) returns
            // null, which concatenates as nothing, so the call becomes GETLISTMATAIKHOAN('').
            try
            {
                DataTable dt = sqlAssistant.GetDataTable(sql);
                int i = 0;
                foreach (DataRow row in dt.Rows)
                {
                    // The codes are joined with commas and no trailing separator. Rows 111, 112
                    // and 1121 become "111,112,1121".
                    if (i == 0)
                    {
                        MaTaiKhoanDoiUng += row[0].ToString();
                    }
                    else
                    {
                        MaTaiKhoanDoiUng = MaTaiKhoanDoiUng + "," + row[0].ToString();
                    }
                    i++;
                }
            }
            catch
            {
                // Any exception is swallowed. With a blank filter the flag is never checked, so
                // the report goes on with an empty code list.
                loiSql = true;
            }
            // Worked cases with a filter: the query fails and the list has 40 characters, giving
            // "procedure"; the list has 1001 characters, giving "tk" whether or not the query
            // failed; the query succeeds and the list is within 1000 characters, so the method
            // goes on to build the report.
            if (taiKhoanDU != null && taiKhoanDU.Trim() != "")
            {
                if (MaTaiKhoanDoiUng.Length > 1000 || loiSql == true)
                {
                    if (loiSql == true && MaTaiKhoanDoiUng.Length <= 1000)
                    {
                        ketqua = "procedure";
                    }
                    else
                    {
                        ketqua = "tk";
                    }
                    return ketqua;
                }
            }
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // The rows are loaded once, before the trangthai branch, so both output modes see
                // the same data.
                DataTable data = sqlAssistant.storeTableParameterGroup2("REPORTS_SONHATKYTHUTIEN", "Data", startDate, endDate, taiKhoan, MaTaiKhoanDoiUng);
                // The table mode has no empty check. Zero data rows give an empty table with the
                // nine columns, not null.
                if (trangthai == 1)
                {
                    // The column order here must match the positional assignments myRow[0] to
                    // myRow[8] in the loop below. Column 7 is the only decimal column.
                    DataTable mydata = new DataTable();
                    DataRow myRow;
                    mydata.Columns.Add("IDCHUNGTU", typeof(string));
                    mydata.Columns.Add("Ngày ghi sổ", typeof(string));
                    mydata.Columns.Add("Ngày chứng từ", typeof(string));
                    mydata.Columns.Add("Số chứng từ", typeof(string));
                    mydata.Columns.Add("Họ tên", typeof(string));
                    mydata.Columns.Add("Diễn giải", typeof(string));
                    mydata.Columns.Add("Tài khoản đối ứng", typeof(string));
                    mydata.Columns.Add("_Số tiền", typeof(decimal));
                    mydata.Columns.Add("Mã tài khoản", typeof(string));

                    // Distinct on the anonymous type compares every field by value; the line's ID
                    // keeps two equal lines of one voucher apart. Convert.ToDateTime and
                    // Convert.ToDecimal throw on an empty cell, so NGAYGHISO, NGAYCHUNGTU and
                    // SOTIEN must be filled in every row.
                    var listvalue = (from myrow1 in data.AsEnumerable()
                                     select new
                                     {
                                         ID = myrow1["ID"].ToString(),
                                         IDCHUNGTU = myrow1["IDCHUNGTU"].ToString(),
                                         NGAYGHISO = Convert.ToDateTime(myrow1["NGAYGHISO"].ToString()).ToShortDateString(),
                                         NGAYCHUNGTU = Convert.ToDateTime(myrow1["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                         SOCHUNGTU = myrow1["SOCHUNGTU"].ToString(),
                                         HOTEN = myrow1["HOTEN"].ToString(),
                                         DIENGIAI = myrow1["DIENGIAI"].ToString(),
                                         TAIKHOANDU = myrow1["TAIKHOANDU"].ToString(),
                                         SOTIEN = Convert.ToDecimal(myrow1["SOTIEN"].ToString()),
                                         MATAIKHOAN = myrow1["MATAIKHOAN"].ToString()
                                     }).Distinct().ToList();
                    // The ID field takes part in Distinct but is not copied out, so two lines that
                    // differ only by ID appear as identical rows in the table.
                    foreach (var item in listvalue)
                    {
                        myRow = mydata.NewRow();
                        myRow[0] = item.IDCHUNGTU;
                        myRow[1] = item.NGAYGHISO;
                        myRow[2] = item.NGAYCHUNGTU;
                        myRow[3] = item.SOCHUNGTU;
                        myRow[4] = item.HOTEN;
                        myRow[5] = item.DIENGIAI;
                        myRow[6] = item.TAIKHOANDU;
                        myRow[7] = item.SOTIEN;
                        myRow[8] = item.MATAIKHOAN;
                        mydata.Rows.Add(myRow);
                    }

                    ketqua = mydata;
                }
                else
                {
                    // In file mode an empty result returns null before any template values are
                    // set.
                    if (data.Rows.Count == 0)
                    {
                        return null;
                    }
                    // The header values below repeat the ones in SoQuyTienMat. Only the form codes
                    // differ.
                    fr.AddTable("Data", data);
                    fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        string PhienBan = "Daldadex " + Application.ProductVersion;
                        fr.SetValue("PhienBan", PhienBan);

                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }

                    //Bien Mau
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        fr.SetValue("MauSo", "Mẫu số S03a1-DNN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");

                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        fr.SetValue("MauSo", "Mẫu số S03a1-DN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        fr.SetValue("MauSo", "");
                        fr.SetValue("QuyetDinh", "");
                    }
                    // Each code from taiKhoan is trimmed and looked up one query at a time. Codes
                    // missing from DM_TAIKHOAN are dropped and never reach Data1.
                    string[] arrayTK = utility.Split_String(taiKhoan);
                    DataTable tabAccount = new DataTable();
                    tabAccount.Columns.Add("MA", typeof(string));
                    tabAccount.Columns.Add("TEN", typeof(string));
                    tabAccount.Columns.Add("MAAO", typeof(string));
                    for (int i = 0; i < arrayTK.Length; i++)
                    {
                        string sqlu = "select DM.TEN,DM.MAAO from DM_TAIKHOAN as DM where DM.MA='" + SqlText(arrayTK[i].Trim()) + "'";
                        DataTable det = sqlAssistant.GetDataTable(sqlu);

                        if (det.Rows.Count != 0)
                        {
                            // TEN joins the code and the looked-up name with " - ". MAAO comes
                            // from the second selected column.
                            DataRow r = tabAccount.NewRow();
                            r["MA"] = arrayTK[i].Trim();
                            r["TEN"] = arrayTK[i].Trim() + " - " + det.Rows[0][0].ToString();
                            r["MAAO"] = det.Rows[0][1].ToString();
                            tabAccount.Rows.Add(r);
                        }
                    }

                    // A code given twice in taiKhoan produces two identical rows, because every
                    // field matches. Distinct keeps one of them before the list becomes Data1.
                    var varLst = (from myRow in tabAccount.AsEnumerable()
                                  select new
                                  {
                                      MA = myRow.Field<string>("MA"),
                                      TEN = myRow.Field<string>("TEN"),
                                      MAAO = myRow.Field<string>("MAAO"),
                                  }).Distinct().ToList();
                    fr.AddTable("Data1", varLst);
                    // The file is produced only when at least one code was found in DM_TAIKHOAN.
                    // Otherwise the result is null even though data had rows.
                    if (tabAccount.Rows.Count > 0)
                    {
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_SoNhatKyThuTien.xlsx", pathTemp+ @"\" + file + ".xls");
                        ketqua = pathTemp + @"\" + file + ".xls";
                    }
                    else
                    {
                        ketqua = null;
                    }
                }
            }
            return ketqua;
        }
        /// <summary>
        /// Same flow and return contract as SoNhatKyThuTien, including the "procedure" and "tk"
        /// markers. It differs in the REPORTS_SONHATKYCHITIEN procedure, the S03a2 form codes and
        /// its own template file.
        /// </summary>
        public object SoNhatKyChiTien(DateTime startDate1, DateTime endDate1, string taiKhoan, string taiKhoanDU, int trangthai,string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string file = Guid.NewGuid().ToString();
            object ketqua = null;
            //tach chuoi tai khoan doi ứng
            string MaTaiKhoanDoiUng = "";
            bool loiSql = false;
            // As in the receipts journal, a null or blank taiKhoanDU still runs the expansion with
            // an empty literal, and SqlText doubles any quote in the filter.
            string sql = "select * from GETLISTMATAIKHOAN('" + SqlText(taiKhoanDU) + "')";
            try
            {
                DataTable dt = sqlAssistant.GetDataTable(sql);
                int i = 0;
                foreach (DataRow row in dt.Rows)
                {
                    if (i == 0)
                    {
                        MaTaiKhoanDoiUng += row[0].ToString();
                    }
                    else
                    {
                        MaTaiKhoanDoiUng = MaTaiKhoanDoiUng + "," + row[0].ToString();
                    }
                    i++;
                }
            }
            catch
            {
                loiSql = true;
            }
            // With a filter given, failure within 1000 characters returns "procedure", and more
            // than 1000 characters returns "tk". Without a filter both checks are skipped.
            if (taiKhoanDU != null && taiKhoanDU.Trim() != "")
            {
                if (MaTaiKhoanDoiUng.Length > 1000 || loiSql == true)
                {
                    if (loiSql == true && MaTaiKhoanDoiUng.Length <= 1000)
                    {
                        ketqua = "procedure";
                    }
                    else
                    {
                        ketqua = "tk";
                    }
                    return ketqua;
                }
            }
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                // The joined contra-account list goes to the procedure as one comma-separated
                // string, and an empty string when no codes were returned.
                DataTable data = sqlAssistant.storeTableParameterGroup2("REPORTS_SONHATKYCHITIEN", "Data", startDate, endDate, taiKhoan, MaTaiKhoanDoiUng);
                if (trangthai == 1)
                {
                    DataTable mydata = new DataTable();
                    DataRow myRow;
                    mydata.Columns.Add("IDCHUNGTU", typeof(string));
                    mydata.Columns.Add("Ngày ghi sổ", typeof(string));
                    mydata.Columns.Add("Ngày chứng từ", typeof(string));
                    mydata.Columns.Add("Số chứng từ", typeof(string));
                    mydata.Columns.Add("Họ tên", typeof(string));
                    mydata.Columns.Add("Diễn giải", typeof(string));
                    mydata.Columns.Add("Tài khoản đối ứng", typeof(string));
                    mydata.Columns.Add("_Số tiền", typeof(decimal));
                    mydata.Columns.Add("Mã tài khoản", typeof(string));

                    // The same Distinct rule applies as in SoNhatKyThuTien. Empty NGAYGHISO,
                    // NGAYCHUNGTU or SOTIEN cells throw while the list is built.
                    var listvalue = (from myrow1 in data.AsEnumerable()
                                     select new
                                     {
                                         ID = myrow1["ID"].ToString(),
                                         IDCHUNGTU = myrow1["IDCHUNGTU"].ToString(),
                                         NGAYGHISO = Convert.ToDateTime(myrow1["NGAYGHISO"].ToString()).ToShortDateString(),
                                         NGAYCHUNGTU = Convert.ToDateTime(myrow1["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                         SOCHUNGTU = myrow1["SOCHUNGTU"].ToString(),
                                         HOTEN = myrow1["HOTEN"].ToString(),
                                         DIENGIAI = myrow1["DIENGIAI"].ToString(),
                                         TAIKHOANDU = myrow1["TAIKHOANDU"].ToString(),
                                         SOTIEN = Convert.ToDecimal(myrow1["SOTIEN"].ToString()),
                                         MATAIKHOAN = myrow1["MATAIKHOAN"].ToString()
                                     }).Distinct().ToList();
                    foreach (var item in listvalue)
                    {
                        myRow = mydata.NewRow();
                        myRow[0] = item.IDCHUNGTU;
                        myRow[1] = item.NGAYGHISO;
                        myRow[2] = item.NGAYCHUNGTU;
                        myRow[3] = item.SOCHUNGTU;
                        myRow[4] = item.HOTEN;
                        myRow[5] = item.DIENGIAI;
                        myRow[6] = item.TAIKHOANDU;
                        myRow[7] = item.SOTIEN;
                        myRow[8] = item.MATAIKHOAN;
                        mydata.Rows.Add(myRow);
                    }
                    ketqua = mydata;
                }
                else
                {
                    // Only file mode treats zero rows as "nothing to print" and returns null.
                    if (data.Rows.Count == 0)
                    {
                        return null;
                    }
                    fr.AddTable("Data", data);
                    fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        string PhienBan = "Daldadex " + Application.ProductVersion;
                        fr.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }
                    //Bien Mau
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        fr.SetValue("MauSo", "Mẫu số S03a2-DNN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");

                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        fr.SetValue("MauSo", "Mẫu số S03a2-DN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        fr.SetValue("MauSo", "");
                        fr.SetValue("QuyetDinh", "");
                    }

                    // Account codes are resolved one by one against DM_TAIKHOAN, and codes not
                    // found are dropped.
                    string[] arrayTK = utility.Split_String(taiKhoan);
                    DataTable tabAccount = new DataTable();
                    tabAccount.Columns.Add("MA", typeof(string));
                    tabAccount.Columns.Add("TEN", typeof(string));
                    tabAccount.Columns.Add("MAAO", typeof(string));
                    for (int i = 0; i < arrayTK.Length; i++)
                    {
                        string sqlu = "select DM.TEN,DM.MAAO from DM_TAIKHOAN as DM where DM.MA='" + SqlText(arrayTK[i].Trim()) + "'";
                        DataTable det = sqlAssistant.GetDataTable(sqlu);

                        if (det.Rows.Count != 0)
                        {
                            DataRow r = tabAccount.NewRow();
                            r["MA"] = arrayTK[i].Trim();
                            r["TEN"] = arrayTK[i].Trim() + " - " + det.Rows[0][0].ToString();
                            r["MAAO"] = det.Rows[0][1].ToString();
                            tabAccount.Rows.Add(r);
                        }
                    }

                    var varLst = (from myRow in tabAccount.AsEnumerable()
                                  select new
                                  {
                                      MA = myRow.Field<string>("MA"),
                                      TEN = myRow.Field<string>("TEN"),
                                      MAAO = myRow.Field<string>("MAAO"),
                                  }).Distinct().ToList();
                    fr.AddTable("Data1", varLst);
                    // If no code was found, the result is null and no file is written.
                    if (tabAccount.Rows.Count > 0)
                    {
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_SoNhatKyChiTien.xlsx", pathTemp + @"\" + file + ".xls");
                        ketqua = pathTemp + @"\" + file + ".xls";
                    }
                    else
                    {
                        ketqua = null;
                    }
                }
            }
            return ketqua;
        }

        /// <summary>
        /// Returns the file path, or an empty string only when there are no movement rows and no
        /// usable opening balance. Unlike SoQuyTienMat, an opening-balance row whose first cell is
        /// empty counts as missing here.
        /// </summary>
        public string SoKeToanChiTietQuyTienMat(DateTime startDate1, DateTime endDate1, string taiKhoan, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string file = Guid.NewGuid().ToString();
            string url = string.Empty;
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                DataTable data = sqlAssistant.storeTableParameterGroup1("REPORTS_SOKTCHITIETQUYTIENMAT", "Data", startDate, endDate, taiKhoan);

                DataTable TonQuyDauKy = sqlAssistant.storeTableParameterSoDuDau("REPORTS_SODUDAUKY", "Data", startDate, taiKhoan);
                // With movement rows present, the report is built even when no opening balance
                // exists, and 0 is shown for it.
                if (data.Rows.Count == 0)
                {
                    if (TonQuyDauKy.Rows.Count == 0 || TonQuyDauKy.Rows[0][0].ToString() == "")
                    {
                        return string.Empty;
                    }
                }
                if (TonQuyDauKy.Rows.Count == 0 || TonQuyDauKy.Rows[0][0].ToString() == "")
                 {
                     fr.SetValue("TonQuyDauKy", 0);
                }
                else{
                    fr.SetValue("TonQuyDauKy", Convert.ToDecimal(TonQuyDauKy.Rows[0][0].ToString()));
                }
                fr.AddTable("Data", data);
                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                    string PhienBan = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", PhienBan);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                //Bien Mau
                if (DaldadexStatic.QD == QD.QD_48)
                {
                    // Only the decision text follows DaldadexStatic.QD. This report sets no MauSo
                    // value.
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
                string sql = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + SqlText(taiKhoan) + "'";
                DataTable det = sqlAssistant.GetDataTable(sql);
                // An account code not found in DM_TAIKHOAN is shown on its own rather than left
                // blank.
                if (det.Rows.Count == 0)
                {
                    fr.SetValue("TaiKhoan", taiKhoan);
                }
                else
                {
                    fr.SetValue("TaiKhoan", taiKhoan + " - " + det.Rows[0][0].ToString()); //taikhoan
                }
                // The closing balance uses a different helper, storeTableParameterSoDu, with
                // endDate, so it is taken at 23:59:59 of the last day. An empty result or empty
                // first cell shows as 0.
                DataTable TonQuyCuoiKy = sqlAssistant.storeTableParameterSoDu("REPORTS_SODUDAUKY", "Data", endDate, taiKhoan);
                if (TonQuyCuoiKy.Rows.Count == 0 || TonQuyCuoiKy.Rows[0][0].ToString() == "")
                {
                    fr.SetValue("TonQuyCuoiKy", 0);
                }
                else
                {
                    fr.SetValue("TonQuyCuoiKy", Convert.ToDecimal(TonQuyCuoiKy.Rows[0][0].ToString()));
                }
                // The template and output paths are joined as in the other methods. url is set
                // only once Run has finished.
                fr.Run(DaldadexStatic.pathTemplate + "Reports_SoKeToanChiTietQuyTienMat.xlsx", pathTemp + @"\" + file + ".xls");
                url = pathTemp + @"\" + file + ".xls";
            }
            return url;
        }

        /// <summary>
        /// Follows the same flow and empty rule as SoQuyTienMat, with the same two procedure names.
        /// It has its own form codes, template file and account label.
        /// </summary>
        public string SoTienGui(DateTime startDate1, DateTime endDate1, string taiKhoan, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string file = Guid.NewGuid().ToString();
            string url = string.Empty;
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                DataTable data = sqlAssistant.storeTableParameterGroup1("REPORTS_SOQUYTIENMAT", "Data", startDate, endDate, taiKhoan);

                DataTable TonQuyDauKy = sqlAssistant.storeTableParameterSoDuDau("REPORTS_SODUDAUKY", "Data", startDate, taiKhoan);
                // An empty string is returned only when both the movement rows and the
                // opening-balance rows are empty.
                if (data.Rows.Count == 0 && TonQuyDauKy.Rows.Count == 0)
                {
                    return string.Empty;
                }
                else
                {
                    //Set Ton Quy Dau Ky
                    if (TonQuyDauKy.Rows.Count == 0 || TonQuyDauKy.Rows[0][0].ToString() == "")
                    {
                        fr.SetValue("TonQuyDauKy", 0);
                    }
                    else
                    {
                        fr.SetValue("TonQuyDauKy", Convert.ToDecimal(TonQuyDauKy.Rows[0][0].ToString()));
                    }
                    //Set Dia Chi
                    fr.AddTable("Data", data);
                    fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        string PhienBan = "Daldadex " + Application.ProductVersion;
                        fr.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }
                    //Bien Mau            
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        // The form codes differ from SoQuyTienMat, while the decision texts per QD
                        // value are the same.
                        fr.SetValue("MauSo", "Mẫu số S06 DNN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");

                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        fr.SetValue("MauSo", "Mẫu số S08-DN");
                        fr.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        fr.SetValue("MauSo", "");
                        fr.SetValue("QuyetDinh", "");
                    }
                    string sql = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + SqlText(taiKhoan) + "'";
                    DataTable det = sqlAssistant.GetDataTable(sql);

                    // A code not found in DM_TAIKHOAN is shown bare, as in
                    // SoKeToanChiTietQuyTienMat.
                    if (det.Rows.Count == 0)
                    {
                        fr.SetValue("TaiKhoan", taiKhoan);
                    }
                    else
                    {
                        // The code and name are joined by "-" with no spaces here, unlike the " -
                        // " used by the other methods.
                        fr.SetValue("TaiKhoan", taiKhoan + "-" + det.Rows[0][0].ToString()); //taikhoan
                    }
                    // The template file name is fixed, so DaldadexStatic.pathTemplate must end
                    // with a directory separator for the path to resolve.
                    fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTienGuiNganHang.xlsx", pathTemp + @"\" + file + ".xls");
                    url = pathTemp + @"\" + file + ".xls";

                }
            }
            return url;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal it is pasted
        /// into; A'B becomes A''B. Null is returned as null, and string concatenation then adds
        /// nothing, so "MA='" + null + "'" gives "MA=''".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
   }
}
