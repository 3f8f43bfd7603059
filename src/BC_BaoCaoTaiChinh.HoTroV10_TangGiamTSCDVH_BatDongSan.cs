/*
 * Builds a report table from the rows of the REPORTS_THUYETMINH_TSCDVOHINH stored procedure. Plain
 * lines are kept as returned, and total lines are recomputed from the lines their CONGMASO lists.
 * Lines with no CONGMASO are copied first. A total whose listed codes are all already in the
 * result table is summed at once, and any other total is parked in a second table. A second pass
 * then totals the parked lines in STT order, subtracting codes marked with '-', and the result is
 * sorted by STT and turned back into a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Daldadex.Reporting
{
    internal partial class BC_BaoCaoTaiChinh
    {
        /// <summary>
        /// The two dates set six query ranges, and idReport goes straight to the stored procedure.
        /// Every amount column returned must be a non-null decimal and STT a non-null int, or the
        /// casts below throw.
        /// </summary>
        public DataTable HoTroV10_TangGiamTSCDVH_BatDongSan(DateTime startDate1, DateTime endDate1    , string idReport)
        {
            // Widens the requested period to whole days, from midnight of the first day through
            // 23:59:59 of the last.
            DateTime startdate2 = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 00, 00, 00);
            DateTime enddate20 = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            //Ngày trước 1 năm
            DateTime ngayTruocNam = startDate1.AddYears(-1);
            // AddYears keeps month and day, except that 29 February becomes 28 February when the
            // earlier year is not a leap year.
            DateTime endDateTruocNam = endDate1.AddYears(-1);
            // Starts on 1 January of the start date's year.
            DateTime startDate30 = new DateTime(startdate2.Year, 01, 01, 00, 00, 00);//Năm nay
            // The requested period shifted back one year, again widened to whole days.
            DateTime startDate31 = new DateTime(ngayTruocNam.Year, ngayTruocNam.Month, ngayTruocNam.Day, 00, 00, 00);
            DateTime endDate30 = new DateTime(endDateTruocNam.Year, endDateTruocNam.Month, endDateTruocNam.Day, 23, 59, 59);

            //1 Nam
            DateTime startDate33 = new DateTime(ngayTruocNam.Year, 01, 01, 00, 00, 00);//Năm trước
            // The whole previous calendar year, from 1 January to 31 December 23:59:59.
            DateTime endDate33 = new DateTime(ngayTruocNam.Year, 12, 31, 23, 59, 59);
            // The argument order is what the stored procedure call receives: current period, start
            // of the current year, prior-year period, prior calendar year, then the report id.
            DataTable dtData = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_THUYETMINH_TSCDVOHINH", "Data", startdate2, enddate20, startDate30, startDate31, endDate30, startDate33, endDate33, idReport);
            // The result table, in which CONGMASO is an int flag (1 for a line with a formula, 0
            // otherwise) rather than the formula text.
            DataTable TSCDVoHinh = new DataTable();
            TSCDVoHinh.Columns.Add("CHITIEU", typeof(string));
            TSCDVoHinh.Columns.Add("MASO", typeof(string));
            TSCDVoHinh.Columns.Add("QSDD", typeof(decimal));
            TSCDVoHinh.Columns.Add("QPH", typeof(decimal));
            TSCDVoHinh.Columns.Add("BQSC", typeof(decimal));
            TSCDVoHinh.Columns.Add("TSCD", typeof(decimal));
            TSCDVoHinh.Columns.Add("CONGMASO", typeof(int));
            TSCDVoHinh.Columns.Add("STT", typeof(int));

            // Holds deferred total lines. CONGMASO stays a string here so the second pass can read
            // the code list again.
            DataTable TSCDVoHinhBack = new DataTable();
            TSCDVoHinhBack.Columns.Add("CHITIEU", typeof(string));
            TSCDVoHinhBack.Columns.Add("MASO", typeof(string));
            TSCDVoHinhBack.Columns.Add("QSDD", typeof(decimal));
            TSCDVoHinhBack.Columns.Add("QPH", typeof(decimal));
            TSCDVoHinhBack.Columns.Add("BQSC", typeof(decimal));
            TSCDVoHinhBack.Columns.Add("TSCD", typeof(decimal));
            TSCDVoHinhBack.Columns.Add("CONGMASO", typeof(string));
            TSCDVoHinhBack.Columns.Add("STT", typeof(int));

            // A DBNull in CHITIEU, MASO or CONGMASO becomes an empty string through ToString.
            var orderedData = from row in dtData.Rows.Cast<DataRow>()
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
                              };

            // Ordering by formula length puts every plain line (length 0) into TSCDVoHinh before
            // any total looks for it. Shorter formulas then come before longer ones, with ties
            // broken by STT.
            var orderedData1 = from c in orderedData
                               orderby c.CONGMASO.Length, c.STT
                               select c;

            foreach (var item in orderedData1)
            {
                string congmaso = item.CONGMASO.ToString();
                // Only "" and a single space count as no formula here, so a value of two spaces
                // goes down the total branch.
                if (congmaso != "" && congmaso != null && congmaso != " ")
                {

                    // Collects the rows already in TSCDVoHinh whose MASO is one of the listed
                    // codes. Sign markers are not looked at here.
                    List<string> lstmaso = utility.List(congmaso);
                    var matchedRows = (from myRow in TSCDVoHinh.Rows.Cast<DataRow>()
                                      where lstmaso.Contains(myRow["MASO"].ToString().Trim())
                                      select new
                                      {
                                          QSDD = (decimal)myRow["QSDD"],
                                          QPH = (decimal)myRow["QPH"],
                                          BQSC = (decimal)myRow["BQSC"],
                                          TSCD = (decimal)myRow["TSCD"]
                                      }).ToList();
                    // Sums on the first pass only when every listed code is already present.
                    // Otherwise the line is deferred.
                    if (matchedRows.Count() >= lstmaso.Count && CoDuMaSo(TSCDVoHinh, lstmaso))
                    {
                        DataRow createRow = TSCDVoHinh.NewRow();
                        createRow["CHITIEU"] = item.CHITIEU;
                        createRow["MASO"] = item.MASO;
                        createRow["QSDD"] = matchedRows.Sum(c => c.QSDD);
                        createRow["QPH"] = matchedRows.Sum(c => c.QPH);
                        createRow["BQSC"] = matchedRows.Sum(c => c.BQSC);
                        createRow["TSCD"] = matchedRows.Sum(c => c.TSCD);
                        // Always 1 here, because this branch is reached only with a non-empty
                        // formula.
                        createRow["CONGMASO"] = (item.CONGMASO != "" ? 1 : 0);
                        createRow["STT"] = item.STT;
                        TSCDVoHinh.Rows.Add(createRow);
                    }
                    else
                    {
                        // The amounts copied here are not reused, because the second pass
                        // recomputes them from TSCDVoHinh.
                        DataRow createRow = TSCDVoHinhBack.NewRow();
                        createRow["CHITIEU"] = item.CHITIEU;
                        createRow["MASO"] = item.MASO;
                        createRow["QSDD"] = item.QSDD;
                        createRow["QPH"] = item.QPH;
                        createRow["BQSC"] = item.BQSC;
                        createRow["TSCD"] = item.TSCD;
                        createRow["CONGMASO"] = item.CONGMASO;
                        createRow["STT"] = item.STT;
                        TSCDVoHinhBack.Rows.Add(createRow);
                    }
                }
                else
                {
                    DataRow createRow = TSCDVoHinh.NewRow();
                    createRow["CHITIEU"] = item.CHITIEU;
                    createRow["MASO"] = item.MASO;
                    createRow["QSDD"] = item.QSDD;
                    createRow["QPH"] = item.QPH;
                    createRow["BQSC"] = item.BQSC;
                    createRow["TSCD"] = item.TSCD;
                    // Trim makes a single-space CONGMASO a 0 flag as well.
                    createRow["CONGMASO"] = (item.CONGMASO.Trim() != "" ? 1 : 0);
                    createRow["STT"] = item.STT;
                    TSCDVoHinh.Rows.Add(createRow);
                }
            }
            orderedData = from row in TSCDVoHinhBack.Rows.Cast<DataRow>()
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
                          };

            // The second pass runs in STT order. A deferred total can see only lines already in
            // TSCDVoHinh, which includes earlier deferred totals.
            orderedData1 = from c in orderedData
                           orderby c.STT
                           select c;
            foreach (var item in orderedData1)
            {
                string congmaso = item.CONGMASO;
                // The row is created before summing but added only afterwards, so a detached row
                // never matches its own lookups.
                DataRow createRow = TSCDVoHinh.NewRow();
                List<string> lstmaso = utility.List(congmaso);
                // Totals start at zero, and a listed code with no matching line adds nothing,
                // since Sum over no rows is 0.
                decimal bk_qsdd = 0; decimal bk_qph = 0; decimal bk_bqsc = 0; decimal bk_tscd = 0;
                foreach (var itemcongmaso in lstmaso)
                {
                    if (itemcongmaso.Trim().Contains('-'))
                    {
                        // Every '-' in the code becomes a space and is trimmed away before
                        // matching MASO, and all lines with that MASO are summed.
                        var matchedRows = (from myRow in TSCDVoHinh.Rows.Cast<DataRow>()
                                        where myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-', ' ').Trim()
                                        select new
                                        {
                                            QSDD = (decimal)myRow["QSDD"],
                                            QPH = (decimal)myRow["QPH"],
                                            BQSC = (decimal)myRow["BQSC"],
                                            TSCD = (decimal)myRow["TSCD"]
                                        }).ToList();
                        bk_qsdd = bk_qsdd - matchedRows.Sum(c => c.QSDD);
                        bk_qph = bk_qph - matchedRows.Sum(c => c.QPH);
                        bk_bqsc = bk_bqsc - matchedRows.Sum(c => c.BQSC);
                        bk_tscd = bk_tscd - matchedRows.Sum(c => c.TSCD);
                    }
                    else
                    {
                        var matchedRows = (from myRow in TSCDVoHinh.Rows.Cast<DataRow>()
                                        where myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()
                                        select new
                                        {
                                            QSDD = (decimal)myRow["QSDD"],
                                            QPH = (decimal)myRow["QPH"],
                                            BQSC = (decimal)myRow["BQSC"],
                                            TSCD = (decimal)myRow["TSCD"]
                                        }).ToList();
                        bk_qsdd = bk_qsdd + matchedRows.Sum(c => c.QSDD);
                        bk_qph = bk_qph + matchedRows.Sum(c => c.QPH);
                        bk_bqsc = bk_bqsc + matchedRows.Sum(c => c.BQSC);
                        bk_tscd = bk_tscd + matchedRows.Sum(c => c.TSCD);
                    }
                }
                createRow["CHITIEU"] = item.CHITIEU;
                createRow["MASO"] = item.MASO;
                createRow["QSDD"] = bk_qsdd;
                createRow["QPH"] = bk_qph;
                createRow["BQSC"] = bk_bqsc;
                createRow["TSCD"] = bk_tscd;
                // Deferred lines always had a non-empty formula, so this flag is 1.
                createRow["CONGMASO"] = (item.CONGMASO != "" ? 1 : 0);
                createRow["STT"] = item.STT;
                TSCDVoHinh.Rows.Add(createRow);
            }

            // STT is read back through its text, with an empty value mapped to 0.
            var dta = from row in TSCDVoHinh.Rows.Cast<DataRow>()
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

                      };

            // OrderBy is stable, so lines sharing an STT stay in the order they were added: plain
            // lines and first-pass totals, then deferred totals.
            var dataOrder = (from c in dta
                             orderby c.STT
                             select c).ToList();

            // CopyToDataTable2 turns the ordered list into the DataTable returned to the caller.
            return DataSetLinqOperators.CopyToDataTable2(dataOrder);
        }
    }
}
