/*
 * Produces the movement note for intangible fixed assets or for investment property as an Excel
 * file. One stored-procedure call returns the note's lines for the current and comparative
 * periods, and the method turns them into one ordered table. Lines without a formula keep their
 * stored figures. Lines that carry a code formula in CONGMASO are recomputed from lines already
 * built: a first pass adds lines whose referenced codes are all ready, then a second pass, in STT
 * order, adds or subtracts the referenced lines. The table, company details and period go to a
 * FlexCel report whose template is chosen by idReport, and the written file's path is returned, or
 * an empty string when there is no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using FlexCel.Report;
using Daldadex.Common.Utils;
using System.Windows.Forms;

namespace Daldadex.Reporting
{
    /// <summary>
    /// Builds financial statement notes from stored-procedure data and renders them through FlexCel
    /// templates.
    /// </summary>
    partial class BC_BaoCaoTaiChinh
    {
        #region Init Variables
        #endregion

        #region V.10 Bảng tăng giảm tài sản cố định vô hình
        /// <summary>
        /// Returns the full path of the generated file, named with a fresh GUID under pathTemp, or
        /// an empty string when the procedure returns no rows; pathTemp is joined to the file name
        /// with a literal backslash.
        /// </summary>
        public string V10_TangGiamTSCDVH_BatDongSan(DateTime startDate1, DateTime endDate1, string idReport, string pathTemp)
        {
            // Widens the requested range to whole days, with From at 00:00:00 of the start day and
            // To at 23:59:59 of the end day, so every time on both boundary days is included.
            DateTime From = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime To = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string outFile = Guid.NewGuid().ToString();
            string result = String.Empty;
            using (FlexCelReport report = new FlexCelReport(true))
            {
                // Shifts both bounds back one year for the comparative figures; AddYears turns 29
                // February into 28 February when the earlier year is not a leap year.
                DateTime Starty0 = startDate1.AddYears(-1);
                DateTime Endy0 = endDate1.AddYears(-1);

                // start is 1 January of the year of From, giving a year-to-date lower bound for
                // the current period.
                DateTime start = new DateTime(From.Year, 1, 1, 0, 0, 0);
                DateTime starty0 = new DateTime(Starty0.Year, Starty0.Month, Starty0.Day, 0, 0, 0);
                DateTime endy0 = new DateTime(Endy0.Year, Endy0.Month, Endy0.Day, 23, 59, 59);
                // startPs and endPs span the whole calendar year of the shifted start date, from 1
                // January 00:00:00 to 31 December 23:59:59.
                DateTime startPs = new DateTime(Starty0.Year, 1, 1, 0, 0, 0);
                DateTime endPs = new DateTime(Starty0.Year, 12, 31, 23, 59, 59);

                // The procedure name is the same whatever idReport is; idReport is passed along
                // with the nine date bounds.
                DataTable Data = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_THUYETMINH_TSCDVOHINH", "Data", From, To, start, starty0, endy0, startPs, endPs, idReport);
                // nếu khong có dữ liệu
                if (Data.Rows.Count == 0)
                {
                    // With no rows, no file is written and the caller receives an empty string.
                    result = String.Empty;
                }
                else
                {
                    DataTable temp = new DataTable();
                    // tạo 1 bảng tạm để chứa các mặt hàng không phải công

                    temp.Columns.Add("CHITIEU", typeof(String));
                    temp.Columns.Add("MASO", typeof(String));
                    temp.Columns.Add("QSDD", typeof(decimal));
                    temp.Columns.Add("QPH", typeof(decimal));
                    temp.Columns.Add("BQSC", typeof(decimal));
                    temp.Columns.Add("TSCD", typeof(decimal));
                    // In temp, CONGMASO is an int flag: 1 for a line built from a formula and 0
                    // for a plain line. tempCongMaSo keeps the formula text itself, for the second
                    // pass.
                    temp.Columns.Add("CONGMASO", typeof(int));
                    temp.Columns.Add("STT", typeof(int));

                    DataTable tempCongMaSo = new DataTable();
                    // tạo 1 bảng tạm để chứa các mặt hàng là công

                    tempCongMaSo.Columns.Add("CHITIEU", typeof(String));
                    tempCongMaSo.Columns.Add("MASO", typeof(String));
                    tempCongMaSo.Columns.Add("QSDD", typeof(decimal));
                    tempCongMaSo.Columns.Add("QPH", typeof(decimal));
                    tempCongMaSo.Columns.Add("BQSC", typeof(decimal));
                    tempCongMaSo.Columns.Add("TSCD", typeof(decimal));
                    tempCongMaSo.Columns.Add("CONGMASO", typeof(String));
                    tempCongMaSo.Columns.Add("STT", typeof(int));

                    string macongmaso = "";
                    // The casts expect QSDD, QPH, BQSC and TSCD to be decimal and STT to be int,
                    // so a DBNull or another type there throws when the query is enumerated. A
                    // DBNull in CHITIEU, MASO or CONGMASO becomes an empty string through
                    // ToString.
                    var Query = from row in Data.Rows.Cast<DataRow>()
                                select new
                                {
                                    CHITIEU = row["CHITIEU"].ToString(),
                                    MASO = row["MASO"].ToString(),
                                    QSDD = (decimal)row["QSDD"],
                                    QPH = (decimal)row["QPH"],
                                    BQSC = (decimal)row["BQSC"],
                                    TSCD = (decimal)row["TSCD"],
                                    CONGMASO = row["CONGMASO"].ToString(),
                                    STT = (int)row["STT"],
                                };

                    // Sorting by formula length puts every empty formula first, so plain lines are
                    // in temp before any formula needs them. Among formulas, shorter ones come
                    // first. This orders by text length only, not by which line cites which.
                    var Query1 = Query.OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT).ToList();

                    foreach (var add in Query1)
                    {
                        macongmaso = add.CONGMASO.ToString();
                        // CONGMASO cannot be null here because DBNull already became an empty
                        // string; a formula of a single space is treated as no formula.
                        if (macongmaso != "" && macongmaso != null && macongmaso != " ")
                        {
                            List<string> lstmaso = utility.List(macongmaso);
                            // Collects the temp lines whose trimmed MASO appears in the code list;
                            // the list entries themselves are compared as returned, without
                            // trimming.
                            var myMatchingRows = from myRow in temp.Rows.Cast<DataRow>()
                                                 where lstmaso.Contains(myRow["MASO"].ToString().Trim())
                                                 select new
                                                 {
                                                     QSDD = (decimal)myRow["QSDD"],
                                                     QPH = (decimal)myRow["QPH"],
                                                     BQSC = (decimal)myRow["BQSC"],
                                                     TSCD = (decimal)myRow["TSCD"]
                                                 };
                            var myMatchingList = myMatchingRows.ToList();
                            // Every listed code must have a row in temp. This first pass only
                            // adds, so a formula with a '-' code never finds that code and is
                            // always deferred.
                            if (myMatchingList.Count() >= lstmaso.Count && CoDuMaSo(temp, lstmaso))
                            {
                                // For a ready formula, the line's figures are replaced by the sums
                                // of the referenced lines. For example, codes 110 and 120 with
                                // QSDD 500 and 200 give the new line QSDD 700; the stored figures
                                // for this line are dropped.
                                DataRow moi = temp.NewRow();
                                moi["CHITIEU"] = add.CHITIEU;
                                moi["MASO"] = add.MASO;
                                moi["QSDD"] = myMatchingList.Sum(c => c.QSDD);
                                moi["QPH"] = myMatchingList.Sum(c => c.QPH);
                                moi["BQSC"] = myMatchingList.Sum(c => c.BQSC);
                                moi["TSCD"] = myMatchingList.Sum(c => c.TSCD);
                                // add.CONGMASO is non-empty on this path, so the flag is always 1.
                                moi["CONGMASO"] = add.CONGMASO != "" ? 1 : 0;
                                moi["STT"] = add.STT;
                                temp.Rows.Add(moi);
                            }
                            else
                            {
                                // A deferred line keeps its formula text. The stored figures
                                // copied here are not read again, because the second pass
                                // recomputes every column from temp.
                                DataRow moi1 = tempCongMaSo.NewRow();
                                moi1["CHITIEU"] = add.CHITIEU;
                                moi1["MASO"] = add.MASO;
                                moi1["QSDD"] = add.QSDD;
                                moi1["QPH"] = add.QPH;
                                moi1["BQSC"] = add.BQSC;
                                moi1["TSCD"] = add.TSCD;
                                moi1["CONGMASO"] = add.CONGMASO;
                                moi1["STT"] = add.STT;
                                tempCongMaSo.Rows.Add(moi1);
                            }
                        }
                        else
                        {
                            DataRow moi = temp.NewRow();
                            moi["CHITIEU"] = add.CHITIEU;
                            moi["MASO"] = add.MASO;
                            moi["QSDD"] = add.QSDD;
                            moi["QPH"] = add.QPH;
                            moi["BQSC"] = add.BQSC;
                            moi["TSCD"] = add.TSCD;
                            // Empty and single-space formulas both trim to empty, so plain lines
                            // are always flagged 0.
                            moi["CONGMASO"] = add.CONGMASO.Trim() != "" ? 1 : 0;
                            moi["STT"] = add.STT;
                            temp.Rows.Add(moi);
                        }
                    }

                    // Deferred lines are resolved in STT order, and each result is added to temp
                    // before the next one is evaluated. A formula can therefore use a deferred
                    // line with a lower STT, but finds nothing for one with a higher STT.
                    var Query3 = (from row in tempCongMaSo.Rows.Cast<DataRow>()
                                  select new
                                  {
                                      CHITIEU = row["CHITIEU"].ToString(),
                                      MASO = row["MASO"].ToString(),
                                      QSDD = (decimal)row["QSDD"],
                                      QPH = (decimal)row["QPH"],
                                      BQSC = (decimal)row["BQSC"],
                                      TSCD = (decimal)row["TSCD"],
                                      CONGMASO = row["CONGMASO"].ToString(),
                                      STT = (int)row["STT"]
                                  }).OrderBy(c => c.STT).ToList();
                    foreach (var item in Query3)
                    {
                        macongmaso = item.CONGMASO;
                        DataRow row2 = temp.NewRow();
                        List<string> lstmaso = utility.List(macongmaso);
                        decimal sumQSDDCong = 0;
                        decimal sumQPHCong = 0;
                        decimal sumBQSCCong = 0;
                        decimal sumTSCDCong = 0;
                        foreach (string itemcongmaso in lstmaso)
                        {
                            // A code containing '-' is subtracted: every '-' is blanked and the
                            // result trimmed to find the MASO. With 110 at QSDD 500 and -120 at
                            // QSDD 200, the line gets 300.
                            if (itemcongmaso.Trim().Contains('-'))
                            {
                                var myMatchingRows = from myRow in temp.Rows.Cast<DataRow>()
                                                     where myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-', ' ').Trim()
                                                     select new
                                                     {
                                                         QSDD = (decimal)myRow["QSDD"],
                                                         QPH = (decimal)myRow["QPH"],
                                                         BQSC = (decimal)myRow["BQSC"],
                                                         TSCD = (decimal)myRow["TSCD"]
                                                     };
                                var myMatchingList = myMatchingRows.ToList();
                                sumQSDDCong = sumQSDDCong - myMatchingList.Sum(c => c.QSDD);
                                sumQPHCong = sumQPHCong - myMatchingList.Sum(c => c.QPH);
                                sumBQSCCong = sumBQSCCong - myMatchingList.Sum(c => c.BQSC);
                                sumTSCDCong = sumTSCDCong - myMatchingList.Sum(c => c.TSCD);
                            }
                            else
                            {
                                // A code with no matching line sums to zero and silently
                                // contributes nothing; if several lines share a MASO, all of them
                                // are counted.
                                var myMatchingRows = from myRow in temp.Rows.Cast<DataRow>()
                                                     where myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()
                                                     select new
                                                     {
                                                         QSDD = (decimal)myRow["QSDD"],
                                                         QPH = (decimal)myRow["QPH"],
                                                         BQSC = (decimal)myRow["BQSC"],
                                                         TSCD = (decimal)myRow["TSCD"]
                                                     };
                                var myMatchingList = myMatchingRows.ToList();
                                sumQSDDCong = sumQSDDCong + myMatchingList.Sum(c => c.QSDD);
                                sumQPHCong = sumQPHCong + myMatchingList.Sum(c => c.QPH);
                                sumBQSCCong = sumBQSCCong + myMatchingList.Sum(c => c.BQSC);
                                sumTSCDCong = sumTSCDCong + myMatchingList.Sum(c => c.TSCD);
                            }
                        }
                        row2["CHITIEU"] = item.CHITIEU;
                        row2["MASO"] = item.MASO;
                        row2["QSDD"] = sumQSDDCong;
                        row2["QPH"] = sumQPHCong;
                        row2["BQSC"] = sumBQSCCong;
                        row2["TSCD"] = sumTSCDCong;
                        // CONGMASO here is the formula text; an empty formula stored as a single
                        // space is not equal to "" and is also flagged 1.
                        row2["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                        row2["STT"] = item.STT;
                        temp.Rows.Add(row2);
                    }
                    // Merges the results of both passes back into display order by STT; the
                    // empty-string guard maps a missing STT to 0, which sorts that line first.
                    var finaldt = (from row in temp.Rows.Cast<DataRow>()
                                   select new
                                   {
                                       CHITIEU = row["CHITIEU"],
                                       MASO = row["MASO"],
                                       QSDD = (decimal)row["QSDD"],
                                       QPH = (decimal)row["QPH"],
                                       BQSC = (decimal)row["BQSC"],
                                       TSCD = (decimal)row["TSCD"],
                                       CONGMASO = row["CONGMASO"],
                                       STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0
                                   }).OrderBy(c => c.STT).ToList();

                    // The table name Data and the value names below are the tags the template
                    // looks up, so renaming any of them breaks the template binding.
                    report.AddTable("Data", finaldt);
                    report.SetValue("FromDate", From.ToShortDateString());
                    report.SetValue("ToDate", To.ToShortDateString());
                    report.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                    report.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    report.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                    // When the credit name is empty, Company and PhienBan are set to a single
                    // space, so those template fields print blank.
                    if (DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        report.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyMIRINIA);
                        // The version text combines a fixed prefix with the running application's
                        // product version.
                        string PhienBan = "Daldadex " + Application.ProductVersion;
                        report.SetValue("PhienBan", PhienBan);
                    }
                    else
                    {
                        report.SetValue("Company", " ");
                        report.SetValue("PhienBan", " ");
                    }
                    // Tăng giảm tài sản cố định vô hình
                    if (idReport == "V.10")
                    {
                        // Only the exact id V.10 selects the intangible asset template; any other
                        // id, including null or a differently spaced value, falls through to the
                        // investment property template.
                        report.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.10.TangGiamTSCDVoHinh.xlsx", pathTemp + "\\" + outFile + ".xls");
                    }
                    //Tăng giảm bất động sản đầu tư
                    else
                    {
                        report.Run(DaldadexStatic.pathTemplate + "Reports_TMBCTC_V.12.TangGiamBatDongSanDauTu.xlsx", pathTemp + "\\" + outFile + ".xls");
                    }
                    // The returned path is the same one Run was told to write.
                    result = pathTemp + "\\" + outFile + ".xls";
                }
            }
            // The using block disposes the report before returning, after Run has written the
            // file.
            return result;
        }
        #endregion V.10 Bảng tăng giảm tài sản cố định vô hình


    }
}
