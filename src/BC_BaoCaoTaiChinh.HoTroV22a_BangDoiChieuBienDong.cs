/*
 * Builds a change-reconciliation table for a financial report. It computes current-period and
 * prior-year date bounds, reads detail rows from the REPORTS_THUYETMINH_V22A procedure, and
 * derives total rows from each row's CONGMASO code formula. Rows with no formula are copied
 * straight into the working table. Rows whose formula can be settled from codes already in that
 * table are summed in a first pass; the rest are deferred to a second pass that adds plain codes
 * and subtracts hyphen-marked ones. Both passes read from the working table as it grows, so the
 * order of the source rows decides which codes are available, and the final table is sorted by
 * STT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using FirebirdSql;
using FirebirdSql.Data.FirebirdClient;
using System.Data.Sql;
using System.Windows.Forms;
using System.Security.Cryptography;
using FlexCel.Report;
using DevExpress.XtraEditors;
using System.Data.Common;
using Daldadex.Common;
namespace Daldadex.Reporting
{
    partial class BC_BaoCaoTaiChinh
    {
        /// <summary>
        /// Helper instances; this method uses sqlAssistant for the procedure call and utility only
        /// for utility.List, which turns a CONGMASO string into the list of codes that is looked
        /// up.
        /// </summary>
        SQLAssistant sqlAssistant = new SQLAssistant();
        Utility utility = new Utility();

        /// <summary>
        /// Only the date part of startDate1 and endDate1 matters, because the bounds below are
        /// rebuilt from year, month and day; idReport is passed unchanged to the procedure.
        /// </summary>
        public DataTable HoTroV22a_BangDoiChieuBienDong(DateTime startDate1, DateTime endDate1, string idReport)
        {
            //Năm nay
            DateTime ngaybatdauky = new DateTime(startDate1.Year, startDate1.Month,startDate1.Day, 0, 0, 0); // ngày bắt đầu
            // The end bound is set to 23:59:59 so that the whole last day falls inside the period.
            DateTime ngaykthucky = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59); // ngày kết thúc
            //Năm trước
            DateTime daukytruoc = startDate1.AddYears(-1);
            // AddYears keeps month and day, except that a leap-day input becomes the last day of
            // February, so the prior period is the same calendar span one year earlier.
            DateTime cuoikytruoc = endDate1.AddYears(-1);
            DateTime ngaybatdaunamnay = new DateTime(ngaybatdauky.Year, 1, 1, 0, 0, 0);
            DateTime ngaybatdaukytruoc = new DateTime(daukytruoc.Year, daukytruoc.Month, daukytruoc.Day, 0, 0, 0);
            DateTime ngaykthuckytruoc = new DateTime(cuoikytruoc.Year, cuoikytruoc.Month, cuoikytruoc.Day, 23, 59, 59);
            DateTime ngaybatdaunamtruoc = new DateTime(daukytruoc.Year, 1, 1, 0, 0, 0);
            // Prior-year bounds come from the start date's year, so a period that crosses a year
            // end still uses the full year in which it starts.
            DateTime ngaykthucnamtruoc = new DateTime(daukytruoc.Year, 12, 31, 23, 59, 59);

            // The current-year start gives a year-to-date bound alongside the period bounds; all
            // seven dates and idReport go to the procedure in this order.
            DataTable data = sqlAssistant.storeTableParameterBangCanDoiVaKetQuaKD("REPORTS_THUYETMINH_V22A"
                    , "Data"
                    , ngaybatdauky
                    , ngaykthucky
                    , ngaybatdaunamnay
                    , ngaybatdaukytruoc
                    , ngaykthuckytruoc
                    , ngaybatdaunamtruoc
                    , ngaykthucnamtruoc
                    , idReport);
            
            // dt is both the working table and the source of the result: each finished row lands
            // here and later formulas read amounts from it by MASO. Its CONGMASO is an int flag, 1
            // when the row had a formula and 0 otherwise.
            DataTable dt = new DataTable();
            dt.Columns.Add("CHITIEU", typeof(string));
            dt.Columns.Add("MASO", typeof(string));
            dt.Columns.Add("VDTCSH", typeof(decimal));
            dt.Columns.Add("TDVCP", typeof(decimal));
            dt.Columns.Add("VKCSH", typeof(decimal));
            dt.Columns.Add("CP", typeof(decimal));
            dt.Columns.Add("CLDGLSP", typeof(decimal));
            dt.Columns.Add("CLTGHD", typeof(decimal));
            dt.Columns.Add("NVDTXDCB", typeof(decimal));
            dt.Columns.Add("CONGMASO", typeof(int));
            dt.Columns.Add("STT", typeof(int));
            // dtkhong holds rows whose formula could not be settled in the first pass; its
            // CONGMASO stays a string so the second pass can parse it again.
            DataTable dtkhong = new DataTable();
            dtkhong.Columns.Add("CHITIEU", typeof(string));
            dtkhong.Columns.Add("MASO", typeof(string));
            dtkhong.Columns.Add("VDTCSH", typeof(decimal));
            dtkhong.Columns.Add("TDVCP", typeof(decimal));
            dtkhong.Columns.Add("VKCSH", typeof(decimal));
            dtkhong.Columns.Add("CP", typeof(decimal));
            dtkhong.Columns.Add("CLDGLSP", typeof(decimal));
            dtkhong.Columns.Add("CLTGHD", typeof(decimal));
            dtkhong.Columns.Add("NVDTXDCB", typeof(decimal));
            dtkhong.Columns.Add("CONGMASO", typeof(string));
            dtkhong.Columns.Add("STT", typeof(int));
            //coppy dt from dtsource
            string itemcongmaso = "";

            // Sorting by formula length puts rows with no formula first, then shorter formulas,
            // each group ordered by STT, so leaf values are in dt before the totals that refer to
            // them. The casts throw InvalidCastException if an amount or STT comes back as DBNull.
            var datarows1 = data.Rows.Cast<DataRow>().Select(row => new
            {
                CHITIEU = row["CHITIEU"].ToString(),
                MASO = row["MASO"].ToString(),
                VDTCSH = (decimal)row["VDTCSH"],
                TDVCP = (decimal)row["TDVCP"],
                VKCSH = (decimal)row["VKCSH"],
                CP = (decimal)row["CP"],
                CLDGLSP = (decimal)row["CLDGLSP"],
                CLTGHD = (decimal)row["CLTGHD"],
                NVDTXDCB = (decimal)row["NVDTXDCB"],
                CONGMASO = row["CONGMASO"].ToString(),
                STT = (int)row["STT"],
            }).OrderBy(c => c.CONGMASO.Length).ThenBy(c => c.STT).ToList();
            foreach (var row in datarows1)
            {
                itemcongmaso = row.CONGMASO.ToString();

                // Only the exact strings empty and single space count as blank; null cannot reach
                // here because ToString was applied when the rows were projected.
                if (itemcongmaso != "" && itemcongmaso != null &&  itemcongmaso !=  " ")
                {
                    var listcongmaso = utility.List(itemcongmaso);
                    // Matching is exact membership of the trimmed MASO in the parsed list, so an
                    // entry with a leading hyphen never matches here and its row falls through to
                    // dtkhong.
                    var matchedRows = dt.Rows.Cast<DataRow>().Where(myRow => listcongmaso.Contains(myRow["MASO"].ToString().Trim())).Select(myRow => new
                    {
                        VDTCSH = (decimal)myRow["VDTCSH"],
                        TDVCP = (decimal)myRow["TDVCP"],
                        VKCSH = (decimal)myRow["VKCSH"],
                        CP = (decimal)myRow["CP"],
                        CLDGLSP = (decimal)myRow["CLDGLSP"],
                        CLTGHD = (decimal)myRow["CLTGHD"],
                        NVDTXDCB =(decimal) myRow["NVDTXDCB"],
                    }).ToList();
                    // The row is summed now only if at least as many rows matched as the list has
                    // codes and CoDuMaSo accepts the list. Example: codes 10 and 20 present in dt
                    // with VDTCSH 500 and 120 give a total row with VDTCSH 620.
                    if (matchedRows.Count() >= listcongmaso.Count && CoDuMaSo(dt, listcongmaso))
                    {
                        DataRow dtr = dt.NewRow();
                        dtr["CHITIEU"] = row.CHITIEU;
                        dtr["MASO"] = row.MASO;
                        dtr["VDTCSH"] = matchedRows.Sum(c => c.VDTCSH);
                        dtr["TDVCP"] = matchedRows.Sum(c => c.TDVCP);
                        dtr["VKCSH"] = matchedRows.Sum(c => c.VKCSH);
                        dtr["CP"] = matchedRows.Sum(c => c.CP);
                        dtr["CLDGLSP"] = matchedRows.Sum(c => c.CLDGLSP);
                        dtr["CLTGHD"] = matchedRows.Sum(c => c.CLTGHD);
                        dtr["NVDTXDCB"] = matchedRows.Sum(c => c.NVDTXDCB);
                        dtr["CONGMASO"] = row.CONGMASO != "" ? 1 : 0;
                        dtr["STT"] = row.STT;
                        dt.Rows.Add(dtr);
                    }
                    else
                    {
                        // The deferred copy keeps the source amounts. The second pass builds a new
                        // dt row from dtkhong's formula and STT and recomputes every amount.
                        DataRow dtr = dtkhong.NewRow();
                        dtr["CHITIEU"] = row.CHITIEU;
                        dtr["MASO"] = row.MASO;
                        dtr["VDTCSH"] = row.VDTCSH;
                        dtr["TDVCP"] = row.TDVCP;
                        dtr["VKCSH"] = row.VKCSH;
                        dtr["CP"] = row.CP;
                        dtr["CLDGLSP"] = row.CLDGLSP;
                        dtr["CLTGHD"] = row.CLTGHD;
                        dtr["NVDTXDCB"] = row.NVDTXDCB;
                        dtr["CONGMASO"] = row.CONGMASO;
                        dtr["STT"] = row.STT;
                        dtkhong.Rows.Add(dtr);
                    }
                }
                else
                {
                    // With no formula the source amounts are taken as they are, and the flag ends
                    // up 0 because the trimmed formula is empty in this branch.
                    DataRow dtr = dt.NewRow();
                    dtr["CHITIEU"] = row.CHITIEU;
                    dtr["MASO"] = row.MASO;
                    dtr["VDTCSH"] = row.VDTCSH;
                    dtr["TDVCP"] = row.TDVCP;
                    dtr["VKCSH"] = row.VKCSH;
                    dtr["CP"] = row.CP;
                    dtr["CLDGLSP"] = row.CLDGLSP;
                    dtr["CLTGHD"] = row.CLTGHD;
                    dtr["NVDTXDCB"] = row.NVDTXDCB;
                    dtr["CONGMASO"] = row.CONGMASO.Trim() != "" ? 1 : 0;
                    dtr["STT"] = row.STT;
                    dt.Rows.Add(dtr);
                }
               
              
            }
            //dtkhong
            var datarows2 = dtkhong.Rows.Cast<DataRow>().Select(row => new
            {
                CHITIEU = row["CHITIEU"].ToString(),
                MASO = row["MASO"].ToString(),
                VDTCSH = (decimal)row["VDTCSH"],
                TDVCP = (decimal)row["TDVCP"],
                VKCSH = (decimal)row["VKCSH"],
                CP = (decimal)row["CP"],
                CLDGLSP = (decimal)row["CLDGLSP"],
                CLTGHD = (decimal)row["CLTGHD"],
                NVDTXDCB = (decimal)row["NVDTXDCB"],
                CONGMASO = row["CONGMASO"].ToString(),
                STT = (int)row["STT"],
            }).OrderBy(c => c.STT).ToList();
            // Deferred rows are handled in STT order, and each added row is visible to the lookups
            // of later ones, so a total can use another deferred total that has a lower STT.
            foreach (var row in datarows2)
            {
                itemcongmaso = row.CONGMASO;
                DataRow dtr = dt.NewRow();

                List<string> listcongmaso = utility.List(itemcongmaso);
                // A code that matches no row adds nothing, since Sum over an empty list is 0; a
                // code that matches several rows adds all of them.
                decimal vdtcsh = 0, tdvcp = 0, vkcsh = 0, cp = 0, cldglsp = 0, cltghd = 0, nvdtxdcb = 0;
                foreach (var itemcongmaso2 in listcongmaso)
                {
                    // A hyphen marks a code to subtract. Replace turns every hyphen into a space
                    // and Trim removes it, so -20 looks up MASO 20. Example: list 10 and -20 with
                    // VDTCSH 500 and 120 gives 380.
                    if (itemcongmaso2.Trim().Contains('-'))
                    {

                        var matchedRows = dt.Rows.Cast<DataRow>().Where(myRow => myRow["MASO"].ToString().Trim() == itemcongmaso2.Replace('-', ' ').Trim()).Select(myRow => new
                        {
                            VDTCSH = (decimal)myRow["VDTCSH"],
                            TDVCP = (decimal)myRow["TDVCP"],
                            VKCSH = (decimal)myRow["VKCSH"],
                            CP = (decimal)myRow["CP"],
                            CLDGLSP = (decimal)myRow["CLDGLSP"],
                            CLTGHD = (decimal)myRow["CLTGHD"],
                            NVDTXDCB = (decimal)myRow["NVDTXDCB"],
                        }).ToList();
                        vdtcsh -= matchedRows.Sum(c => c.VDTCSH);
                        tdvcp -= matchedRows.Sum(c => c.TDVCP);
                        vkcsh -= matchedRows.Sum(c => c.VKCSH);
                        cp -= matchedRows.Sum(c => c.CP);
                        cldglsp -= matchedRows.Sum(c => c.CLDGLSP);
                        cltghd -= matchedRows.Sum(c => c.CLTGHD);
                        nvdtxdcb -= matchedRows.Sum(c => c.NVDTXDCB);
                    }
                    else
                    {

                        var matchedRows = dt.Rows.Cast<DataRow>().Where(myRow => myRow["MASO"].ToString().Trim() == itemcongmaso2.Trim()).Select(myRow => new
                        {
                            VDTCSH = (decimal)myRow["VDTCSH"],
                            TDVCP = (decimal)myRow["TDVCP"],
                            VKCSH = (decimal)myRow["VKCSH"],
                            CP = (decimal)myRow["CP"],
                            CLDGLSP = (decimal)myRow["CLDGLSP"],
                            CLTGHD = (decimal)myRow["CLTGHD"],
                            NVDTXDCB = (decimal)myRow["NVDTXDCB"],
                        }).ToList();
                        vdtcsh += matchedRows.Sum(c => c.VDTCSH);
                        tdvcp += matchedRows.Sum(c => c.TDVCP);
                        vkcsh += matchedRows.Sum(c => c.VKCSH);
                        cp += matchedRows.Sum(c => c.CP);
                        cldglsp += matchedRows.Sum(c => c.CLDGLSP);
                        cltghd += matchedRows.Sum(c => c.CLTGHD);
                        nvdtxdcb += matchedRows.Sum(c => c.NVDTXDCB);
                    }
                }
                dtr["CHITIEU"] = row.CHITIEU;
                dtr["MASO"] = row.MASO;
                dtr["VDTCSH"] = vdtcsh;
                dtr["TDVCP"] = tdvcp;
                dtr["VKCSH"] = vkcsh;
                dtr["CP"] = cp;
                dtr["CLDGLSP"] = cldglsp;
                dtr["CLTGHD"] = cltghd;
                dtr["NVDTXDCB"] = nvdtxdcb;
                // Each dtkhong row came from the non-blank branch, so this flag follows the first
                // pass's rule and is 1 unless the formula string is empty.
                dtr["CONGMASO"] = row.CONGMASO != "" ? 1 : 0;
                dtr["STT"] = row.STT;
                dt.Rows.Add(dtr);
            }
            // STT is read back as text so that an empty value sorts as 0 instead of failing the
            // conversion. Ordering by STT alone interleaves rows from both passes back into report
            // order.
            var temp2 = dt.Rows.Cast<DataRow>().Select(row => new
            {
                CHITIEU = row["CHITIEU"],
                MASO = row["MASO"],
                VDTCSH = (decimal)row["VDTCSH"],
                TDVCP = (decimal)row["TDVCP"],
                VKCSH = (decimal)row["VKCSH"],
                CP = (decimal)row["CP"],
                CLDGLSP = (decimal)row["CLDGLSP"],
                CLTGHD = (decimal)row["CLTGHD"],
                NVDTXDCB = (decimal)row["NVDTXDCB"],
                CONGMASO = row["CONGMASO"],
                STT = row["STT"].ToString() !="" ? Convert.ToInt32(row["STT"].ToString()):0,
            }).OrderBy(c => c.STT).ToList();

            // The sorted anonymous rows become the returned DataTable through CopyToDataTable2.
            DataTable ketqua = DataSetLinqOperators.CopyToDataTable2(temp2);

            return ketqua;

        }
    
    }
}
