/*
 * Builds two accounting reports as .xls files. Each method first widens the given dates to whole
 * days and runs a stored procedure through sqlAssistant. It then shapes the rows, hands them to a
 * FlexCelReport as the "Data" table with company header values from DaldadexStatic, and runs a
 * template from DaldadexStatic.pathTemplate into pathTemp under a new GUID file name. A procedure
 * result with no rows skips the template and yields string.Empty; otherwise the output path is
 * returned. BangCanDoiTK only filters the account rows it receives, while BangCanDoiKeToan builds
 * total lines from other lines' codes in up to three passes (using utility) and then sorts them by
 * STT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using FlexCel.Report;

namespace Daldadex.Reporting
{
    #region class BC_BaoCaoTaiChinh
    partial class BC_BaoCaoTaiChinh
    {

        #region public

        #region BangCanDoiTK
        /// <summary>
        /// Returns the path of the generated account balance file, or string.Empty when the
        /// procedure returns no rows. caphienthi goes to the procedure unchanged, and txtluongtinh
        /// reaches it only when checkluongtinh is true.
        /// </summary>
        public string BangCanDoiTK(DateTime startDate1, DateTime endDate1, int caphienthi, bool checkluongtinh, string txtluongtinh, string pathTemp)
        {
            // The start is moved to 00:00:00 and the end to 23:59:59 of their days, so the time
            // parts of the arguments do not matter. For example, an end argument at 14:30 still
            // covers that whole day.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A fresh GUID names the output file, so repeated runs into the same pathTemp do not
            // overwrite each other's files.
            string fileNameResult = System.Guid.NewGuid().ToString();
            string path = string.Empty;
            if (!checkluongtinh)
            {
                // With the option off, the procedure gets an empty string instead of whatever text
                // the caller still holds.
                txtluongtinh = "";
            }
            using (FlexCelReport flexcelReport = new FlexCelReport(true))
            {

                // January 1 of the start date's year is passed as a third date next to the period
                // bounds. For example, a start in the sixth month still gives the first day of
                // that year.
                DateTime startofyear = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
                DataTable dataTable = sqlAssistant.storeTableParameterBangCanDoi("REPORTS_NEWPROC", "Data", startDate,endDate , startofyear, txtluongtinh, caphienthi);
                // With no rows, no file is written and the empty path is returned.
                if (dataTable.Rows.Count == 0)
                {
                    path = string.Empty;
                }
                else
                {
                    // A row is kept only when SODUNODAUKY, SODUCODAUKY, LUYKENO or LUYKECO is
                    // greater than zero. A row whose only non-zero values are in PHATSINHNO,
                    // PHATSINHCO or the closing balances is dropped, and so is a row whose values
                    // are all zero or negative. Each tested column must hold a decimal, because
                    // DBNull there makes the cast throw.
                    var temp = dataTable.Rows.Cast<System.Data.DataRow>().Where(myRow => (decimal)myRow["SODUNODAUKY"] > 0 || (decimal)myRow["SODUCODAUKY"] > 0 || (decimal)myRow["LUYKENO"] > 0 || (decimal)myRow["LUYKECO"] > 0)
                        .Select(myRow => new
                        {
                            MaTK = myRow["MA"].ToString(),
                            TenTK = myRow["TEN"].ToString(),
                            SODUNODAUKY = myRow["SODUNODAUKY"],
                            SODUCODAUKY = myRow["SODUCODAUKY"],
                            PHATSINHNO = myRow["PHATSINHNO"],
                            PHATSINHCO = myRow["PHATSINHCO"],
                            LUYKENO = myRow["LUYKENO"],
                            LUYKECO = myRow["LUYKECO"],
                            SODUCUOIKYNO = myRow["SODUCUOIKYNO"],
                            SODUCUOIKYCO = myRow["SODUCUOIKYCO"],
                            ISPARENT = myRow["ISPARENT"]

                        }).ToList();
                    // The anonymous rows become the template's "Data" table, and their property
                    // names are the field names the template can use.
                    flexcelReport.AddTable("Data", temp);
                    flexcelReport.SetValue("FromDate", startDate.ToShortDateString());
                    flexcelReport.SetValue("ToDate", endDate.ToShortDateString());
                    flexcelReport.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                    flexcelReport.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                    flexcelReport.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                    // The credit and version lines are filled only when TenCongTyFSC is non-empty.
                    // Otherwise both values are set to a single space, so the template always
                    // receives both.
                    if (Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                    {
                        flexcelReport.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                        string PhienBan = "Daldadex " + System.Windows.Forms.Application.ProductVersion;
                        flexcelReport.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        flexcelReport.SetValue("Company", " ");
                        flexcelReport.SetValue("PhienBan", " ");
                    }
                    // For a QD value other than QD_48 or QD_15, neither MauSo nor QuyetDinh is set
                    // before Run.
                    if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                    {
                        flexcelReport.SetValue("MauSo", "Mẫu số F01 -DNN");
                        flexcelReport.SetValue("QuyetDinh", "Ban hành theo QĐ số 48 Của Bộ trưởng BTC");
                    }
                    else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                    {
                        flexcelReport.SetValue("MauSo", "Mẫu số S06-DN");
                        flexcelReport.SetValue("QuyetDinh", "Ban hành theo QĐ số 15 Của Bộ trưởng BTC");
                    }

                    // The output file is pathTemp, a backslash and the GUID name with an .xls
                    // extension. The returned path is built from the same expression, so the two
                    // must stay in step.
                    flexcelReport.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_BangCanDoiTaiKhoan.xlsx", pathTemp + "\\" + fileNameResult + ".xls");
                    path = pathTemp + "\\" + fileNameResult + ".xls";
                }
            }
            return path;
        }
        #endregion
        #region BangCanDoiKeToan
        
        /// <summary>
        /// Builds the balance sheet chosen by idReport for the period and for the same period one
        /// year earlier. It returns the output path, or string.Empty when the procedure returns no
        /// rows.
        /// </summary>
        public string BangCanDoiKeToan(DateTime startDate1, DateTime endDate1, string idReport, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string fileNameResult = System.Guid.NewGuid().ToString();
            string path = string.Empty;
            using (FlexCelReport flexcelReport = new FlexCelReport(true))
            {
                // Last year's bounds are shifted from the raw arguments with AddYears(-1), which
                // moves a leap day to the 28th. They are then widened to whole days like the
                // current period.
                DateTime startDatePrev = startDate1.AddYears(-1);
                DateTime endDatePrev = endDate1.AddYears(-1);
                DateTime startofyear = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
                DateTime startofperiodLastYear = new DateTime(startDatePrev.Year, startDatePrev.Month, startDatePrev.Day, 0, 0, 0);
                DateTime endofperiodLastYear = new DateTime(endDatePrev.Year, endDatePrev.Month, endDatePrev.Day, 23, 59, 59);
                DateTime startofyearLastYear = new DateTime(startDatePrev.Year, 1, 1, 0, 0, 0);
                // Last year's end is December 31 of the year before the start date, even when the
                // period itself ends in a later year.
                DateTime endofyearLastYear = new DateTime(startDatePrev.Year, 12, 31, 23, 59, 59);
                DataTable dt = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_BANGCANDOIKETOANVAKQKD", "Data", startDate,endDate,startofyear,startofperiodLastYear,endofperiodLastYear,startofyearLastYear,endofyearLastYear, idReport);
                if (dt.Rows.Count == 0)
                {
                    path = string.Empty;
                }
                else
                {
                    // dtTh collects the finished lines, and its CONGMASO column holds a 0/1 flag
                    // as Int32. dtDoi and dtDoi1 keep CONGMASO as the code-list string for lines
                    // still waiting on their parts.
                    DataTable dtTh = new DataTable();
                    dtTh.Columns.Add("CHITIEU", System.Type.GetType("System.String"));
                    dtTh.Columns.Add("MASO", System.Type.GetType("System.String"));
                    dtTh.Columns.Add("THUYETMINH", System.Type.GetType("System.String"));
                    dtTh.Columns.Add("SOCUOIKY", System.Type.GetType("System.Decimal"));
                    dtTh.Columns.Add("SODAUNAM", System.Type.GetType("System.Decimal"));
                    dtTh.Columns.Add("CONGMASO", System.Type.GetType("System.Int32"));
                    dtTh.Columns.Add("STT", System.Type.GetType("System.Int32"));

                    DataTable dtDoi = new DataTable();
                    dtDoi.Columns.Add("CHITIEU", System.Type.GetType("System.String"));
                    dtDoi.Columns.Add("MASO", System.Type.GetType("System.String"));
                    dtDoi.Columns.Add("THUYETMINH", System.Type.GetType("System.String"));
                    dtDoi.Columns.Add("SOCUOIKY", System.Type.GetType("System.Decimal"));
                    dtDoi.Columns.Add("SODAUNAM", System.Type.GetType("System.Decimal"));
                    dtDoi.Columns.Add("CONGMASO", System.Type.GetType("System.String"));
                    dtDoi.Columns.Add("STT", System.Type.GetType("System.Int32"));
                    string mchild = "";
                    // Sorting by CONGMASO length puts lines without a code list first, so plain
                    // lines are already in dtTh before any total that needs them. Shorter lists
                    // are tried before longer ones, and ties follow STT. SOCUOIKY, SODAUNAM and
                    // STT must be non-null decimal and int values, or the casts throw.
                    var ls = dt.Rows.Cast<System.Data.DataRow>()
                         .Select(row => new
                         {
                             CHITIEU = row["CHITIEU"].ToString(),
                             MASO = row["MASO"].ToString(),
                             THUYETMINH = row["THUYETMINH"].ToString(),
                             SOCUOIKY = (decimal)row["SOCUOIKY"],
                             SODAUNAM = (decimal)row["SODAUNAM"],
                             CONGMASO = row["CONGMASO"].ToString(),
                             STT = (int)row["STT"]
                         }).ToList().OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT);

                    // In the first pass each line either goes straight into dtTh or, if its parts
                    // are not all present yet, into dtDoi. The dtTh lookups read the live table,
                    // so a total added earlier in this loop can feed a later one.
                    foreach (var item in ls)
                    {

                        mchild = item.CONGMASO.ToString();
                        // Only "" and a single space count as having no code list. Such lines go
                        // to the else branch with their own amounts.
                        if (mchild != "" && mchild != null && mchild != " ")
                        {
                            var list = utility.List(mchild);
                            // Collects the finished lines whose trimmed MASO is among the listed
                            // codes. If a code appears on several rows, every one of them is
                            // counted and summed.
                            var result = dtTh.Rows.Cast<System.Data.DataRow>().Where(myRow => list.Contains(myRow["MASO"].ToString().Trim()))
                                .Select(myRow => new
                                {
                                    SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                    SODAUNAM = (decimal)myRow["SODAUNAM"],

                                }).ToList();
                            // Every listed code must have a row in dtTh, so two rows with MASO 10
                            // and none with 20 do not satisfy the list "10,20".
                            if (result.Count() >= list.Count && CoDuMaSo(dtTh, list))
                            {
                                var getRow = dtTh.NewRow();
                                getRow["CHITIEU"] = item.CHITIEU;
                                getRow["MASO"] = item.MASO;
                                getRow["THUYETMINH"] = item.THUYETMINH;
                                // A total replaces the procedure's own amounts with the plain sum
                                // of its parts, so each part is added and none is subtracted. For
                                // example, parts with 100/80 and 50/30 give 150 for SOCUOIKY and
                                // 110 for SODAUNAM.
                                getRow["SOCUOIKY"] = result.Sum(c => c.SOCUOIKY);
                                getRow["SODAUNAM"] = result.Sum(c => c.SODAUNAM);
                                // This flag is always 1 in this branch, because only non-empty
                                // lists reach it.
                                getRow["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                                getRow["STT"] = item.STT;
                                dtTh.Rows.Add(getRow);

                            }
                            else
                            {
                                // Not every part is finished yet, so the line is parked with its
                                // original amounts and its code list for the next pass.
                                var getRow = dtDoi.NewRow();
                                getRow["CHITIEU"] = item.CHITIEU;
                                getRow["MASO"] = item.MASO;
                                getRow["THUYETMINH"] = item.THUYETMINH;
                                getRow["SOCUOIKY"] = item.SOCUOIKY;
                                getRow["SODAUNAM"] = item.SODAUNAM;
                                getRow["CONGMASO"] = item.CONGMASO;
                                getRow["STT"] = item.STT;
                                dtDoi.Rows.Add(getRow);
                            }

                        }
                        else
                        {
                            var getRow = dtTh.NewRow();
                            getRow["CHITIEU"] = item.CHITIEU;
                            getRow["MASO"] = item.MASO;
                            getRow["THUYETMINH"] = item.THUYETMINH;
                            getRow["SOCUOIKY"] = item.SOCUOIKY;
                            getRow["SODAUNAM"] = item.SODAUNAM;
                            // Trim makes a single-space CONGMASO give flag 0 as well, the same as
                            // an empty one.
                            getRow["CONGMASO"] = item.CONGMASO.Trim() != "" ? 1 : 0;
                            getRow["STT"] = item.STT;
                            dtTh.Rows.Add(getRow);

                        }
                    }
                    // The second pass tries the longest code lists first and then goes by STT, the
                    // reverse of the first pass. Example: code 40 lists 30 and 50 and has a lower
                    // STT than code 30, which lists 10 and 20. The first pass reaches 40 while 30
                    // is not yet in dtTh and parks it. Code 30 is then added in that pass, so this
                    // pass finds both parts for 40, provided 50 is present.
                    var dlist = dtDoi.Rows.Cast<System.Data.DataRow>()
                         .Select(row => new
                         {
                             CHITIEU = row["CHITIEU"].ToString(),
                             MASO = row["MASO"].ToString(),
                             THUYETMINH = row["THUYETMINH"].ToString(),
                             SOCUOIKY = (decimal)row["SOCUOIKY"],
                             SODAUNAM = (decimal)row["SODAUNAM"],
                             CONGMASO = row["CONGMASO"].ToString(),
                             STT = (int)row["STT"]
                         }).ToList().OrderByDescending(c => c.CONGMASO.Length).ThenBy(c => c.STT);
                    DataTable dtDoi1 = new DataTable();
                    dtDoi1.Columns.Add("CHITIEU", System.Type.GetType("System.String"));
                    dtDoi1.Columns.Add("MASO", System.Type.GetType("System.String"));
                    dtDoi1.Columns.Add("THUYETMINH", System.Type.GetType("System.String"));
                    dtDoi1.Columns.Add("SOCUOIKY", System.Type.GetType("System.Decimal"));
                    dtDoi1.Columns.Add("SODAUNAM", System.Type.GetType("System.Decimal"));
                    dtDoi1.Columns.Add("CONGMASO", System.Type.GetType("System.String"));
                    dtDoi1.Columns.Add("STT", System.Type.GetType("System.Int32"));
                    // Lines resolved here join dtTh at once, so later lines in this pass can use
                    // them. Lines still missing a part move to dtDoi1.
                    foreach (var item in dlist)
                    {
                        mchild = item.CONGMASO;

                        var list = utility.List(mchild);
                        var result = dtTh.Rows.Cast<System.Data.DataRow>().Where(myRow => list.Contains(myRow["MASO"].ToString().Trim()))
                            .Select(myRow => new
                            {
                                SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                SODAUNAM = (decimal)myRow["SODAUNAM"],

                            }).ToList();
                        // This uses the same completeness test as the first pass, now against a
                        // dtTh that also holds the totals the first pass resolved.
                        if (result.Count() >= list.Count && CoDuMaSo(dtTh, list))
                        {
                            var getRow = dtTh.NewRow();
                            getRow["CHITIEU"] = item.CHITIEU;
                            getRow["MASO"] = item.MASO;
                            getRow["THUYETMINH"] = item.THUYETMINH;
                            getRow["SOCUOIKY"] = result.Sum(c => c.SOCUOIKY);
                            getRow["SODAUNAM"] = result.Sum(c => c.SODAUNAM);
                            getRow["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                            getRow["STT"] = item.STT;
                            dtTh.Rows.Add(getRow);

                        }
                        else
                        {
                            var getRow = dtDoi1.NewRow();
                            getRow["CHITIEU"] = item.CHITIEU;
                            getRow["MASO"] = item.MASO;
                            getRow["THUYETMINH"] = item.THUYETMINH;
                            getRow["SOCUOIKY"] = item.SOCUOIKY;
                            getRow["SODAUNAM"] = item.SODAUNAM;
                            getRow["CONGMASO"] = item.CONGMASO;
                            getRow["STT"] = item.STT;
                            dtDoi1.Rows.Add(getRow);
                        }
                    }
                    var dlist1 = dtDoi1.Rows.Cast<System.Data.DataRow>()
                         .Select(row => new
                         {
                             CHITIEU = row["CHITIEU"].ToString(),
                             MASO = row["MASO"].ToString(),
                             THUYETMINH = row["THUYETMINH"].ToString(),
                             SOCUOIKY = (decimal)row["SOCUOIKY"],
                             SODAUNAM = (decimal)row["SODAUNAM"],
                             CONGMASO = row["CONGMASO"].ToString(),
                             STT = (int)row["STT"]
                         }).ToList().OrderByDescending(c => c.CONGMASO.Length).ThenBy(c => c.STT);

                    // In the last pass every remaining line is added without the completeness
                    // test, summing only the parts found in dtTh. A missing part counts as zero,
                    // and a line with none of its parts found gets 0 for both amounts; its flag is
                    // always 1, since only non-empty lists reach dtDoi1.
                    foreach (var item in dlist1)
                    {
                        mchild = item.CONGMASO;
                        var getRow = dtTh.NewRow();
                        var list = utility.List(mchild);
                        var result = dtTh.Rows.Cast<System.Data.DataRow>().Where(myRow => list.Contains(myRow["MASO"].ToString().Trim()))
                            .Select(myRow => new
                            {
                                SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                                SODAUNAM = (decimal)myRow["SODAUNAM"],

                            }).ToList();
                        getRow["CHITIEU"] = item.CHITIEU;
                        getRow["MASO"] = item.MASO;
                        getRow["THUYETMINH"] = item.THUYETMINH;
                        getRow["SOCUOIKY"] = result.Sum(c => c.SOCUOIKY);
                        getRow["SODAUNAM"] = result.Sum(c => c.SODAUNAM);
                        getRow["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                        getRow["STT"] = item.STT;
                        dtTh.Rows.Add(getRow);
                    }


                    // Rows were added to dtTh in the order they were resolved, so sorting by STT
                    // puts them back in report order. A null STT reads as "" and sorts as 0, at
                    // the top. OrderBy is stable, so rows with equal STT keep their insertion
                    // order.
                    var kd = dtTh.Rows.Cast<System.Data.DataRow>()
                     .Select(row => new
                     {
                         CHITIEU = row["CHITIEU"],
                         MASO = row["MASO"],
                         THUYETMINH = row["THUYETMINH"],
                         SOCUOIKY = row["SOCUOIKY"],
                         SODAUNAM = row["SODAUNAM"],
                         CONGMASO = row["CONGMASO"],
                         STT = row["STT"].ToString() == "" ? 0 : Convert.ToInt32(row["STT"].ToString()),
                     }).OrderBy(c => c.STT).ToList();
                    // The sorted rows become the template's "Data" table.
                    flexcelReport.AddTable("Data", kd);
                    flexcelReport.SetValue("FromDate", startDate.ToShortDateString());
                    flexcelReport.SetValue("ToDate", endDate.ToShortDateString());
                    flexcelReport.SetValue("DonViTinh", Daldadex.Common.Utils.DaldadexStatic.Company.DonViTien);
                    flexcelReport.SetValue("DiaChi", Daldadex.Common.Utils.DaldadexStatic.Company.DiaChi);
                    flexcelReport.SetValue("DonVi", Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTy);
                    // As in BangCanDoiTK, Company and PhienBan are filled only when TenCongTyFSC
                    // is non-empty and are otherwise set to a single space.
                    if (Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC != "")
                    {
                        flexcelReport.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Daldadex.Common.Utils.DaldadexStatic.Company.TenCongTyFSC);
                        string PhienBan = "Daldadex " + System.Windows.Forms.Application.ProductVersion;
                        flexcelReport.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        flexcelReport.SetValue("Company", " ");
                        flexcelReport.SetValue("PhienBan", " ");
                    }
                    // MauSo is never set in this method. Only QuyetDinh depends on QD, and it
                    // stays unset for QD values other than QD_48 and QD_15.
                    if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_48)
                    {
                        flexcelReport.SetValue("QuyetDinh", "Ban hành theo QĐ số 48 Của Bộ trưởng BTC");
                    }
                    else if (Daldadex.Common.Utils.DaldadexStatic.QD == Daldadex.Common.Utils.QD.QD_15)
                    {
                        flexcelReport.SetValue("QuyetDinh", "Ban hành theo QĐ số 15 Của Bộ trưởng BTC");
                    }
                    // The returned path repeats this output expression, so the two must stay in
                    // step.
                    flexcelReport.Run(Daldadex.Common.Utils.DaldadexStatic.pathTemplate + "Reports_BangCanDoiKeToan.xlsx", pathTemp + "\\" + fileNameResult + ".xls");
                    path = pathTemp + "\\" + fileNameResult + ".xls";
                }
            }
            return path;
        }
        #endregion
        #endregion
    }
    #endregion
}
