/*
 * Builds the notes-to-financial-statements workbook. ThuyetMinhBaoCaoTaiChinh fills a FlexCel
 * report with header text from TB_TMBCTC, company and period values, and one data table per note
 * section. It then renders the Excel template into a GUID-named file under pathTemp and returns
 * that path. Most sections come from HoTroThuyetMinhBaoCaoTaiChinh, which asks
 * REPORTS_CHITIETTHUYETMINH for the section's lines and turns each line's CONGMASO formula into
 * sums and differences of other lines' totals. Formulas are resolved in two passes, so the order
 * in which lines are sorted and added decides which totals a formula can see.
 */
namespace Daldadex.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using FlexCel.Report;
    using System.Windows.Forms;

    using System.Drawing.Drawing2D;

    using Daldadex.Common.Utils;
    using System.Data.SqlClient;
    using FirebirdSql.Data.FirebirdClient;


    partial class BC_BaoCaoTaiChinh
    {
        /// <summary>
        /// Returns the full path of the rendered file; idReport is not read here. The period bounds
        /// go unchanged to every section helper, and HoTroThuyetMinhBaoCaoTaiChinh widens them to
        /// whole days itself.
        /// </summary>
        public string ThuyetMinhBaoCaoTaiChinh(DateTime startDate1, DateTime endDate1, string idReport, string pathTemp)
        {
            // A fresh GUID per call gives each run its own output name, so repeated runs into the
            // same pathTemp do not overwrite one another.
            string outFileName = Guid.NewGuid().ToString();
            string fileName = string.Empty;

            // fileName is only assigned after Run has written the file, so if rendering throws,
            // the exception leaves the method and no path is returned.
            using (FlexCelReport fr = new FlexCelReport(true))
            {
                
                // The query asks for at most one row, and the reads below take the four header
                // fields by position, so they depend on the order of the select list.
                DataTable dtHTSHV = sqlAssistant.GetDataTable("select HTSHV,LVKD,NNKD,DDHDCDNTNTC from TB_TMBCTC rows 1");
                // With no row, every header placeholder still gets an empty string, so the
                // template has a value for each of them.
                if (dtHTSHV.Rows.Count == 1)
                {
                    // A database null in any of these columns turns into an empty string through
                    // ToString.
                    fr.SetValue("HTSHV", dtHTSHV.Rows[0][0].ToString());
                    fr.SetValue("LVKD", dtHTSHV.Rows[0][1].ToString());
                    fr.SetValue("NNKD", dtHTSHV.Rows[0][2].ToString());
                    fr.SetValue("DDHDCDNTNTC", dtHTSHV.Rows[0][3].ToString());
                }
                else
                {
                    fr.SetValue("HTSHV", "");
                    fr.SetValue("LVKD", "");
                    fr.SetValue("NNKD", "");
                    fr.SetValue("DDHDCDNTNTC", "");
                }
                // The table name is the one the template refers to, while the quoted id is handed
                // to the helper as is. The two must stay in step when a section is added.
                fr.AddTable("V01", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.01"));
                fr.AddTable("V02", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.02"));
                fr.AddTable("V03", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.03"));
                fr.AddTable("V04", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.04"));
                fr.AddTable("V05", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.05"));
                fr.AddTable("V06", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.06"));
                fr.AddTable("V07", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.07"));
                // V.08 and V.09 share one helper, as do V.10 and V.12, and V.20c and V.22a; only
                // the section id differs between those calls.
                fr.AddTable("V08", HoTroV08_TangGiamTSCD(startDate1, endDate1, "V.08"));
                fr.AddTable("V09", HoTroV08_TangGiamTSCD(startDate1, endDate1, "V.09"));
                fr.AddTable("V10", HoTroV10_TangGiamTSCDVH_BatDongSan(startDate1, endDate1, "V.10"));
                fr.AddTable("V11", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.11"));
                fr.AddTable("V12", HoTroV10_TangGiamTSCDVH_BatDongSan(startDate1, endDate1, "V.12"));
                fr.AddTable("V13", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.13"));
                fr.AddTable("V14", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.14"));
                fr.AddTable("V15", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.15"));
                fr.AddTable("V16", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.16"));
                fr.AddTable("V17", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.17"));
                fr.AddTable("V18", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.18"));
                fr.AddTable("V19", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.19"));
                fr.AddTable("V20a", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.20(a,b)"));
                fr.AddTable("V20c", HoTroV22a_BangDoiChieuBienDong(startDate1, endDate1, "V.20c"));
                fr.AddTable("V21a", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.21a"));
                fr.AddTable("V21b", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.21b"));
                fr.AddTable("V22a", HoTroV22a_BangDoiChieuBienDong(startDate1, endDate1, "V.22a"));
                fr.AddTable("V22b", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.22b"));
                fr.AddTable("V22c", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.22c"));
                fr.AddTable("V22d", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.22d"));
                fr.AddTable("V23", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.23"));
                fr.AddTable("V24", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.24"));
                fr.AddTable("V25", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.25"));
                fr.AddTable("V26", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.26"));
                fr.AddTable("V27", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.27"));
                fr.AddTable("V28", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.28"));
                fr.AddTable("V29", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.29"));
                fr.AddTable("V30", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.30"));
                fr.AddTable("V31", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.31"));
                fr.AddTable("V32", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.32"));
                fr.AddTable("V33", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.33"));
                fr.AddTable("V34", HoTroThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, "V.34"));
                // ToShortDateString formats with the current culture, so the printed dates follow
                // the machine's regional settings.
                fr.SetValue("FromDate", startDate1.ToShortDateString());
                fr.SetValue("ToDate", endDate1.ToShortDateString());
                fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                // Only QD_48 and QD_15 set QuyetDinh; for any other value this method gives that
                // placeholder nothing.
                if (DaldadexStatic.QD == QD.QD_48)
                {
                    fr.SetValue("QuyetDinh", "Ban hành theo QĐ số 48 Của Bộ trưởng BTC");
                }
                else if (DaldadexStatic.QD == QD.QD_15)
                {
                    fr.SetValue("QuyetDinh", "Ban hành theo QĐ số 15 Của Bộ trưởng BTC");
                }
                // A non-empty TenCongTyFSC adds a vendor line and the application's product
                // version; otherwise single spaces are set so both placeholders still have values.
                if (DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                    string PhienBan = "Daldadex " + Application.ProductVersion;

                    fr.SetValue("PhienBan", PhienBan);
                }
                else
                {
                    fr.SetValue("Company", " ");
                    fr.SetValue("PhienBan", " ");
                }
                // The output path is built by appending a backslash, so pathTemp should not
                // already end with one.
                fr.Run(DaldadexStatic.pathTemplate + "Reports_ThuyetMinhBaoCaoTaiChinh.xlsx", pathTemp + "\\" + outFileName + ".xls");

                fileName = pathTemp + "\\" + outFileName + ".xls";
            }
            return fileName;
        }

        /// <summary>
        /// Returns one section's lines with CHITIEU, MASO, SOCUOIKY, SODAUNAM, a CONGMASO flag (1
        /// when the line had a formula, 0 otherwise) and STT, sorted by STT. Lines without a
        /// formula keep the amounts from the stored procedure. Formula lines get amounts computed
        /// from other lines of the same section.
        /// </summary>
        public DataTable HoTroThuyetMinhBaoCaoTaiChinh(DateTime startDate1, DateTime endDate1, string idReport)
        {
            // The period is widened to whole days, the start to midnight and the end to 23:59:59,
            // so time parts of the inputs do not cut off entries.
            DateTime StartDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime EndDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            // The comparison period is the same range one year earlier; AddYears maps a 29
            // February to 28 February in a non-leap year.
            DateTime StartDate1 = startDate1.AddYears(-1);
            DateTime EndDate1 = endDate1.AddYears(-1);

            // For a period starting in year Y, the bounds sent are the current period,
            // year-to-date from 1 January of Y, the same days in Y-1, and the whole of Y-1 from 1
            // January to 31 December.
            DateTime FinancialStartDate = new DateTime(StartDate.Year, 1, 1, 0, 0, 0);
            DateTime FinancialStartDate1 = new DateTime(StartDate1.Year, StartDate1.Month, StartDate1.Day, 0, 0, 0);
            DateTime FinancialEndDate1 = new DateTime(EndDate1.Year, EndDate1.Month, EndDate1.Day, 23, 59, 59);
            DateTime FinancialStartDate2 = new DateTime(StartDate1.Year, 1, 1, 0, 0, 0);
            DateTime FinancialEndDate2 = new DateTime(StartDate1.Year, 12, 31, 23, 59, 59);


            DataTable dtCHITIEUTHUYETMINH;


            // The section id picks the last two integers sent with the request: V.02 sends 7 and
            // 6, V.04 sends 4 and 3, and every other section sends 2 and 1. A section that needs
            // other values must get its own case here.
            switch (idReport)
            {
                case "V.02":
                    dtCHITIEUTHUYETMINH =
                           sqlAssistant.storeTableParameterChiTietThuyetMinh("REPORTS_CHITIETTHUYETMINH", "Data", StartDate, EndDate,
                                FinancialStartDate, FinancialStartDate1, FinancialEndDate1, FinancialStartDate2, FinancialEndDate2
                               , idReport, 7, 6
                                );
                    break;
                case "V.04":
                    dtCHITIEUTHUYETMINH =
                           sqlAssistant.storeTableParameterChiTietThuyetMinh("REPORTS_CHITIETTHUYETMINH", "Data", StartDate, EndDate,
                                FinancialStartDate, FinancialStartDate1, FinancialEndDate1, FinancialStartDate2, FinancialEndDate2
                               , idReport, 4, 3
                                );
                    break;
                default:
                    dtCHITIEUTHUYETMINH =
                             sqlAssistant.storeTableParameterChiTietThuyetMinh("REPORTS_CHITIETTHUYETMINH", "Data", StartDate, EndDate,
                                FinancialStartDate, FinancialStartDate1, FinancialEndDate1, FinancialStartDate2, FinancialEndDate2
                               , idReport, 2, 1
                                );
                    break;
            }

            // Resolved lines go into dtToTalMaSo, where CONGMASO is stored as a 0/1 flag. Lines
            // whose formula cannot yet be resolved wait in dtSUMTHEOMASO, which keeps CONGMASO as
            // the formula text for the second pass.
            DataTable dtToTalMaSo =
            new DataTable();
            dtToTalMaSo.Columns.Add("CHITIEU", typeof(string));
            dtToTalMaSo.Columns.Add("MASO", typeof(string));
            dtToTalMaSo.Columns.Add("SOCUOIKY", typeof(decimal));
            dtToTalMaSo.Columns.Add("SODAUNAM", typeof(decimal));
            dtToTalMaSo.Columns.Add("CONGMASO", typeof(int));
            dtToTalMaSo.Columns.Add("STT", typeof(int));
            DataTable dtSUMTHEOMASO =
             new DataTable();
            dtSUMTHEOMASO.Columns.Add("CHITIEU", typeof(string));
            dtSUMTHEOMASO.Columns.Add("MASO", typeof(string));
            dtSUMTHEOMASO.Columns.Add("SOCUOIKY", typeof(decimal));
            dtSUMTHEOMASO.Columns.Add("SODAUNAM", typeof(decimal));
            dtSUMTHEOMASO.Columns.Add("CONGMASO", typeof(string));
            dtSUMTHEOMASO.Columns.Add("STT", typeof(int));



            string itemCONGMASO = "";



            // tính tổng mã số có tổng thuộc tính
            var result1 = dtCHITIEUTHUYETMINH.Rows.Cast<DataRow>().Select(row => new
            {
                CHITIEU = row["CHITIEU"].ToString(),
                MASO = row["MASO"].ToString(),
                SOCUOIKY = (decimal)row["SOCUOIKY"],
                SODAUNAM = (decimal)row["SODAUNAM"],
                CONGMASO = row["CONGMASO"].ToString(),
                STT = (int)row["STT"]
            }).OrderBy((c) => c.CONGMASO.Length)
            .ThenBy((c) => c.STT)
            .ToList();
            // result1 is ordered by formula length and then STT. Every line without a formula
            // (length 0) is therefore added before any formula is tested, and short formulas are
            // tried before long ones. The direct casts throw if the procedure returns a null
            // SOCUOIKY, SODAUNAM or STT.
            foreach (var item in result1)
            {
                itemCONGMASO = item.CONGMASO.ToString();
                // CONGMASO comes from ToString, so a database null arrives as an empty string. An
                // empty or single-space formula sends the line to the plain branch below.
                if (itemCONGMASO != "" && itemCONGMASO != null && itemCONGMASO != " ")
                {
                    // result2 gathers every resolved line whose trimmed MASO is one of the
                    // formula's codes and counts each matching row, so a code present twice is
                    // summed twice.
                    List<string> itemMasoMathThuyetMinh = utility.List(itemCONGMASO);
                    var result2 = dtToTalMaSo.Rows.Cast<DataRow>().
                        Where(myRow => itemMasoMathThuyetMinh.Contains(myRow["MASO"].ToString().Trim())).
                         Select(myRow => new
                         {
                             SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                             SODAUNAM = (decimal)myRow["SODAUNAM"],

                         }).ToList();

                    // A line is summed here only when every code in its formula already has a
                    // total. Otherwise it is deferred to dtSUMTHEOMASO. A term with a minus sign
                    // matches no trimmed MASO, so such a line is always deferred.
                    if (result2.Count() >= itemMasoMathThuyetMinh.Count && CoDuMaSo(dtToTalMaSo, itemMasoMathThuyetMinh))
                    {
                        DataRow objRow = dtToTalMaSo.NewRow();
                        objRow["CHITIEU"] = item.CHITIEU;

                        objRow["MASO"] = item.MASO
                        ;
                        objRow["SOCUOIKY"] =

                        result2.Sum((c) => c.SOCUOIKY);
                        objRow["SODAUNAM"] = result2.Sum((c) => c.SODAUNAM);
                        // CONGMASO is non-empty in this branch, so the stored flag is always 1.
                        objRow["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                        objRow["STT"] = item.STT;
                        dtToTalMaSo.Rows.Add(objRow);

                    }
                    else
                    {
                        // The deferred line keeps the procedure's amounts for now; the second pass
                        // replaces them with computed totals.
                        DataRow objRow = dtSUMTHEOMASO.NewRow();
                        objRow["CHITIEU"] = item.CHITIEU;

                        objRow["MASO"] = item.MASO
                        ;
                        objRow["SOCUOIKY"] = item.SOCUOIKY;
                        objRow["SODAUNAM"] = item.SODAUNAM;
                        objRow["CONGMASO"] = item.CONGMASO;
                        objRow["STT"] = item.STT;
                        dtSUMTHEOMASO.Rows.Add(objRow);
                    }


                }
                else
                {
                    // A line without a formula is a leaf whose amounts pass through unchanged. Its
                    // flag is always 0, because its CONGMASO trims to empty.
                    DataRow objRow = dtToTalMaSo.NewRow();
                    objRow["CHITIEU"] = item.CHITIEU;

                    objRow["MASO"] = item.MASO
                    ;
                    objRow["SOCUOIKY"] = item.SOCUOIKY;
                    objRow["SODAUNAM"] = item.SODAUNAM;
                    objRow["CONGMASO"] = item.CONGMASO.Trim() != "" ? 1 : 0;
                    objRow["STT"] = item.STT;
                    dtToTalMaSo.Rows.Add(objRow);


                }
            }
            // Deferred lines are resolved in STT order alone. A formula can use another deferred
            // line only if that line has a lower STT; a code with no row yet contributes nothing.
            var Listitem = dtSUMTHEOMASO.Rows.Cast<DataRow>().Select(row => new
            {
                CHITIEU = row["CHITIEU"].ToString(),
                MASO = row["MASO"].ToString(),
                SOCUOIKY = (decimal)row["SOCUOIKY"],
                SODAUNAM = (decimal)row["SODAUNAM"],
                CONGMASO = row["CONGMASO"].ToString(),
                STT = (int)row["STT"]
            }).OrderBy((c) => c.STT)

               .ToList();


            foreach (var item1 in Listitem)
            {


                itemCONGMASO = item1.CONGMASO;


                // Each formula starts from zero in both columns. Each term is matched against the
                // lines resolved so far, including deferred lines already added in this pass.
                DataRow objtoTal = dtToTalMaSo.NewRow();
                var lstCONGMASO = utility.List(itemCONGMASO);
                decimal SODAUNAM = 0;
                decimal SOCUOIKY = 0;
                foreach (var itemcongmaso in lstCONGMASO)
                {
                    // A term holding a minus sign is subtracted. The minus is replaced by a space
                    // and trimmed away, so "-20" matches MASO "20". Example: terms 10 and -20 with
                    // SOCUOIKY 500 and 120 give 500 - 120 = 380.
                    if (itemcongmaso.Trim().Contains('-'))
                    {
                        var result2 = dtToTalMaSo.Rows.Cast<DataRow>().
                     Where(myRow => myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-', ' ').Trim()).
                      Select(myRow => new
                      {
                          SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                          SODAUNAM = (decimal)myRow["SODAUNAM"],

                      }).ToList();

                        SODAUNAM -= result2.Sum((c) => c.SODAUNAM);
                        SOCUOIKY -= result2.Sum((c) => c.SOCUOIKY);
                    }
                    else
                    {
                        // Terms without a minus are added; a code that matches no line sums an
                        // empty list and adds 0.
                        var result2 = dtToTalMaSo.Rows.Cast<DataRow>().
                    Where(myRow => myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()).
                     Select(myRow => new
                     {
                         SOCUOIKY = (decimal)myRow["SOCUOIKY"],
                         SODAUNAM = (decimal)myRow["SODAUNAM"],

                     }).ToList();

                        SODAUNAM += result2.Sum((c) => c.SODAUNAM);
                        SOCUOIKY += result2.Sum((c) => c.SOCUOIKY);
                    }
                }

                objtoTal["CHITIEU"] = item1.CHITIEU;

                objtoTal["MASO"] = item1.MASO
                ;
                // The computed totals replace the deferred line's own amounts. The row is added at
                // once, so later deferred lines can refer to it.
                objtoTal["SOCUOIKY"] = SOCUOIKY;
                objtoTal["SODAUNAM"] = SODAUNAM;
                // Only lines with a non-empty formula were deferred, so this flag is always 1.
                objtoTal["CONGMASO"] = item1.CONGMASO != "" ? 1 : 0;
                objtoTal["STT"] = item1.STT;
                dtToTalMaSo.Rows.Add(objtoTal);
            }

            // The result is re-sorted by STT, so lines come out in template order whichever pass
            // resolved them. OrderBy is stable, so lines with equal STT keep the order they were
            // added in. An empty STT becomes 0 and sorts first.
            var ketqua = dtToTalMaSo.Rows.Cast<DataRow>().Select(row => new
            {
                CHITIEU = row["CHITIEU"],
                MASO = row["MASO"],
                SOCUOIKY = row["SOCUOIKY"],
                SODAUNAM = row["SODAUNAM"],
                CONGMASO = row["CONGMASO"],

                STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0
            }).OrderBy((c) => c.STT)
               .ToList();

            

            return DataSetLinqOperators.CopyToDataTable2(ketqua);
        }

    }
}
