/*
 * Builds VAT invoice-list reports and the VAT declaration form as Excel files, and returns the raw
 * sales and purchase list data as DataTables. Each export method follows the same path. It widens
 * the caller's dates to whole days, then reads rows through the shared SQLAssistant from stored
 * procedures or SQL. It binds those rows and company details from DaldadexStatic into a
 * FlexCelReport, then runs a template from DaldadexStatic.pathTemplate into a GUID-named .xls file
 * under pathTemp and returns that path. BangKeVATRa and BangKeVATVao read their solieu flag from
 * the form-settings XML through GetElement. ToKhaiThue combines the sales and purchase lists, a
 * prior-period figure and TB_TKTHUE adjustments, and labels the period with KyBaoCao.
 */
using System;
using FlexCel.Report;
using Daldadex.Common.Utils;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Daldadex.Reporting
{
    public class BC_BangKeThue
    {
        /// <summary>
        /// Shared by every method for stored-procedure and plain SQL reads; each BC_BangKeThue
        /// object has its own instance.
        /// </summary>
        private SQLAssistant sqlAssistant = new SQLAssistant();
        private Utility utility = new Utility();

        #region Bảng kê hóa đơn GTGT bán ra
        /// <summary>
        /// Returns the sales list rows without writing a file; solieu here comes from the cbHoaDon
        /// value saved for form TaxCondition_ACR04R013, read through GetElement.
        /// </summary>
        public DataTable BangKeVATRa(DateTime startDate1, DateTime endDate1, string taikhoan, bool inKhiCoSoHD)
        {
            int solieu = 0;
            // solieu becomes 1 only when the setting converts to exactly 1; every other result
            // leaves it at 0.
            if (SupportMethod.ToInt(GetElement("TaxCondition_ACR04R013", "cbHoaDon"), 0) == 1)
            {
                solieu = 1;
            }
            // The start is cut to midnight and the end pushed to 23:59:59, so both boundary days
            // are included whatever time the caller passes. For example, an end of 15:30 on a
            // given day becomes 23:59:59 of that day.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // The procedure receives the result table name "Data", the day-bounded range, the
            // account filter and solieu.
            return sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKEHD_CTHHDV_BANRA", "Data", startDate, endDate, taikhoan, solieu);
        }
        /// <summary>
        /// Xuất Bảng kê hóa đơn chứng từ HHDV bán ra theo Thông tư 28
        /// </summary>
        public string BangKeHoaDonCT_HHDVBanRa(DateTime startDate1, DateTime endDate1, string taiKhoan, bool inKhiCoSoHD, string pathTemp)
        {
            // Same whole-day widening as in BangKeVATRa; the GUID makes each output file name
            // unique, so repeated exports never overwrite each other.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            //Tên File Output:
            string nameFile = Guid.NewGuid().ToString();
            // Holds the tax-type name list that is bound to the template as Data1.
            DataTable dtLHThue;
            // Unlike BangKeVATRa, solieu here follows the caller's inKhiCoSoHD flag.
            int solieu = 0;
            //solieu = 1 để hiển thị số liệu chưa in hóa đơn.
            if (inKhiCoSoHD)
            {
                solieu = 1;
            }

            //Load Template Excel
            FlexCelReport fr = new FlexCelReport(true);

            // The finally block disposes the report whether the queries or Run succeed or throw;
            // an exception still reaches the caller, which then gets no path.
            try
            {
                // Selects the tax-type names for the 'TT28' argument.
                string strQuery = "select *  from GETLISTTENTHUE('TT28')";
                dtLHThue = sqlAssistant.GetDataTable(strQuery);
                //Create DataTable
                //Lay bảng kê hóa đơn HHDV bán ra theo TT28
                DataTable dt = sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKEHD_CTHHDV_BANRA", "Data", startDate, endDate, taiKhoan, solieu);
                //Add Datatable
                fr.AddTable("Data", dt);
                // ToShortDateString uses the current culture, so the printed dates follow the
                // machine's regional format.
                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                //Lay gia tri company
                if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    // The vendor footer and version are filled only when TenCongTyMIRINIA is
                    // non-empty; otherwise both cells get a single space.
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " +
                                            DaldadexStatic.Company.TenCongTyMIRINIA);
                    //Lay Version
                    string Version = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", Version);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }


                fr.SetValue("MauSo", "Mẫu số: 01- 2/GTGT");
                // The decree line is a literal here, as is MauSo above.
                fr.SetValue("QuyetDinh", "(Ban hành kèm theo Thông tư số 28/2011/TT-BTC ngày 28/02/2011" + " của Bộ Tài chính)");

                // Data1 carries the tax-type names next to the invoice rows in Data.
                fr.AddTable("Data1", dtLHThue);
                // Grand totals are computed here in code and handed to the template as single
                // values.
                decimal TongDoanhThu = 0;
                decimal TongThue = 0;
                //Tính TongDoanhThu Tong Thue
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Rows with MA "05" stay in the Data table but are left out of both totals.
                    // For example, rows (MA 01, 100, 10) and (MA 05, 50, 5) give TongDoanhThu 100
                    // and TongThue 10.
                    if (dt.Rows[i]["MA"].ToString() != "05")
                    {
                        // The value goes through ToString before Convert.ToDecimal, so a DBNull
                        // cell becomes an empty string, which Convert.ToDecimal rejects with
                        // FormatException. Parsing also follows the current culture.
                        TongDoanhThu += Convert.ToDecimal(dt.Rows[i]["SOTIENVIETNAM"].ToString());
                        TongThue += Convert.ToDecimal(dt.Rows[i]["TIENTHUE"].ToString());
                    }
                }
                //Tsetvalue vao cell
                fr.SetValue("TongDoanhThu", TongDoanhThu);
                // The total names must match the placeholders in the sales template.
                fr.SetValue("TongThue", TongThue);
                //Report save
                fr.Run(DaldadexStatic.pathTemplate + "Reports_BangKeHoaDonChungTuHHDVBanRa.xlsx", pathTemp + "\\" + nameFile + ".xls");
            }
            finally
            {
                // Runs on success and on failure, releasing the report's resources before the path
                // is returned or the exception leaves.
                if (fr != null) fr.Dispose();
            }
            // Rebuilt exactly as the Run target, so the caller receives the file just written.
            return pathTemp + "\\" + nameFile + ".xls";
        }

        #endregion

        #region Bang Ke Hoa Don Chung Tu Mua Vao
        /// <summary>
        /// Purchase counterpart of BangKeVATRa; solieu comes from the cbHoaDon setting of form
        /// TaxCondition_ACR04R011.
        /// </summary>
        public DataTable BangKeVATVao(DateTime startDate1, DateTime endDate1, string taikhoan, bool inKhiCoSoHD)
        {
            int solieu = 0;
            if (SupportMethod.ToInt(GetElement("TaxCondition_ACR04R011", "cbHoaDon"), 0) == 1)
            {
                solieu = 1;
            }
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // Calls the same procedure as BangKeHoaDonChungTu_MuaVao, so both see identical rows
            // for identical arguments and solieu.
            return sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKEHOADONCTMUAVAO", "Data", startDate, endDate, taikhoan, solieu);
        }
        /// <summary>
        /// Xuất Bảng kê hóa đơn chứng từ mua vào theo Thông tư 28
        /// </summary>
        public string BangKeHoaDonChungTu_MuaVao(DateTime startDate1, DateTime endDate1, string taikhoan, bool inKhiCoSoHD, string pathTemp)
        {
            // Whole-day range and GUID file name, as in the sales export.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            //Tên File Output:
            string nameFile = Guid.NewGuid().ToString();
            // The tax-type name list, bound as Data1 below.
            DataTable dtLHThue;
            // solieu follows the caller's flag.
            int solieu = 0;
            //solieu = 1 để hiển thị số liệu chưa in hóa đơn.
            if (inKhiCoSoHD)
            {
                solieu = 1;
            }
            //Load Template Excel
            FlexCelReport fr = new FlexCelReport(true);

            // The finally block disposes the report even when a query or Run throws.
            try
            {
                // The purchase list loads tax-type names for the 'TT60' argument.
                string strQuery = "select *  from GETLISTTENTHUE('TT60')";
                dtLHThue = sqlAssistant.GetDataTable(strQuery);

                //Create DataTable
                //Lay bảng kê hóa đơn mua vào
                DataTable dt = sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKEHOADONCTMUAVAO", "Data", startDate, endDate, taikhoan, solieu);
                //Add Datatable
                fr.AddTable("Data", dt);
                // This template gets no DonViTinh or MauSo values, only the period, company and
                // decree line.
                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("QuyetDinh", "(Ban hành kèm theo Thông tư số 28/2011/TT-BTC ngày 28/02/2011" + " của Bộ Tài chính)");
                fr.AddTable("Data1", dtLHThue);
                //Lay gia tri company
                if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    // The footer text and version prefix differ slightly from the other reports;
                    // they are filled only when TenCongTyMIRINIA is set.
                    fr.SetValue("Company", "Sản phẩm phần mềm kế toán được thiết kế và phát triển bởi " +
                                            DaldadexStatic.Company.TenCongTyMIRINIA);
                    //Lay Version
                    string Version = "Daldadex Version " + Application.ProductVersion;
                    fr.SetValue("PhienBan", Version);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }

                // Same totalling rule as for sales: rows with MA "05" are skipped and the rest add
                // SOTIENVIETNAM and TIENTHUE.
                decimal TongMuaVao = 0;
                decimal TongThue = 0;
                //Tính TongMuaVao Tong Thue
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Every row needs numeric text in both columns; an empty cell makes
                    // Convert.ToDecimal throw.
                    if (dt.Rows[i]["MA"].ToString() != "05")
                    {
                        TongMuaVao += Convert.ToDecimal(dt.Rows[i]["SOTIENVIETNAM"].ToString());
                        TongThue += Convert.ToDecimal(dt.Rows[i]["TIENTHUE"].ToString());
                    }
                }
                //Tsetvalue vao cell
                fr.SetValue("TongMuaVao", TongMuaVao);
                fr.SetValue("TongThue", TongThue);
                //Report save
                fr.Run(DaldadexStatic.pathTemplate + "Reports_BangKeHoaDonChungTuMuaVao.xlsx", pathTemp + "\\" + nameFile + ".xls");
            }
            finally
            {
                // Disposal happens on both the success and the failure path.
                if (fr != null) fr.Dispose();
            }
            // Points at the file written by Run.
            return pathTemp + "\\" + nameFile + ".xls";
        }

        public string GetElement(string nameForm, string attribute)
        {
            // The file is reread each call, so edits to the settings show up at once. Load errors
            // here are outside the try block and propagate to the caller.
            XPathDocument xpathDoc = new XPathDocument(DaldadexStatic.pathInfoForm);
            XPathNavigator xpanav = xpathDoc.CreateNavigator();
            XPathNodeIterator it = xpanav.Select("/Daldadex/form[@name='" + nameForm + "']/" + attribute);
            try
            {
                // The loop returns on its first pass, so only the first matching node counts.
                while (it.MoveNext())
                {
                    XPathNavigator settingsNav = it.Current.Clone();
                    return settingsNav.Value;
                }
            }
            catch (Exception e)
            {
                // Errors while iterating are only written to the console, and the method then
                // falls through to null.
                Console.WriteLine(e.Message);
            }
            // Reached when no node matches or iteration failed.
            return null;
        }
        #endregion

        #region Bảng kê hóa đơn, chứng từ mua vào TSCĐ

        /// <summary>
        /// Xuất Bảng kê hóa đơn chứng từ mua vào TSCĐ
        /// </summary>
        public string BangKeHoaDonChungTu_TSCDMuaVao(DateTime startDate1, DateTime endDate1, string taikhoan, bool inKhiCoSoHD, string pathTemp)
        {
            // Whole-day range and GUID file name, as in the other exports.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            //Tên File Output:
            string nameFile = Guid.NewGuid().ToString();
            // solieu follows the caller's flag.
            int solieu = 0;
            //solieu = 1 để hiển thị số liệu chưa in hóa đơn.
            if (inKhiCoSoHD)
            {
                solieu = 1;
            }

            //Load Template Excel
            FlexCelReport fr = new FlexCelReport(true);

            // This report binds only the Data rows; no totals or Data1 are computed.
            try
            {
                //Create DataTable
                //Lay bảng kê hóa đơn TSCĐ mua vào
                DataTable dt = sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKE_HD_CT_TSCDMUAVAO", "Data", startDate, endDate, taikhoan, solieu);
                //Add Datatable
                fr.AddTable("Data", dt);
                // Dates are printed in the current culture's short format.
                fr.SetValue("FromDate", startDate.ToShortDateString());
                fr.SetValue("ToDate", endDate.ToShortDateString());
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                // The decree line here comes from DaldadexStatic.QD rather than a literal, unlike
                // the other lists.
                fr.SetValue("QuyetDinh", DaldadexStatic.QD);
                //Lay gia tri company
                if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    // Footer and version are filled only when TenCongTyMIRINIA is set; otherwise
                    // both cells get single spaces.
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " +
                                            DaldadexStatic.Company.TenCongTyMIRINIA);
                    //Lay Version
                    string Version = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", Version);
                }
                else
                {
                    // The placeholders still receive a value, so the template shows a blank cell.
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }


                //Report save
                fr.Run(DaldadexStatic.pathTemplate + "Reports_BangKeHoaDonChungTuTSCDMuaVao.xlsx", pathTemp + "\\" + nameFile + ".xls");
            }
            finally
            {
                // Disposes the report on success and failure.
                if (fr != null) fr.Dispose();
            }
            return pathTemp + "\\" + nameFile + ".xls";
        }

        #endregion
        /// <summary>
        /// Kỳ báo cáo
        /// </summary>
        public string KyBaoCao(DateTime startDate, DateTime endDate)
        {
            // Produces a period label: a month name for exactly one whole calendar month, a year
            // for exactly one whole calendar year, and an explicit date range otherwise.
            string kyBaoCao = "";

            // The first day of the start month; the start must equal it for the month label.
            DateTime dateCheckMonth = new DateTime(startDate.Year, startDate.Month, 1);
            DateTime dateCheckYear = new DateTime(startDate.Year, 1, 1);
            // 31 December of the start year, used both for the year test and to pick the expected
            // period end.
            DateTime dateCheckYearEnd = new DateTime(startDate.Year, 12, 31);
            // The end date without its time part.
            DateTime dateCheckYearEnd1 = new DateTime(endDate.Year, endDate.Month, endDate.Day);
            // A placeholder; both branches below overwrite it.
            DateTime dateCurrentEnd = new DateTime();
            // If the end is 31 December of the start year, the expected end is that day. Otherwise
            // it is the last day of the end date's month.
            if (dateCheckYearEnd1 == dateCheckYearEnd)
            {
                dateCurrentEnd = new DateTime(startDate.Year, 12, 31);
            }
            else
            {
                // The first of the end month, plus one month, minus one day. For example, an end
                // of 14 February in a leap year gives 1 February, then 1 March, then 29 February.
                dateCurrentEnd = ((new DateTime(endDate.Year, endDate.Month, 1)).AddMonths(1).Date).AddDays(-1);
            }


            // Comparisons use .Date, so time parts are ignored. For example, 1 to 30 April of year
            // Y gives "Tháng 4 Năm Y". A full year fails this test because the months differ.
            if (endDate.Date == dateCurrentEnd.Date && startDate.Date == dateCheckMonth && startDate.Month == endDate.Month && startDate.Year == endDate.Year)
            {
                kyBaoCao = "Tháng " + startDate.Month.ToString() + " Năm " + startDate.Year.ToString();
            }
            else if (dateCheckYear.Date == startDate.Date && dateCheckYearEnd.Date == endDate.Date && startDate.Year == endDate.Year)
            {
                // Only a span from exactly 1 January to 31 December of the same year reaches this
                // label.
                kyBaoCao = "Năm " + startDate.Year.ToString();
            }
            else
            {
                // Everything else, such as a quarter or a partial month, is shown as a from-to
                // range.
                kyBaoCao = "Từ ngày " + startDate.ToShortDateString() + " Đến ngày " + endDate.ToShortDateString();
            }

            // Never empty, since each branch assigns a label.
            return kyBaoCao;
        }


        /// <summary>
        /// TỜ KHAI THUẾ (Mẫu số 01/GTGT)
        /// </summary>
        public string ToKhaiThue(DateTime startDate1, DateTime endDate1, string pathTemp)
        {

            // Whole-day range for the queries; KyBaoCao later receives the caller's original
            // dates.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            //Tên File Output:
            string nameFile = Guid.NewGuid().ToString();
            // Assigned only after Run succeeds; on an exception the method exits without
            // returning.
            string path = string.Empty;

            //Load Template Excel
            FlexCelReport fr = new FlexCelReport(true);
            // The finally block disposes the report whether or not any query or Run fails.
            try
            {
                // Sales rows filtered by account "333" with solieu 0; these drive the per-rate
                // sums and the Data table.
                DataTable dt = sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKEHD_CTHHDV_BANRA", "Data", startDate, endDate, "333", 0);

                // Purchase rows filtered by account "133" with solieu 0; they are used only for
                // the two totals.
                DataTable dtChungTuMuaVao = sqlAssistant.storeTableParameterThueGTGT("REPORTS_BANGKEHOADONCTMUAVAO", "Data", startDate, endDate, "133", 0);
                // Same rule as the purchase list: rows with MA "05" are excluded from TongMuaVao
                // and TongThue.
                decimal TongThue = 0;
                decimal TongMuaVao = 0;
                //Tính TongMuaVao Tong Thue
                for (int i = 0; i < dtChungTuMuaVao.Rows.Count; i++)
                {
                    if (dtChungTuMuaVao.Rows[i]["MA"].ToString() != "05")
                    {
                        TongMuaVao += Convert.ToDecimal(dtChungTuMuaVao.Rows[i]["SOTIENVIETNAM"].ToString());
                        TongThue += Convert.ToDecimal(dtChungTuMuaVao.Rows[i]["TIENTHUE"].ToString());
                    }
                }
                //Tsetvalue vao cell
                fr.SetValue("TongMuaVao", TongMuaVao);
                fr.SetValue("TongThue", TongThue);
                // Reads the first cell of the first row, so the procedure must return at least one
                // row or Rows[0] throws IndexOutOfRangeException.
                DataTable dt_KyTruoc = sqlAssistant.storeTableParameterThueTuKyTruoc("REPORTS_THUEGTGTKYTRUOC", "Data", startDate);
                fr.SetValue("ThueKyTruoc", Convert.ToDecimal(dt_KyTruoc.Rows[0][0].ToString()));

                // The direct casts need THUESUAT, SOTIENVIETNAM and TIENTHUE to hold decimal
                // values; a DBNull or another numeric type throws InvalidCastException.
                var listCT = dt.Rows.Cast<DataRow>().Select(myRow => new { MA = myRow["MA"].ToString(), THUESUAT = (decimal)myRow["THUESUAT"], SOTIENVIETNAM = (decimal)myRow["SOTIENVIETNAM"], TIENTHUE = (decimal)myRow["TIENTHUE"] }).ToList();

                // Rate 0 splits by MA: "02" rows feed KhongPhanTram and its tax, and "01" rows
                // feed KhongChiuThue (amount only). Rows at rate 0 with another MA are summed
                // nowhere.
                var Sum0SOTIENVIETNAM = listCT.Where(c => c.THUESUAT == 0 && c.MA == "02").Sum(c => c.SOTIENVIETNAM);
                var Sum0TIENTHUE = listCT.Where(c => c.THUESUAT == 0 && c.MA == "02").Sum(c => c.TIENTHUE);

                // The 5 and 10 rate sums ignore MA. For example, rows (10, 200, 20) and (10, 100,
                // 10) give MuoiPhanTram 300 and ThueMuoiPhanTram 30.
                var Sum5SOTIENVIETNAM = listCT.Where(c => c.THUESUAT == 5).Sum(c => c.SOTIENVIETNAM);
                var Sum5TIENTHUE = listCT.Where(c => c.THUESUAT == 5).Sum(c => c.TIENTHUE);

                var Sum10SOTIENVIETNAM = listCT.Where(c => c.THUESUAT == 10).Sum(c => c.SOTIENVIETNAM);
                var Sum10TIENTHUE = listCT.Where(c => c.THUESUAT == 10).Sum(c => c.TIENTHUE);

                // Only the amount is summed for this group; no tax figure is produced for it.
                var SumKhongChiuThue = listCT.Where(c => c.THUESUAT == 0 && c.MA == "01").Sum(c => c.SOTIENVIETNAM);

                fr.SetValue("KhongChiuThue", SumKhongChiuThue);
                fr.SetValue("KhongPhanTram", Sum0SOTIENVIETNAM);
                fr.SetValue("ThueKhongPhanTram", Sum0TIENTHUE);
                fr.SetValue("NamPhanTram", Sum5SOTIENVIETNAM);
                fr.SetValue("ThueNamPhanTram", Sum5TIENTHUE);
                fr.SetValue("MuoiPhanTram", Sum10SOTIENVIETNAM);
                fr.SetValue("ThueMuoiPhanTram", Sum10TIENTHUE);

                // Only the first DM_DONVI row is read; with no rows the three contact cells are
                // set to empty strings.
                DataTable dt1 = sqlAssistant.GetDataTable("select  DM.DIENTHOAI,DM.EMAIL,DM.MASOTHUE  from DM_DONVI as DM");
                fr.AddTable("Data", dt);
                // KyBaoCao compares dates only, so passing the unwidened dates gives the same
                // label.
                fr.SetValue("KyBaoCao", KyBaoCao(startDate1, endDate1));
                fr.SetValue("DonViTien", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                if (dt1.Rows.Count > 0)
                {
                    fr.SetValue("MaSoThue", dt1.Rows[0]["MASOTHUE"].ToString());
                    fr.SetValue("DienThoai", dt1.Rows[0]["DIENTHOAI"].ToString());
                    fr.SetValue("Email", dt1.Rows[0]["EMAIL"].ToString());
                }
                else
                {
                    fr.SetValue("MaSoThue", "");
                    fr.SetValue("DienThoai", "");
                    fr.SetValue("Email", "");

                }

                // The period's start and end year/month bound the TB_TKTHUE queries below, compared as one
                // month count (year * 12 + month) so that a period across a year end is kept whole.
                int namdk = startDate.Year;
                int thangdk = startDate.Month;
                int namcc = endDate.Year;
                int thangcc = endDate.Month;
                // For example, a start in month 11 of year Y and an end in month 2 of year Y+1
                // give the bounds 12Y+11 and 12Y+14. That matches months 11 and 12 of Y and months
                // 1 and 2 of Y+1. COALESCE turns an empty match into 0.
                DataTable datacv1 = sqlAssistant.GetDataTable("select COALESCE(sum(TB.SOTIEN),0)  from TB_TKTHUE as TB where TB.MACHITIEU=37 AND TB.NAM*12+TB.THANG>=" + (namdk * 12 + thangdk) + " AND TB.NAM*12+TB.THANG<=" + (namcc * 12 + thangcc) + "");
                DataTable datacv2 = sqlAssistant.GetDataTable("select COALESCE(sum(TB.SOTIEN),0)  from TB_TKTHUE as TB where TB.MACHITIEU=38 AND TB.NAM*12+TB.THANG>=" + (namdk * 12 + thangdk) + " AND TB.NAM*12+TB.THANG<=" + (namcc * 12 + thangcc) + "");
                DataTable datacv3 = sqlAssistant.GetDataTable("select COALESCE(sum(TB.SOTIEN),0)  from TB_TKTHUE as TB where TB.MACHITIEU=40 AND TB.NAM*12+TB.THANG>=" + (namdk * 12 + thangdk) + " AND TB.NAM*12+TB.THANG<=" + (namcc * 12 + thangcc) + "");
                DataTable datacv4 = sqlAssistant.GetDataTable("select COALESCE(sum(TB.SOTIEN),0)  from TB_TKTHUE as TB where TB.MACHITIEU=42 AND TB.NAM*12+TB.THANG>=" + (namdk * 12 + thangdk) + " AND TB.NAM*12+TB.THANG<=" + (namcc * 12 + thangcc) + "");


                // Each aggregate query without GROUP BY returns one row, so the stored sum is what
                // the placeholder TangGiam plus the code number receives.
                if (datacv1.Rows.Count == 0)
                {
                    fr.SetValue("TangGiam37", 0);
                }
                else
                {
                    fr.SetValue("TangGiam37", Convert.ToDecimal(datacv1.Rows[0][0].ToString()));
                }

                if (datacv1.Rows.Count == 0)
                {
                    fr.SetValue("TangGiam38", 0);
                }
                else
                {
                    fr.SetValue("TangGiam38", Convert.ToDecimal(datacv2.Rows[0][0].ToString()));
                }

                if (datacv1.Rows.Count == 0)
                {
                    fr.SetValue("TangGiam40", 0);
                }
                else
                {
                    fr.SetValue("TangGiam40", Convert.ToDecimal(datacv3.Rows[0][0].ToString()));
                }

                if (datacv1.Rows.Count == 0)
                {
                    fr.SetValue("TangGiam42", 0);
                }
                else
                {
                    fr.SetValue("TangGiam42", Convert.ToDecimal(datacv4.Rows[0][0].ToString()));
                }

                //Lay gia tri company
                if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    // Footer and version text, filled only when TenCongTyMIRINIA is set.
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " +
                                            DaldadexStatic.Company.TenCongTyMIRINIA);
                    //Lay Version
                    string Version = "Daldadex " + Application.ProductVersion;
                    fr.SetValue("PhienBan", Version);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                // Form number and decree line are literals for this template.
                fr.SetValue("MauSo", "01/GTGT");
                fr.SetValue("QuyetDinh", "(Ban hành kèm theo Thông tư số 28/2011/TT-BTC ngày 28/02/2011" + " của BTC)");

                //Report save

                fr.Run(DaldadexStatic.pathTemplate + "Reports_ToKhaiThue.xlsx", pathTemp + "\\" + nameFile + ".xls");
                // Set only after Run returns, so a returned path always names a written file.
                path = pathTemp + "\\" + nameFile + ".xls";

            }
            finally
            {
                // Disposes the report on both paths.
                if (fr != null) fr.Dispose();
            }
            // The caller receives the generated declaration file's full path.
            return path;
        }

    }
}
