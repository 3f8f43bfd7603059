/*
 * Builds three account ledger reports from Firebird data: a transaction listing filtered by debit
 * or credit side and by contra accounts, a ledger for one account with opening and closing
 * balances, and a summary ledger with an opening balance. Each public method widens its dates to
 * whole days and runs stored procedures through the shared sqlAssistant. It then fills a
 * FlexCelReport with a data table and with header values taken from static company settings.
 * Finally it renders an .xlsx template into a new GUID-named .xls file under pathTemp and returns
 * that path. When there is no data, null or an empty string is returned instead; the listing
 * method can also return a DataTable or a marker string.
 */
using System;
using System.Linq;
using FlexCel.Report;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Forms;
using Daldadex.Common.Utils;

namespace Daldadex.Reporting
{
    partial class BC_SoKeToan
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL string literal; for
        /// example O'Neil becomes O''Neil. Null passes through as null, and string concatenation
        /// then turns it into an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        // lay du lieu report_SoPhatSinhTaiKhoan
        //Sổ phát sinh TK trong báo cáo quản trị
        public object SoPhatSinhTK(DateTime startDate1, DateTime endDate1, string taiKhoan, string taiKhoanDU, bool phatsinhco, bool phatsinhno, int trangthai, string pathTemp)
        {


            // Start is moved to midnight and end to 23:59:59 of their days, so a range of 1 to 3
            // March covers all three full days whatever time parts the caller passes. The method
            // returns object: null when there is nothing to show, a marker string, a DataTable
            // when trangthai is 1, or the path of the rendered file.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A fresh GUID names the output file, so repeated runs writing into the same pathTemp
            // do not overwrite one another.
            string temp = Guid.NewGuid().ToString();
            object kq = null;
            string danhsach = "";
           
            bool loiSql = false;
            // The contra-account expression is expanded by this procedure into account codes, and
            // the first column of each returned row is read as one code.
            string sqlDanhSach = "select * from GETLISTMATAIKHOAN('" + EscapeSql(taiKhoanDU) + "')";
            // A failure of GETLISTMATAIKHOAN is recorded in loiSql. With a contra account given,
            // a failure or a list past 1000 characters returns the marker "procedure" or "tk"
            // to the caller instead of a report.
            try
            {
                DataTable tamDanhSach = sqlAssistant.GetDataTable(sqlDanhSach);
                int dem = 0;
                foreach (DataRow dr in tamDanhSach.Rows)
                {
                    // dem keeps the first code free of a leading comma, so codes 331, 3311 and
                    // 3312 join as "331,3311,3312".
                    if (dem == 0)
                    {
                        danhsach += dr[0].ToString();
                    }
                    else
                    {
                        danhsach += "," + dr[0].ToString();
                    }
                    dem++;
                }
            }
            catch
            {
                // An exception raised part-way through the loop leaves whatever codes were joined
                // so far in danhsach.
                loiSql = true;
            }

            // Only a non-blank contra account lets the list length or a procedure failure stop the
            // report; with none given, processing continues even after a failure.
            if (taiKhoanDU != null && taiKhoanDU.Trim() != "")
            {
                // FireBird chỉ dùng tối đa varchar (32765/4 = 8191 )
                if (danhsach.Length > 1000 || loiSql == true)
                {
                   
                    // For example, a failure with 200 characters joined yields "procedure", while
                    // a successful 1200-character list yields "tk", as does a failure after more
                    // than 1000 characters.
                    if (loiSql == true && danhsach.Length <= 1000)
                    {
                        kq = "procedure"; // chạy trong store
                    }
                    else
                    {
                        kq = "tk"; // chạy trong TK
                    }
                    return kq;
                }
            }

