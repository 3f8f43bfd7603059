/*
 * Builds a FlexCel spreadsheet report that gives, for each account code, the amounts posted in a
 * chosen period and the running totals since the start of that year, and returns the path of the
 * written file. A stored procedure returns the detail rows and a second call returns the list of
 * MAAO codes. The rows are grouped per MA, TEN and MAAO, rows with nothing positive are dropped,
 * and the result goes to one of three templates chosen by the debit and credit flags. Company
 * fields, a period and an account caption are set on the same report object before Run writes the
 * file.
 */
using System;
using System.Linq;
using System.Data;
using FlexCel.Report;
using System.Windows.Forms;
using Daldadex.Common.Utils;

namespace Daldadex.Reporting
{
    partial class BC_SoKeToan
    {
        /// <summary>
        /// Returns the full path of the generated .xls file under pathTemp, or an empty string when
        /// no rows come back or when both flags are set and tkNo is empty. checkno and checkco pick
        /// the layout: both set gives debit and credit columns, only checkno gives debit only, and
        /// every other case, including both false, gives credit only.
        /// </summary>
        public String SoTongHopChiTietSoPhatSinh(DateTime startDate1, DateTime endDate1, Guid IDNhom, String tkNo, String tkCo, Boolean checkno, Boolean checkco, String pathTemp)
        {
            // The period is widened to whole days: start at 00:00:00 and end at 23:59:59, so
            // postings at any time on the last day are still counted.
            DateTime startDate= new DateTime(startDate1.Year,startDate1.Month,startDate1.Day,0,0,0);
            // The running-total window always starts on 1 January of startDate1's year, even if
            // endDate1 falls in a later year.
            DateTime ngaydaunam = new DateTime(startDate1.Year, 1, 1, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A new GUID is used as the file name, so separate runs in the same pathTemp folder do
            // not write to the same file.
            var tmpfilename = Guid.NewGuid().ToString();
            var outLocation = string.Empty;
            using (FlexCelReport fr_sokt = new FlexCelReport(true))
            {

                // Both account strings are joined before the switch below changes tkNo and tkCo.
                // danhSachMa therefore still holds both values for the name lookup and the
                // TaiKhoan caption.
                var tknohaytkco = tkNo + "," + tkCo;
                var danhSachMa = utility.SplitStringLoop(tknohaytkco);

                // Only this switch sets the account arguments passed to the stored procedure. With
                // both flags set, tkCo is given tkNo's value. With only checkno set, the credit
                // side is blanked. Otherwise tkNo's value moves to the credit side and the debit
                // side is blanked. In every case the caller's tkCo value is not sent.
                if (checkno && checkco)
                {
                    tkCo = tkNo;
                 
                }
                else if (checkno && !checkco)
                {
                    tkCo = "";
                 
                }
                else
                {
                    tkCo = tkNo;
                    tkNo = "";
                    
                }
                // Rows are fetched from the start of the year, not from startDate, because the
                // LUYKE totals need the earlier postings too.
                DataTable dataSoKeToan = sqlAssistant.storeTableParameterGroup3("REPORTS_SOTHCHITIETSOPHATSINH", "Data",ngaydaunam, endDate, tkNo, tkCo, IDNhom);
                DataTable dt = new DataTable();
                var maAOTK = sqlAssistant.storeTableParameterIDNHOM("REPORTS_GETMAOAODMCHITIET", "Data", IDNhom);
                // "^" is appended to MAAO here and in the detail rows. Both sides of the MAAO
                // match below then have the same form.
                var listMAAO = maAOTK.Rows.Cast<DataRow>().Select(myRow => new { MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString(), MAAO = myRow["MAAO"] + "^" }).ToList();

                // Distinct on the anonymous type compares every field. Two source rows with the
                // same MA, TEN, MAAO, dates and amounts count once, even when their ID values
                // differ.
                var tkgoc = dataSoKeToan.Rows.Cast<DataRow>()
                          .Select(myRow => new { ID = myRow["ID"].ToString(), MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString() + "", MAAO = myRow["MAAO"] + "^", NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()), NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()), SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()), SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString()) }).Distinct().ToList();
                foreach (var item in listMAAO)
                {
                    // For each MAAO, PHATSINH sums only rows with NGAYGHISO between startDate and
                    // endDate, and LUYKE sums every row in the group. Example: with a period of
                    // 1–31 March, a debit of 100 posted on 10 February adds 100 to LUYKENO and
                    // nothing to PHATSINHNO.
                    var listTongHop = tkgoc.Where(s => s.NGAYGHISO >= ngaydaunam && s.NGAYCHUNGTU <= endDate && s.MAAO == item.MAAO).GroupBy(mygroup => new { mygroup.MA, mygroup.TEN, mygroup.MAAO })
                                 .Select(myGroup => new { MA = myGroup.Key.MA, TEN = myGroup.Key.TEN, MAAO = myGroup.Key.MAAO, PHATSINHNO = myGroup.Where(s => startDate <= s.NGAYGHISO && s.NGAYGHISO <= endDate).Sum(s => s.SOTIENNO), PHATSINHCO = myGroup.Where(s => startDate <= s.NGAYGHISO && s.NGAYGHISO <= endDate).Sum(s => s.SOTIENCO), LUYKENO = myGroup.Where(s => s.NGAYCHUNGTU <= endDate).Sum(s => s.SOTIENNO), LUYKECO = myGroup.Where(s => s.NGAYCHUNGTU <= endDate).Sum(s => s.SOTIENCO) })
                                
                                 .ToList();
                    
                    // Each MAAO's grouped rows become a DataTable and are appended to dt. The
                    // first Merge also gives the empty dt its columns.
                    var dtTemp = DataSetLinqOperators.CopyToDataTable2(listTongHop);
                    dt.Merge(dtTemp);
                }
                // An empty result writes no file and returns an empty string, which the caller has
                // to check.
                if (dt.Rows.Count == 0)
                {
                    outLocation = string.Empty;

                }
                
