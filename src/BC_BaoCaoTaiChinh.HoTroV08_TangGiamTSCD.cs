/*
 * Runs a stored procedure over current-period and prior-year date ranges, then fills in rows whose
 * CONGMASO formula lists other rows' MASO codes by totalling those rows' five decimal amount
 * columns. A first pass takes rows in order of formula length and STT. A formula row is totalled
 * at once if every code it lists already has a finished row; otherwise it is parked in a scratch
 * table. A second pass evaluates the parked rows in STT order, subtracting codes written with a
 * hyphen and adding the rest. The finished rows are sorted by STT and returned with CONGMASO
 * reduced to a 0/1 flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Daldadex.Reporting
{
    partial class BC_BaoCaoTaiChinh
    {
        #region Begin v08
        /// <summary>
        /// Only the date parts of both inputs are used, since the time of day is replaced below.
        /// The method relies on the class's sqlAssistant and utility members and on the CoDuMaSo
        /// helper.
        /// </summary>
        public DataTable HoTroV08_TangGiamTSCD(DateTime startDate1, DateTime endDate1, string idReport)
        {
            // Start is pinned to midnight and end to 23:59:59, so the whole first and last day
            // fall inside the range.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            // The prior-year bounds shift the raw inputs back one year, and AddYears maps 29
            // February to 28 February. Their time parts are reset right after.
            DateTime startDatePrev = startDate1.AddYears(-1);
            DateTime endDatePrev = endDate1.AddYears(-1);

            // The current year-to-date start is 1 January of the start date's year. The prior
            // year's full span runs from its 1 January to 31 December 23:59:59, both taken from
            // the shifted start year.
            DateTime startDateOfYear = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
            DateTime startDatePrevOfYear = new DateTime(startDatePrev.Year, startDatePrev.Month, startDatePrev.Day, 0, 0, 0);
            DateTime endDatePrevPrev = new DateTime(endDatePrev.Year, endDatePrev.Month, endDatePrev.Day, 23, 59, 59);
            DateTime startDateOfYearPrev = new DateTime(startDatePrev.Year, 1, 1, 0, 0, 0);
            DateTime endDatePrevOfYear = new DateTime(startDatePrev.Year, 12, 31, 23, 59, 59);

            // The result must carry CHITIEU, MASO, the five amount columns, CONGMASO and STT,
            // because each is read by name and unboxed below. A DBNull or non-decimal amount, or a
            // non-int STT, makes the cast throw.
            DataTable dt = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_THUYETMINH_TANGGIAMTSCD", "Data", startDate,
                                                                      endDate, startDateOfYear, startDatePrevOfYear,
                                                                      endDatePrevPrev, startDateOfYearPrev, endDatePrevOfYear, idReport);

            //khoi tao ket qua tra ve
            DataTable dtReturn = new DataTable();
            // dtReturn holds finished rows and stores CONGMASO as an int flag. The scratch table
            // dt1 keeps the raw formula text as a string for the second pass.
            dtReturn.Columns.Add("CHITIEU", typeof(string));
            dtReturn.Columns.Add("MASO", typeof(string));
            dtReturn.Columns.Add("NHACUA", typeof(decimal));
            dtReturn.Columns.Add("MAYMOC", typeof(decimal));
            dtReturn.Columns.Add("PTVTTD", typeof(decimal));
            dtReturn.Columns.Add("TBDCQL", typeof(decimal));
            dtReturn.Columns.Add("TSCD", typeof(decimal));
            dtReturn.Columns.Add("CONGMASO", typeof(int));
            dtReturn.Columns.Add("STT", typeof(int));

            DataTable dt1 = new DataTable();
            dt1.Columns.Add("CHITIEU", typeof(string));
            dt1.Columns.Add("MASO", typeof(string));
            dt1.Columns.Add("NHACUA", typeof(decimal));
            dt1.Columns.Add("MAYMOC", typeof(decimal));
            dt1.Columns.Add("PTVTTD", typeof(decimal));
            dt1.Columns.Add("TBDCQL", typeof(decimal));
            dt1.Columns.Add("TSCD", typeof(decimal));
            dt1.Columns.Add("CONGMASO", typeof(string));
            dt1.Columns.Add("STT", typeof(int));

            string congmaso = "";
            // Sorting by formula length puts rows without a formula (length 0) first, so the
            // values they feed are already in dtReturn when shorter and then longer formulas are
            // evaluated. STT breaks ties.
            var list = (from row in dt.Rows.Cast<DataRow>()
                        select new
                        {
                            CHITIEU = row["CHITIEU"].ToString(),
                            MASO = row["MASO"].ToString(),
                            NHACUA = (decimal)row["NHACUA"],
                            MAYMOC = (decimal)row["MAYMOC"],
                            PTVTTD = (decimal)row["PTVTTD"],
                            TBDCQL = (decimal)row["TBDCQL"],
                            TSCD = (decimal)row["TSCD"],
                            CONGMASO = row["CONGMASO"].ToString(),
                            STT = (int)row["STT"]
                        }).OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT).ToList();

            foreach (var item in list)
            {
                congmaso = item.CONGMASO.ToString();
                // An empty string or a single space means the row has no formula, and the row is
                // copied as is.
                if (congmaso != "" && congmaso != null && congmaso != " ")
                {
                    // utility.List turns the formula into the codes it references. This first pass
                    // matches those codes exactly against trimmed MASO values, with no sign
                    // handling.
                    var strList = utility.List(congmaso);
                    // Collects every finished row whose MASO is one of the codes. A MASO that
                    // appears in several rows adds each of them.
                    var sum = (from myRow in dtReturn.Rows.Cast<DataRow>()
                               where strList.Contains(myRow["MASO"].ToString().Trim())
                               select new
                               {
                                   NHACUA = (decimal)myRow["NHACUA"],
                                   MAYMOC = (decimal)myRow["MAYMOC"],
                                   PTVTTD = (decimal)myRow["PTVTTD"],
                                   TBDCQL = (decimal)myRow["TBDCQL"],
                                   TSCD = (decimal)myRow["TSCD"]
                               }).ToList();
                    // The row is totalled now only when there are at least as many matching rows
                    // as codes and CoDuMaSo also accepts. Otherwise it is parked in dt1. Example:
                    // codes 01 and 02 already present with NHACUA 100 and 50 give NHACUA 150.
                    if (sum.Count() >= strList.Count && CoDuMaSo(dtReturn, strList))
                    {
                        var newRow = dtReturn.NewRow();
                        newRow["CHITIEU"] = item.CHITIEU;
                        newRow["MASO"] = item.MASO;
                        newRow["NHACUA"] = sum.Sum(c => c.NHACUA);
                        newRow["MAYMOC"] = sum.Sum(c => c.MAYMOC);
                        newRow["PTVTTD"] = sum.Sum(c => c.PTVTTD);
                        newRow["TBDCQL"] = sum.Sum(c => c.TBDCQL);
                        newRow["TSCD"] = sum.Sum(c => c.TSCD);
                        // Within this branch congmaso is never empty, so the flag is always 1 here.
                        newRow["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                        newRow["STT"] = item.STT;
                        dtReturn.Rows.Add(newRow);
                    }
                    else
                    {
                        // The parked amounts are only placeholders, because the second pass builds
                        // a fresh row from computed totals and never copies them.
                        var newRow = dt1.NewRow();
                        newRow["CHITIEU"] = item.CHITIEU;
                        newRow["MASO"] = item.MASO;
                        newRow["NHACUA"] = item.NHACUA;
                        newRow["MAYMOC"] = item.MAYMOC;
                        newRow["PTVTTD"] = item.PTVTTD;
                        newRow["TBDCQL"] = item.TBDCQL;
                        newRow["TSCD"] = item.TSCD;
                        newRow["CONGMASO"] = item.CONGMASO;
                        newRow["STT"] = item.STT;
                        dt1.Rows.Add(newRow);
                    }
                }
                else
                {
                    var newRow = dtReturn.NewRow();
                    newRow["CHITIEU"] = item.CHITIEU;
                    newRow["MASO"] = item.MASO;
                    newRow["NHACUA"] = item.NHACUA;
                    newRow["MAYMOC"] = item.MAYMOC;
                    newRow["PTVTTD"] = item.PTVTTD;
                    newRow["TBDCQL"] = item.TBDCQL;
                    newRow["TSCD"] = item.TSCD;
                    // Empty and single-space formulas both trim to empty, so every row reaching
                    // this branch gets flag 0.
                    newRow["CONGMASO"] = item.CONGMASO.Trim() != "" ? 1 : 0;
                    newRow["STT"] = item.STT;
                    dtReturn.Rows.Add(newRow);
                }
            }

            // Parked rows are evaluated in STT order, not by formula length.
            var list1 = (from row in dt1.Rows.Cast<DataRow>()
                         select new
                         {
                             CHITIEU = row["CHITIEU"].ToString(),
                             MASO = row["MASO"].ToString(),
                             NHACUA = (decimal)row["NHACUA"],
                             MAYMOC = (decimal)row["MAYMOC"],
                             PTVTTD = (decimal)row["PTVTTD"],
                             TBDCQL = (decimal)row["TBDCQL"],
                             TSCD = (decimal)row["TSCD"],
                             CONGMASO = row["CONGMASO"].ToString(),
                             STT = (int)row["STT"]
                         }).OrderBy(c => c.STT).ToList();
            foreach (var item in list1)
            {
                congmaso = item.CONGMASO;
                DataRow row1 = dtReturn.NewRow();
                // Each parked formula starts from zero in all five amounts. It is evaluated
                // against dtReturn as it stands at that moment, which includes parked rows already
                // added earlier in this loop.
                List<string> list_congmaso = utility.List(congmaso);
                decimal NHACUA = 0;
                decimal MAYMOC = 0;
                decimal PTVTTD = 0;
                decimal TBDCQL = 0;
                decimal TSCD = 0;
                foreach (string itemcongmaso in list_congmaso)
                {
                    // An entry containing a hyphen is subtracted. Every hyphen is replaced with a
                    // space, the result is trimmed, and the matching rows' amounts are taken off.
                    // Example: entries 11 and -12 with TSCD 300 and 80 give TSCD 220.
                    if (itemcongmaso.Trim().Contains('-'))
                    {
                        var sum = (from myRow in dtReturn.Rows.Cast<DataRow>() where myRow["MASO"].ToString().Trim() == itemcongmaso.Replace('-', ' ').Trim()
                                   select new
                                   {
                                       NHACUA = (decimal)myRow["NHACUA"],
                                       MAYMOC = (decimal)myRow["MAYMOC"],
                                       PTVTTD = (decimal)myRow["PTVTTD"],
                                       TBDCQL = (decimal)myRow["TBDCQL"],
                                       TSCD = (decimal)myRow["TSCD"]
                                   }).ToList();
                        NHACUA -= sum.Sum(c => c.NHACUA);
                        MAYMOC -= sum.Sum(c => c.MAYMOC);
                        PTVTTD -= sum.Sum(c => c.PTVTTD);
                        TBDCQL -= sum.Sum(c => c.TBDCQL);
                        TSCD -= sum.Sum(c => c.TSCD);
                    }
                    else
                    {
                        // A code that matches no row sums to zero, so it leaves the total
                        // unchanged instead of failing.
                        var sum = (from myRow in dtReturn.Rows.Cast<DataRow>() where myRow["MASO"].ToString().Trim() == itemcongmaso.Trim()
                                   select new
                                   {
                                       NHACUA = (decimal)myRow["NHACUA"],
                                       MAYMOC = (decimal)myRow["MAYMOC"],
                                       PTVTTD = (decimal)myRow["PTVTTD"],
                                       TBDCQL = (decimal)myRow["TBDCQL"],
                                       TSCD = (decimal)myRow["TSCD"]
                                   }).ToList();
                        NHACUA += sum.Sum(c => c.NHACUA);
                        MAYMOC += sum.Sum(c => c.MAYMOC);
                        PTVTTD += sum.Sum(c => c.PTVTTD);
                        TBDCQL += sum.Sum(c => c.TBDCQL);
                        TSCD += sum.Sum(c => c.TSCD);
                    }
                }
                row1["CHITIEU"] = item.CHITIEU;
                row1["MASO"] = item.MASO;
                row1["NHACUA"] = NHACUA;
                row1["MAYMOC"] = MAYMOC;
                row1["PTVTTD"] = PTVTTD;
                row1["TBDCQL"] = TBDCQL;
                row1["TSCD"] = TSCD;
                // Only non-empty formulas were parked in dt1, so this flag is 1 for every row
                // built here.
                row1["CONGMASO"] = item.CONGMASO != "" ? 1 : 0;
                row1["STT"] = item.STT;
                dtReturn.Rows.Add(row1);
            }

            // STT is read through its string form, so an empty value sorts as 0 instead of
            // throwing. OrderBy is stable, so rows with equal STT keep the order in which they
            // were added.
            var list2 = (from row in dtReturn.Rows.Cast<DataRow>()
                         select new
                         {
                             CHITIEU = row["CHITIEU"],
                             MASO = row["MASO"],
                             NHACUA = (decimal)row["NHACUA"],
                             MAYMOC = (decimal)row["MAYMOC"],
                             PTVTTD = (decimal)row["PTVTTD"],
                             TBDCQL = (decimal)row["TBDCQL"],
                             TSCD = (decimal)row["TSCD"],
                             CONGMASO = row["CONGMASO"],
                             STT = row["STT"].ToString() != "" ? Convert.ToInt32(row["STT"].ToString()) : 0
                         }).OrderBy(c => c.STT).ToList();
            // CopyToDataTable2 turns the sorted anonymous rows into the table that is returned.
            return DataSetLinqOperators.CopyToDataTable2(list2);
        }
        #endregion End v08
    }
}