            // The report object is disposed at the end of the using block on every path, including
            // the trangthai 1 path that never renders it.
            using (FlexCelReport flxR = new FlexCelReport(true))
            {
                DataTable tam1;
                // The procedure receives the expanded code list, not taiKhoanDU itself, so an
                // empty list is what is passed when no contra account is given or it names none.
                DataTable dt = sqlAssistant.storeTableParameterGroup2("REPORTS_SOPHATSINHTAIKHOAN", "Data", startDate, endDate, taiKhoan, danhsach);


                #region Phân loại  theo trạng thái

                // trangthai 1 returns the filtered rows as a DataTable instead of a file; no
                // template is run and no header values are set. The flags choose the rows: both
                // true keeps all, credit only keeps SOTIENCO > 0, debit only keeps SOTIENNO > 0,
                // and both false leaves kq null. Zero rows still give an empty table here when a
                // flag is set, unlike the null of the other branch.
                if (trangthai == 1)
                {
                    // Rows are filled by column index 0 to 9 below, so inserting or reordering a
                    // column shifts every one of those assignments.
                    tam1 = new DataTable();
                    tam1.Columns.Add("IDCHUNGTU", typeof(string));
                    tam1.Columns.Add("Ngày ghi sổ", typeof(string));
                    tam1.Columns.Add("Ngày chứng từ", typeof(string));
                    tam1.Columns.Add("Số chứng từ", typeof(string));
                    tam1.Columns.Add("Họ tên", typeof(string));
                    tam1.Columns.Add("Diễn giải", typeof(string));
                    tam1.Columns.Add("Tên tài khoản", typeof(string));
                    tam1.Columns.Add("_Số tiền nợ", typeof(decimal));
                    tam1.Columns.Add("_Số tiền có", typeof(decimal));
                    tam1.Columns.Add("Mã", typeof(string));

                    if (phatsinhco && phatsinhno)
                    {
                        // Dates are parsed from their text and reformatted with ToShortDateString,
                        // both under the current culture. Distinct works because anonymous types
                        // compare by all property values, so procedure rows identical in all ten
                        // projected fields collapse to one.
                        var dongPhatSinh = (from myRow in dt.Rows.Cast<DataRow>()
                                     select new { IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), 
                                                 NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                                  NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                        SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), 
                                        HOTEN = myRow["HOTEN"].ToString(), 
                                        DIENGIAI = myRow["DIENGIAI"].ToString(),
                                        TENTK = myRow["TENTK"].ToString(),
                                        SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()),
                                        SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()),
                                        MA = myRow["MA"].ToString()

                                       }).Distinct().ToList();
                        foreach (var item in dongPhatSinh)
                        {
                            DataRow br = tam1.NewRow();
                            br[0] = item.IDCHUNGTU;
                            br[1] = item.NGAYGHISO;
                            br[2] = item.NGAYCHUNGTU;
                            br[3] = item.SOCHUNGTU;
                            br[4] = item.HOTEN;
                            br[5] = item.DIENGIAI;
                            br[6] = item.TENTK;
                            br[7] = item.SOTIENNO;
                            br[8] = item.SOTIENCO;
                            br[9] = item.MA;
                            tam1.Rows.Add(br);
                        }
                        kq = tam1;
                    }
                    else if (phatsinhco && !phatsinhno)
                    {
                        // The where clause unboxes SOTIENCO directly as decimal, so the column
                        // must hold decimal values; a row with zero credit is dropped even when it
                        // carries a debit amount.
                        var dongPhatSinh = (from myRow in dt.Rows.Cast<DataRow>()
                                     where (decimal)myRow["SOTIENCO"] > 0
                                     select new
                                     {
                                         IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                         NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),  
                                         NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                         SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                         HOTEN = myRow["HOTEN"].ToString(),
                                         DIENGIAI = myRow["DIENGIAI"].ToString(),
                                         TENTK = myRow["TENTK"].ToString(),
                                         SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()),
                                         SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()),
                                         MA = myRow["MA"].ToString()

                                     }).Distinct().ToList();
                        foreach (var item in dongPhatSinh)
                        {

                            DataRow br = tam1.NewRow();
                            br[0] = item.IDCHUNGTU;
                            br[1] = item.NGAYGHISO;
                            br[2] = item.NGAYCHUNGTU;
                            br[3] = item.SOCHUNGTU;
                            br[4] = item.HOTEN;
                            br[5] = item.DIENGIAI;
                            br[6] = item.TENTK;
                            br[7] = item.SOTIENNO;
                            br[8] = item.SOTIENCO;
                            br[9] = item.MA;
                            tam1.Rows.Add(br);

                        }
                        kq = tam1;
                    }

                    else if (!phatsinhco && phatsinhno)
                    {
                        // Mirror of the credit filter: keeps only rows whose SOTIENNO, unboxed as
                        // decimal, is above zero.
                        var dongPhatSinh = (from myRow in dt.Rows.Cast<DataRow>()
                                     where (decimal)myRow["SOTIENNO"] > 0
                                     select new { IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), 
                                         NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                         NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                         SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), 
                                         HOTEN = myRow["HOTEN"].ToString(), 
                                         DIENGIAI = myRow["DIENGIAI"].ToString(),
                                         TENTK = myRow["TENTK"].ToString(),
                                         SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()),
                                         SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()),
                                         MA = myRow["MA"].ToString()

                                     }).Distinct().ToList();
                        foreach (var item in dongPhatSinh)
                        {

                            DataRow br = tam1.NewRow();
                            br[0] = item.IDCHUNGTU;
                            br[1] = item.NGAYGHISO;
                            br[2] = item.NGAYCHUNGTU;
                            br[3] = item.SOCHUNGTU;
                            br[4] = item.HOTEN;
                            br[5] = item.DIENGIAI;
                            br[6] = item.TENTK;
                            br[7] = item.SOTIENNO;
                            br[8] = item.SOTIENCO;
                            br[9] = item.MA;
                            
                            tam1.Rows.Add(br);
                        }
                        kq = tam1;
                    }


                }
                #endregion


                else if (dt.Rows.Count == 0)
                {
                    // Outside trangthai 1, an empty procedure result returns null before any
                    // template work or account lookups.
                    kq = null;
                }
                else
                {


                    // The same three filters feed the "Data" band of the template directly as
                    // lists of anonymous objects, whose property names the template fields must
                    // match. With both flags false no "Data" table is added, yet the header and
                    // account list are still prepared and the template still runs if accounts are
                    // found.
                    if (phatsinhco && phatsinhno)
                    {
                        var dongPhatSinh = (from myRow in dt.Rows.Cast<DataRow>()
                                     select new { IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(), NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(), SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()), SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()), MA = myRow["MA"].ToString() }).Distinct().ToList();
                        flxR.AddTable("Data", dongPhatSinh);



                    }
                    else if (phatsinhco && !phatsinhno)
                    {
                        var dongPhatSinh = (from myRow in dt.Rows.Cast<DataRow>()
                                     where (decimal)myRow["SOTIENCO"] > 0
                                     select new { IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(), NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(), SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()), SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()), MA = myRow["MA"].ToString() }).Distinct().ToList();
                        flxR.AddTable("Data", dongPhatSinh);



                    }

                    else if (!phatsinhco && phatsinhno)
                    {
                        var dongPhatSinh = (from myRow in dt.Rows.Cast<DataRow>()
                                     where (decimal)myRow["SOTIENNO"] > 0
                                     select new { IDCHUNGTU = myRow["IDCHUNGTU"].ToString(), NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(), NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(), SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), TENTK = myRow["TENTK"].ToString(), SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()), SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()), MA = myRow["MA"].ToString() }).Distinct().ToList();
                        flxR.AddTable("Data", dongPhatSinh);
                       
                        
                    }

                    
                    // Header values come from the shared company settings and are set only on this
                    // rendering path.
                    flxR.SetValue("FromDate", startDate.ToShortDateString());
                    flxR.SetValue("ToDate", endDate.ToShortDateString());
                    flxR.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    flxR.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    flxR.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    // A non-empty TenCongTyMIRINIA adds a credit line and the application's
                    // product version; otherwise both values are set to a single space.
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        flxR.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        string Version = "Daldadex " + Application.ProductVersion;
                        flxR.SetValue("PhienBan", Version);
                    }
                    else
                    {
                        flxR.SetValue("Company", " ");
                        flxR.SetValue("PhienBan", " ");
                    }
                    // The QD setting picks the regulation caption; any other value sets it to an
                    // empty string.
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        flxR.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        flxR.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                        flxR.SetValue("QuyetDinh", "");

                    //Lấy danh sách hiển thị  cả TK
                    string[] arrayTK = utility.Split_String(taiKhoan);
                    // tam gets one row per requested account code found in DM_TAIKHOAN, with TEN
                    // formed as "code - name"; codes missing from the catalog are skipped.
                    DataTable tam = new DataTable();
                    tam.Columns.Add("MA", typeof(string));
                    tam.Columns.Add("TEN", typeof(string));
                    tam.Columns.Add("MAAO", typeof(string));

                    for (int i = 0; i < arrayTK.Length; i++)
                    {
                        // Each code is trimmed and escaped before it goes into the literal, and
                        // only the first matching row's TEN and MAAO are used.
                        string s = "select DM.TEN,DM.MAAO from DM_TAIKHOAN as DM where DM.MA='" + EscapeSql(arrayTK[i].Trim()) + "'";
                        DataTable dt1 = sqlAssistant.GetDataTable(s);
                        if (dt1.Rows.Count != 0)
                        {
                            DataRow br = tam.NewRow();
                            br["MA"] = arrayTK[i].Trim();
                            br["TEN"] = arrayTK[i].Trim() + " - " + dt1.Rows[0][0].ToString();
                            br["MAAO"] = dt1.Rows[0][1].ToString();
                            tam.Rows.Add(br);
                        }
                    }
                    // Distinct removes a code listed more than once in taiKhoan, since its
                    // repeated rows have equal MA, TEN and MAAO.
                    var danhsachTK = (from myRow in tam.Rows.Cast<DataRow>()
                                  select new { MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString(), MAAO = myRow["MAAO"].ToString() }).Distinct().ToList();
                    flxR.AddTable("Data1", danhsachTK);

                    // The template is rendered only when at least one requested account exists;
                    // otherwise null is returned even if transactions were found.
                    if (tam.Rows.Count > 0)
                    {
                        // The .xlsx template is rendered to pathTemp\GUID.xls, and that same path
                        // string is returned.
                        flxR.Run(DaldadexStatic.pathTemplate + "Reports_SoPhatSinhTaiKhoan.xlsx", pathTemp + "\\" + temp + ".xls");
                        kq = pathTemp + "\\" + temp + ".xls";



                    }
                    else
                        kq = null;

                }
            }
            return kq;
        }

        /// <summary>
        /// Ledger for one account: loads the opening balance at startDate, the closing balance at
        /// endDate and the period entries, then renders Reports_SoCaiTaiKhoan.xlsx. Returns the
        /// file path, or string.Empty when all three results are empty.
        /// </summary>
        public string SoCaiTK(DateTime startDate1, DateTime endDate1, string taikhoan, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string temp = Guid.NewGuid().ToString();
            string kq = string.Empty;
 using (FlexCelReport flxR = new FlexCelReport(true))
             {

                 // Each balance procedure is read as a single signed value in the first column of
                 // its first row.
                 DataTable dt1 = sqlAssistant.storeTableParameterSoDuDau("REPORTS_SODUDAUKY", "Data", startDate, taikhoan);
                 DataTable dt2 = sqlAssistant.storeTableParameterSoDu("REPORTS_SODUCUOIKY", "Data", endDate, taikhoan); //sodu cuoi ky
                 DataTable dt = sqlAssistant.storeTableParameterGroup1("REPORTS_SOCAITAIKHOAN", "Data", startDate, endDate, taikhoan);


                 if (dt.Rows.Count == 0 && dt1.Rows.Count == 0 && dt2.Rows.Count == 0)
                 {
                     kq = string.Empty;


                 }
                 else
                 {
                     // A positive balance is shown on the debit side and anything else on the
                     // credit side as its absolute value: 2500 gives No 2500 and Co 0, -1500 gives
                     // No 0 and Co 1500, and 0 gives zero on both. With no rows, both are set to
                     // zero.
                     if (dt1.Rows.Count != 0)
                     {
                         if (Convert.ToDecimal(dt1.Rows[0][0].ToString()) > 0)
                         {
                             flxR.SetValue("SoDuDauKyNo", Convert.ToDecimal(dt1.Rows[0][0].ToString()));
                             flxR.SetValue("SoDuDauKyCo", 0);

                         }
                         else
                         {
                             flxR.SetValue("SoDuDauKyNo", 0);
                             flxR.SetValue("SoDuDauKyCo", Math.Abs(Convert.ToDecimal(dt1.Rows[0][0].ToString())));
                         }

                     }
                     else
                     {
                         flxR.SetValue("SoDuDauKyNo", 0);
                         flxR.SetValue("SoDuDauKyCo", 0);
                     }



                     // The closing balance follows the same sign rule as the opening one.
                     if (dt2.Rows.Count != 0)
                     {
                         if (Convert.ToDecimal(dt2.Rows[0][0].ToString()) > 0)
                         {
                             flxR.SetValue("SoDuCuoiKyNo", Convert.ToDecimal(dt2.Rows[0][0].ToString()));
                             flxR.SetValue("SoDuCuoiKyCo", 0);

                         }
                         else
                         {
                             flxR.SetValue("SoDuCuoiKyNo", 0);
                             flxR.SetValue("SoDuCuoiKyCo", Math.Abs(Convert.ToDecimal(dt2.Rows[0][0].ToString())));
                         }
                     }
                     else
                     {
                         flxR.SetValue("SoDuCuoiKyNo", 0);
                         flxR.SetValue("SoDuCuoiKyCo", 0);
                     }
                     // dt is passed unchanged, so the template's Data band uses the procedure's
                     // own column names.
                     flxR.AddTable("Data", dt);
                     flxR.SetValue("MaTaiKhoan", taikhoan);
                     flxR.SetValue("FromDate", startDate.ToShortDateString());
                     flxR.SetValue("ToDate", endDate.ToShortDateString());
                     flxR.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                     flxR.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                     flxR.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                     if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                     {
                         flxR.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                         string Version = "Daldadex " + Application.ProductVersion;
                         flxR.SetValue("PhienBan", Version);
                     }
                     else
                     {
                         flxR.SetValue("Company", " ");
                         flxR.SetValue("PhienBan", " ");
                     }
                     // MauSo and QuyetDinh follow the QD setting, and any other value leaves both
                     // empty.
                     if (DaldadexStatic.QD == QD.QD_48)
                     {
                         flxR.SetValue("MauSo", "Mẫu số S03b-DNN");

                         flxR.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                     }
                     else if (DaldadexStatic.QD == QD.QD_15)
                     {
                         flxR.SetValue("MauSo", "Mẫu số S03b-DN");
                         flxR.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                     }
                     else
                     {
                         flxR.SetValue("MauSo", "");
                         flxR.SetValue("QuyetDinh", "");
                     }



                     // An account missing from the catalog falls back to showing its raw code as
                     // the name.
                     string s = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + EscapeSql(taikhoan) + "'";
                     DataTable dt3 = sqlAssistant.GetDataTable(s);


                     if (dt3.Rows.Count == 0)
                     {

                         flxR.SetValue("TenTaiKhoan", taikhoan);
                     }
                     else
                     {
                         flxR.SetValue("TenTaiKhoan", dt3.Rows[0][0].ToString());

                     }

                     flxR.Run(DaldadexStatic.pathTemplate + "Reports_SoCaiTaiKhoan.xlsx", pathTemp + "\\" + temp + ".xls");
                     kq = pathTemp + "\\" + temp + ".xls";


                 }
             }
             return kq;

        }

        /// <summary>
        /// Summary ledger for maTaiKhoan: period totals from REPORTS_SOCAITONGHOPTAIKHOAN plus the
        /// opening balance, rendered to Reports_SoCaiTongHopTaiKhoan.xlsx. Unlike SoCaiTK it shows
        /// no closing balance, and it returns string.Empty only when both results are empty.
        /// </summary>
        public string SoTongHopTK(DateTime startDate1, DateTime endDate1, string maTaiKhoan, string pathTemp)
        {

            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string temp = Guid.NewGuid().ToString();
            string kq = string.Empty;

            using (FlexCelReport flxR = new FlexCelReport(true))
            {

                DataTable dt = sqlAssistant.storeTableParameterGroup1("REPORTS_SOCAITONGHOPTAIKHOAN", "Data", startDate, endDate, maTaiKhoan);


                DataTable dt1 = sqlAssistant.storeTableParameterSoDuDau("REPORTS_SODUDAUKY", "Data", startDate, maTaiKhoan);

                if (dt.Rows.Count == 0 && dt1.Rows.Count == 0)
                {
                    kq = string.Empty;


                }
                else
                {

                    // This is the same sign split as in SoCaiTK, tested in the other order: a
                    // balance of zero or less goes to credit as its absolute value, so -800 gives
                    // Co 800 and No 0.
                    if (dt1.Rows.Count == 0)
                    {
                        flxR.SetValue("SoDuDauKyNo", 0);
                        flxR.SetValue("SoDuDauKyCo", 0);
                    }
                    else if (Convert.ToDecimal(dt1.Rows[0][0].ToString()) <= 0)
                    {
                        flxR.SetValue("SoDuDauKyNo", 0);
                        flxR.SetValue("SoDuDauKyCo", Math.Abs(Convert.ToDecimal(dt1.Rows[0][0].ToString())));

                    }
                    else
                    {
                        flxR.SetValue("SoDuDauKyNo", Convert.ToDecimal(dt1.Rows[0][0].ToString()));
                        flxR.SetValue("SoDuDauKyCo", 0);
                    }

                    flxR.AddTable("Data", dt);


                    flxR.SetValue("FromDate", startDate.ToShortDateString());
                    flxR.SetValue("ToDate", endDate.ToShortDateString());
                    flxR.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    flxR.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    flxR.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        flxR.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        string Version = "Daldadex " + Application.ProductVersion;
                        flxR.SetValue("PhienBan", Version);
                    }
                    else
                    {
                        flxR.SetValue("Company", " ");
                        flxR.SetValue("PhienBan", " ");
                    }
                    if (DaldadexStatic.QD == QD.QD_48)
                    {
                        flxR.SetValue("MauSo", "Mẫu số S05a DNN");
                        flxR.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else if (DaldadexStatic.QD == QD.QD_15)
                    {
                        flxR.SetValue("MauSo", "Mẫu số S07-DN");
                        flxR.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        flxR.SetValue("MauSo", "");
                        flxR.SetValue("QuyetDinh", "");
                    }



                    // Here an account missing from the catalog gives an empty TaiKhoan label,
                    // while a known one reads "code - name".
                    string s = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + EscapeSql(maTaiKhoan) + "'";
                    DataTable dt2 = sqlAssistant.GetDataTable(s);
                    if (dt2.Rows.Count != 0)
                    {
                        flxR.SetValue("TaiKhoan", maTaiKhoan + " - " + dt2.Rows[0][0].ToString());
                    }
                    else
                        flxR.SetValue("TaiKhoan", "");
                    // Rendering happens only when data exists, and the returned path is
                    // pathTemp\GUID.xls.
                    flxR.Run(DaldadexStatic.pathTemplate + "Reports_SoCaiTongHopTaiKhoan.xlsx", pathTemp + "\\" + temp + ".xls");
                    kq = pathTemp + "\\" + temp + ".xls";

                }
            }
            return kq;

        }
    }
}