                else
                {
                    // A row is kept if any of its four amounts is positive. Rows that are zero or
                    // negative in all four are dropped. The rows are then sorted by the MAAO text,
                    // which still ends in "^".
                    var dtfilter = dt.Rows.Cast<DataRow>()
                         .Where(myRow => Convert.ToDecimal(myRow["PHATSINHNO"].ToString()) > 0 || Convert.ToDecimal(myRow["PHATSINHCO"].ToString()) > 0 || Convert.ToDecimal(myRow["LUYKENO"].ToString()) > 0 || Convert.ToDecimal(myRow["LUYKECO"].ToString()) > 0)
                         .Select(myRow => new { MA = myRow["MA"].ToString(), TEN = myRow["TEN"].ToString(), MAAO = myRow["MAAO"].ToString(), PHATSINHNO = myRow["PHATSINHNO"], PHATSINHCO = myRow["PHATSINHCO"], LUYKENO = myRow["LUYKENO"], LUYKECO = myRow["LUYKECO"] }).Distinct().ToList().OrderBy(c => c.MAAO);
                    if (checkno && checkco)
                    {
                        // The (decimal) casts unbox the column values, so these columns must hold
                        // boxed decimals or the cast throws at run time.
                        var tongPhatSinhNo = dtfilter.Sum(c => (decimal)c.PHATSINHNO);
                        var tongPhatSinhCo = dtfilter.Sum(c => (decimal)c.PHATSINHCO);
                        var tongLuyKeNo = dtfilter.Sum(c => (decimal)c.LUYKENO);
                        var tongLuyKeCo = dtfilter.Sum(c => (decimal)c.LUYKECO);
                        // In this branch tkCo was set equal to tkNo, so the test only checks that
                        // tkNo is not empty. If it is empty, no file is written and an empty
                        // string is returned.
                        if (tkCo != "" || tkNo != "")
                        {
                            fr_sokt.AddTable("Data", dtfilter);
                            fr_sokt.SetValue("TheoTaiKhoan", "");
                            fr_sokt.SetValue("phatsinhno", tongPhatSinhNo);
                            fr_sokt.SetValue("phatsinhco", tongPhatSinhCo);
                            fr_sokt.SetValue("luykeno", tongLuyKeNo);
                            fr_sokt.SetValue("luykeco", tongLuyKeCo);
                            fr_sokt.SetValue("FromDate", startDate.ToShortDateString());
                            fr_sokt.SetValue("ToDate", endDate.ToShortDateString());
                            fr_sokt.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                            fr_sokt.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                            fr_sokt.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                            // The credit line and version text appear only when a non-empty name
                            // is configured. Otherwise a single space is set, which still fills
                            // the template's placeholders.
                            if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                            {
                                fr_sokt.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                                string phienban = "Daldadex " + Application.ProductVersion;
                                fr_sokt.SetValue("PhienBan", phienban);
                            }
                            else
                            {
                                fr_sokt.SetValue("Company", " ");
                                fr_sokt.SetValue("PhienBan", " ");
                            }
                            fr_sokt.SetValue("QuyetDinh", "");
                            // danhSachMa is inserted into the IN list as it is, so it must already
                            // be valid SQL list syntax. Only the first returned name is added to
                            // the caption, even when several codes match.
                            string str = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA in (" + danhSachMa + ")";
                            DataTable data = sqlAssistant.GetDataTable(str);
                            if (data.Rows.Count == 0)
                                fr_sokt.SetValue("TaiKhoan", danhSachMa);
                            else
                                fr_sokt.SetValue("TaiKhoan", danhSachMa+ " - " + data.Rows[0][0].ToString());
                            // The report writes the file to pathTemp, and the same path is stored
                            // in outLocation to be returned. The report object is disposed when
                            // the using block ends.
                            fr_sokt.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietSoPhatSinh.xlsx", pathTemp + "\\" + tmpfilename + ".xls");
                            outLocation = pathTemp + "\\" + tmpfilename + ".xls";
                        }


                    }
                    else if (checkno && !checkco)
                    {
                        // The debit-only layout keeps rows with a positive PHATSINHNO or LUYKENO
                        // and projects only the debit columns. The totals are taken from this
                        // smaller list, not from dtfilter.
                        var dtfilternewdaunam = dtfilter.Where(c=>(decimal)c.PHATSINHNO>0 || (decimal)c.LUYKENO>0).Select(c => new { c.MA, c.TEN, c.MAAO, c.PHATSINHNO, c.LUYKENO }).ToList();
                        var tongPhatSinhNo = dtfilternewdaunam.Sum(c => (decimal)c.PHATSINHNO);
                        var tongLuyKeNo = dtfilternewdaunam.Sum(c => (decimal)c.LUYKENO);
                        fr_sokt.SetValue("phatsinhno", tongPhatSinhNo);
                        fr_sokt.SetValue("luykeno", tongLuyKeNo);
                        fr_sokt.AddTable("Data", dtfilternewdaunam);
                        fr_sokt.SetValue("TheoTaiKhoan", "");
                        fr_sokt.SetValue("FromDate", startDate.ToShortDateString());
                        fr_sokt.SetValue("ToDate", endDate.ToShortDateString());
                        fr_sokt.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                        fr_sokt.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        fr_sokt.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                        if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                        {
                            fr_sokt.SetValue("Company", "Sản phẩm phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                            string phienban = "Daldadex Version " + Application.ProductVersion;
                            fr_sokt.SetValue("PhienBan", phienban);
                        }
                        else
                        {
                            fr_sokt.SetValue("Company", " ");
                            fr_sokt.SetValue("PhienBan", " ");
                        }
                        fr_sokt.SetValue("QuyetDinh", "");
                        string str = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA in (" + danhSachMa + ")";
                        DataTable data = sqlAssistant.GetDataTable(str);
                        if (data.Rows.Count == 0)
                            fr_sokt.SetValue("TaiKhoan", danhSachMa);
                        else
                            fr_sokt.SetValue("TaiKhoan", danhSachMa + " - " + data.Rows[0][0].ToString());
                        // This branch uses a debit-only template, so the credit totals are never
                        // set on the report.
                        fr_sokt.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietSoPhatSinh_Phatsinhno.xlsx", pathTemp + "\\" + tmpfilename + ".xls");
                        outLocation = pathTemp + "\\" + tmpfilename + ".xls";
                    }
                    else
                    {
                        // The credit-only layout mirrors the debit branch. It is also reached when
                        // neither flag is set, because tkNo's value was moved to the credit side
                        // earlier.
                        var dtfilternewdaunam = dtfilter.Where(c => (decimal)c.PHATSINHCO > 0 || (decimal)c.LUYKECO>0).Select(c => new { c.MA, c.TEN, c.MAAO, c.PHATSINHCO, c.LUYKECO }).ToList();
                        fr_sokt.AddTable("Data", dtfilternewdaunam);
                        fr_sokt.SetValue("TheoTaiKhoan", "");
                        var tongPhatSinhCo = dtfilternewdaunam.Sum(c => (decimal)c.PHATSINHCO);
                        var tongLuyKeCo = dtfilternewdaunam.Sum(c => (decimal)c.LUYKECO);
                        fr_sokt.SetValue("phatsinhco", tongPhatSinhCo);
                        fr_sokt.SetValue("luykeco", tongLuyKeCo);
                        fr_sokt.SetValue("FromDate", startDate.ToShortDateString());
                        fr_sokt.SetValue("ToDate", endDate.ToShortDateString());
                        fr_sokt.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                        fr_sokt.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        fr_sokt.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);

                        // Only this branch fills QuyetDinh from the QD setting. The other two
                        // branches always leave it empty.
                        if (DaldadexStatic.QD == QD.QD_48)
                            fr_sokt.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        else if (DaldadexStatic.QD == QD.QD_15)
                            fr_sokt.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        else
                            fr_sokt.SetValue("QuyetDinh", "");

                        if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                        {
                            fr_sokt.SetValue("Company", "Sản phẩm phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                            string phienban = "Daldadex Version " + Application.ProductVersion;
                            fr_sokt.SetValue("PhienBan", phienban);
                        }
                        else
                        {
                            fr_sokt.SetValue("Company", " ");
                            fr_sokt.SetValue("PhienBan", " ");
                        }
                        string str = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA in (" + danhSachMa + ")";
                        DataTable data = sqlAssistant.GetDataTable(str);
                        if (data.Rows.Count == 0)
                            fr_sokt.SetValue("TaiKhoan", danhSachMa);
                        else
                            fr_sokt.SetValue("TaiKhoan", danhSachMa + " - " + data.Rows[0][0].ToString());

                        // This branch uses a credit-only template, so the debit totals are never
                        // set on the report.
                        fr_sokt.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietSoPhatSinh_Phatsinhco.xlsx", pathTemp + "\\" + tmpfilename + ".xls");
                        outLocation = pathTemp + "\\" + tmpfilename + ".xls";
                    }
                }
            }
            // This is still an empty string unless one of the Run calls above was reached.
            return outLocation;
        }
    }
}
