/*
 * Builds a multi-section voucher workbook. PhieuChungTu takes a table of vouchers plus a list of
 * template codes and looks up each code's TKNO and TKCO accounts in DMS_CHUNGTUREPORT. It then
 * calls one helper per requested voucher kind. Each helper reads the voucher IDs in batches of 50,
 * calls a stored procedure through the shared sqlAssistant, reshapes the rows with LINQ and
 * Distinct, and returns its tables in a fixed order. PhieuChungTu registers those tables with
 * FlexCelReport under names such as Data1PT and DataPT. Kinds that were not requested get empty
 * tables with matching columns, section flags are set from row counts, and the report is written
 * to a GUID-named .xls file under pathTemp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;


namespace Daldadex.Reporting
{
    /// <summary>
    /// Holds only the two helper instances below. Every method builds its tables in local
    /// variables, so nothing carries over from one call to the next.
    /// </summary>
    class BC_PhieuChungTu
    {
        /// <summary>
        /// The SQL query and every stored-procedure call in this class go through this one
        /// instance.
        /// </summary>
        SQLAssistant sqlAssistant = new SQLAssistant();
        /// <summary>
        /// Supplies So_chu. Its text result fills each SOBANGCHU column, taking an amount passed as
        /// a double.
        /// </summary>
        Utility utility = new Utility();

        /// <summary>
        /// Each key of IDChungTu1 must be a TB_ChungTu. The value of the first entry the Hashtable
        /// enumerates must be an ArrayList of template codes, and the values of the other entries
        /// are never read. Hashtable enumeration order does not follow insertion order, so any
        /// entry can be the one that supplies the codes. Returns strFilePath, which is assigned
        /// only after fr.Run has written the file.
        /// </summary>
        public string PhieuChungTu(Hashtable IDChungTu1, string pathTemp)
        {
            // Becomes the quoted, comma-separated list used in the SQL IN clause below.
            string strMau = "";
            // Starts as an empty list, so an empty Hashtable leaves no codes to look up and no
            // section requested.
            ArrayList listMau = new ArrayList();
            // Collects every voucher key; the report helpers each receive this same list.
            ArrayList ChungTu = new ArrayList();
            // Counts entries so that only the first one's value is taken as the code list.
            int dem = 0;
            foreach (DictionaryEntry item in IDChungTu1)
            {
                if (dem == 0)
                {
                    // The key is added in both branches, so every voucher in the table is reported
                    // whatever its position in the enumeration.
                    ChungTu.Add((TB_ChungTu)item.Key);
                    // An InvalidCastException is thrown here if this first value is not an
                    // ArrayList; later values are skipped without any cast.
                    listMau = (ArrayList)item.Value;
                }
                else
                {
                    ChungTu.Add((TB_ChungTu)item.Key);

                }
                dem++;


            }

            {
                // Marks the first code so that no leading separator is written.
                int i = 0;
                // Example: the codes ACR01_1 and ACR01_4 give 'ACR01_1','ACR01_4'. An empty list
                // leaves just the two outer quotes, producing IN ('').
                strMau += "'";
                foreach (var Mau in listMau)
                {
                    if (i == 0)
                    {
                        // Trimming and doubling single quotes keeps a code from closing the SQL
                        // string literal early; a code O'K becomes 'O''K'.
                        strMau += Mau.ToString().Trim().Replace("'", "''");
                    }
                    else
                    {
                        // Each later code is prefixed with the closing quote, comma and opening
                        // quote of the next literal.
                        strMau += @"','" + Mau.ToString().Trim().Replace("'", "''");
                    }

                    i++;
                }
                strMau += "'";
            }
            {


                // Reads the TKNO and TKCO account for each requested code. The branches below pick
                // one of the two per voucher kind and pass it to that kind's helper.
                string strFilter = "select  DM.MA,DM.TKNO,DM.TKCO from DMS_CHUNGTUREPORT as DM where DM.MA in (" + strMau + ")";
                // Only the LINQ lookups in the else branch read dt.
                DataTable dt = sqlAssistant.GetDataTable(strFilter);
                {
                    string strFilePath = string.Empty;
                    // A new GUID per call keeps repeated runs from overwriting each other's output
                    // in pathTemp.
                    var sGuid = System.Guid.NewGuid().ToString();
                    // All AddTable and SetValue calls have to come before fr.Run. The report
                    // object is disposed when this using block ends.
                    using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
                    {
                        // One DataSet per voucher kind. The table at index 0 goes to the Data1xx
                        // name and index 1 goes to the Dataxx name; DataSource5 serves the
                        // accounting voucher.
                        DataSet DataSource1 = new DataSet(); DataSet DataSource2 = new DataSet();
                        DataSet DataSource3 = new DataSet(); DataSet DataSource4 = new DataSet();
                        DataSet DataSource5 = new DataSet();


                        // Registers empty tables for all five voucher kinds, builds only the
                        // accounting-voucher data through ChungTuKeToan, and sets every section
                        // flag to its plain name.
                        if (listMau.Count == 0 && listMau.Contains("ACR01_8"))
                        {
                            DataTable Data1_PT = new DataTable();
                            Data1_PT.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data1_PT.Columns.Add("MATK", typeof(string));
                            Data1_PT.Columns.Add("SOTIEN", typeof(string));

                            DataSource1.Tables.Add(Data1_PT);

                            DataTable Data_PT = new DataTable();
                            Data_PT.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data_PT.Columns.Add("HOTEN", typeof(string));
                            Data_PT.Columns.Add("SOCHUNGTU", typeof(string));
                            Data_PT.Columns.Add("DIACHI", typeof(string));
                            Data_PT.Columns.Add("DIENGIAI", typeof(string));
                            Data_PT.Columns.Add("SOTIEN", typeof(decimal));
                            Data_PT.Columns.Add("KEMTHEO", typeof(string));
                            Data_PT.Columns.Add("SOBANGCHU", typeof(string));
                            Data_PT.Columns.Add("DAY", typeof(int));
                            Data_PT.Columns.Add("MONTH", typeof(int));
                            Data_PT.Columns.Add("YEAR", typeof(int));

                            DataSource1.Tables.Add(Data_PT);

                            // Index 0 carries the three columns IDCHUNGTU, MATK and SOTIEN, and
                            // index 1 carries the per-voucher columns. This is the same order
                            // PhieuThu returns.
                            fr.AddTable("Data1PT", DataSource1.Tables[0]);
                            fr.AddTable("DataPT", DataSource1.Tables[1]);

                            DataTable Data1_PC = new DataTable();
                            Data1_PC.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data1_PC.Columns.Add("MATK", typeof(string));
                            Data1_PC.Columns.Add("SOTIEN", typeof(string));

                            DataSource2.Tables.Add(Data1_PC);

                            DataTable Data_PC = new DataTable();
                            Data_PC.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data_PC.Columns.Add("HOTEN", typeof(string));
                            Data_PC.Columns.Add("SOCHUNGTU", typeof(string));
                            Data_PC.Columns.Add("DIACHI", typeof(string));
                            Data_PC.Columns.Add("DIENGIAI", typeof(string));
                            Data_PC.Columns.Add("SOTIEN", typeof(decimal));
                            Data_PC.Columns.Add("KEMTHEO", typeof(string));
                            Data_PC.Columns.Add("SOBANGCHU", typeof(string));
                            Data_PC.Columns.Add("DAY", typeof(int));
                            Data_PC.Columns.Add("MONTH", typeof(int));
                            Data_PC.Columns.Add("YEAR", typeof(int));

                            DataSource2.Tables.Add(Data_PC);
                            fr.AddTable("Data1PC", DataSource2.Tables[0]);
                            fr.AddTable("DataPC", DataSource2.Tables[1]);

                            DataTable Data_UNC = new DataTable();
                            Data_UNC.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data_UNC.Columns.Add("HOTEN", typeof(string));
                            Data_UNC.Columns.Add("SOCHUNGTU", typeof(string));
                            Data_UNC.Columns.Add("DIACHI", typeof(string));
                            Data_UNC.Columns.Add("DIENGIAI", typeof(string));
                            Data_UNC.Columns.Add("SOTIEN", typeof(decimal));
                            Data_UNC.Columns.Add("KEMTHEO", typeof(string));
                            Data_UNC.Columns.Add("SOBANGCHU", typeof(string));
                            Data_UNC.Columns.Add("DAY", typeof(int));
                            Data_UNC.Columns.Add("MONTH", typeof(int));
                            Data_UNC.Columns.Add("YEAR", typeof(int));

                            // The payment-order kind uses a single table, registered directly
                            // without a DataSet.
                            fr.AddTable("DataUNC", Data_UNC);



                            DataTable Data1_PNK = new DataTable();
                            Data1_PNK.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data1_PNK.Columns.Add("MADOITUONG", typeof(string));
                            Data1_PNK.Columns.Add("TENKHO", typeof(string));
                            Data1_PNK.Columns.Add("TAIKHOAN", typeof(string));
                            Data1_PNK.Columns.Add("TAIKHOANDU", typeof(string));
                            Data1_PNK.Columns.Add("TEN", typeof(string));
                            Data1_PNK.Columns.Add("DVT", typeof(string));
                            Data1_PNK.Columns.Add("NGAYGHISO", typeof(DateTime));
                            Data1_PNK.Columns.Add("SOCHUNGTU", typeof(string));
                            Data1_PNK.Columns.Add("HOTEN", typeof(string));
                            Data1_PNK.Columns.Add("DIENGIAI", typeof(string));
                            Data1_PNK.Columns.Add("DIACHI", typeof(string));
                            Data1_PNK.Columns.Add("SOLUONG", typeof(decimal));
                            Data1_PNK.Columns.Add("DONGIA", typeof(decimal));
                            Data1_PNK.Columns.Add("THANHTIEN", typeof(decimal));
                            Data1_PNK.Columns.Add("KEMTHEO", typeof(string));
                            Data1_PNK.Columns.Add("SOHOADON", typeof(string));
                            Data1_PNK.Columns.Add("NGAYHOADON", typeof(string));
                            Data1_PNK.Columns.Add("DONVI", typeof(string));
                            Data1_PNK.Columns.Add("DAY", typeof(int));
                            Data1_PNK.Columns.Add("MONTH", typeof(int));
                            Data1_PNK.Columns.Add("YEAR", typeof(int));


                            // Index 0 holds the per-line columns (MADOITUONG, TEN, DVT, SOLUONG,
                            // DONGIA, THANHTIEN), matching the first table PhieuNhapKho returns.
                            DataSource3.Tables.Add(Data1_PNK);

                            DataTable Data_PNK = new DataTable();
                            Data_PNK.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data_PNK.Columns.Add("TENKHO", typeof(string));
                            Data_PNK.Columns.Add("TAIKHOAN", typeof(string));
                            Data_PNK.Columns.Add("TAIKHOANDU", typeof(string));
                            Data_PNK.Columns.Add("SOCHUNGTU", typeof(string));
                            Data_PNK.Columns.Add("HOTEN", typeof(string));
                            Data_PNK.Columns.Add("DIENGIAI", typeof(string));
                            Data_PNK.Columns.Add("DIACHI", typeof(string));
                            Data_PNK.Columns.Add("KEMTHEO", typeof(string));
                            Data_PNK.Columns.Add("SOHOADON", typeof(string));
                            Data_PNK.Columns.Add("NGAYHOADON", typeof(string));
                            Data_PNK.Columns.Add("DONVI", typeof(string));
                            Data_PNK.Columns.Add("DAY", typeof(string));
                            Data_PNK.Columns.Add("MONTH", typeof(string));
                            Data_PNK.Columns.Add("YEAR", typeof(string));
                            Data_PNK.Columns.Add("SOBANGCHU", typeof(string));

                            // Index 1 holds one row per voucher, with DAY, MONTH and YEAR typed as
                            // strings plus SOBANGCHU, matching PhieuNhapKho's second table.
                            DataSource3.Tables.Add(Data_PNK);
                            fr.AddTable("Data1PNK", DataSource3.Tables[0]);
                            fr.AddTable("DataPNK", DataSource3.Tables[1]);

                            DataTable Data1_PXK = new DataTable();
                            Data1_PXK.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data1_PXK.Columns.Add("MADOITUONG", typeof(string));
                            Data1_PXK.Columns.Add("TENKHO", typeof(string));
                            Data1_PXK.Columns.Add("TAIKHOAN", typeof(string));
                            Data1_PXK.Columns.Add("TAIKHOANDU", typeof(string));
                            Data1_PXK.Columns.Add("TEN", typeof(string));
                            Data1_PXK.Columns.Add("DVT", typeof(string));
                            Data1_PXK.Columns.Add("NGAYGHISO", typeof(DateTime));
                            Data1_PXK.Columns.Add("SOCHUNGTU", typeof(string));
                            Data1_PXK.Columns.Add("HOTEN", typeof(string));
                            Data1_PXK.Columns.Add("DIENGIAI", typeof(string));
                            Data1_PXK.Columns.Add("DIACHI", typeof(string));
                            Data1_PXK.Columns.Add("SOLUONG", typeof(decimal));
                            Data1_PXK.Columns.Add("DONGIA", typeof(decimal));
                            Data1_PXK.Columns.Add("THANHTIEN", typeof(decimal));
                            Data1_PXK.Columns.Add("KEMTHEO", typeof(string));
                            Data1_PXK.Columns.Add("DAY", typeof(int));
                            Data1_PXK.Columns.Add("MONTH", typeof(int));
                            Data1_PXK.Columns.Add("YEAR", typeof(int));


                            DataSource4.Tables.Add(Data1_PXK);

                            DataTable Data_PXK = new DataTable();
                            Data_PXK.Columns.Add("IDCHUNGTU", typeof(Guid));
                            Data_PXK.Columns.Add("TENKHO", typeof(string));
                            Data_PXK.Columns.Add("TAIKHOAN", typeof(string));
                            Data_PXK.Columns.Add("TAIKHOANDU", typeof(string));
                            Data_PXK.Columns.Add("SOCHUNGTU", typeof(string));
                            Data_PXK.Columns.Add("HOTEN", typeof(string));
                            Data_PXK.Columns.Add("DIENGIAI", typeof(string));
                            Data_PXK.Columns.Add("DIACHI", typeof(string));
                            Data_PXK.Columns.Add("KEMTHEO", typeof(string));
                            Data_PXK.Columns.Add("DAY", typeof(string));
                            Data_PXK.Columns.Add("MONTH", typeof(string));
                            Data_PXK.Columns.Add("YEAR", typeof(string));
                            Data_PXK.Columns.Add("SOBANGCHU", typeof(string));

                            DataSource4.Tables.Add(Data_PXK);
                            // Same two-table layout as the stock receipt tables above, without the
                            // SOHOADON, NGAYHOADON and DONVI columns.
                            fr.AddTable("Data1PXK", DataSource4.Tables[0]);
                            fr.AddTable("DataPXK", DataSource4.Tables[1]);


                            // ChungTuKeToan returns line items at index 0 and one header row per
                            // voucher at index 1.
                            DataSource5 = ChungTuKeToan(ChungTu);
                            fr.AddTable("Data1CTKT", DataSource5.Tables[0]);
                            fr.AddTable("DataCTKT", DataSource5.Tables[1]);
                            // Each section flag receives its own name here, so the template sees
                            // every section as active.
                            fr.SetValue("PhieuThu", "PhieuThu");
                            fr.SetValue("PhieuChi", "PhieuChi");
                            fr.SetValue("UyNhiemChi", "UyNhiemChi");
                            fr.SetValue("PhieuNhapKho", "PhieuNhapKho");
                            fr.SetValue("PhieuXuatKho", "PhieuXuatKho");
                            fr.SetValue("ChungTuKeToan", "ChungTuKeToan");


                        }
                        else
                        {
                            //Phiếu thu
                            if (listMau.Contains("ACR01_1"))
                            {
                                // Selects the TKNO of every DMS_CHUNGTUREPORT row whose MA is
                                // ACR01_1.
                                var _listACR01_1 = (from myRow in dt.Rows.Cast<DataRow>()
                                                    where myRow["MA"].ToString() == "ACR01_1"
                                                    select new { TKNO = myRow["TKNO"].ToString() }).ToList();
                                // Stays empty when no row matched, and that empty account is still
                                // passed to PhieuThu.
                                String _tkno = "";
                                foreach (var item in _listACR01_1)
                                {
                                    // Overwrites on each match, so when several rows share the
                                    // code, the last one in dt order wins.
                                    _tkno = item.TKNO;
                                }
                                // The helper receives the whole voucher list together with the
                                // single chosen account.
                                DataSource1 = PhieuThu(ChungTu, _tkno, pathTemp);

                                fr.AddTable("Data1PT", DataSource1.Tables[0]);
                                fr.AddTable("DataPT", DataSource1.Tables[1]);
                            }
                            else
                            {
                                // Not requested: an empty table pair with the same column names as
                                // PhieuThu's output, so Data1PT and DataPT are still registered.
                                DataTable Data1_PT = new DataTable();
                                Data1_PT.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data1_PT.Columns.Add("MATK", typeof(string));
                                Data1_PT.Columns.Add("SOTIEN", typeof(string));

                                DataSource1.Tables.Add(Data1_PT);

                                DataTable Data_PT = new DataTable();
                                Data_PT.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data_PT.Columns.Add("HOTEN", typeof(string));
                                Data_PT.Columns.Add("SOCHUNGTU", typeof(string));
                                Data_PT.Columns.Add("DIACHI", typeof(string));
                                Data_PT.Columns.Add("DIENGIAI", typeof(string));
                                Data_PT.Columns.Add("SOTIEN", typeof(decimal));
                                Data_PT.Columns.Add("KEMTHEO", typeof(string));
                                Data_PT.Columns.Add("SOBANGCHU", typeof(string));
                                Data_PT.Columns.Add("DAY", typeof(int));
                                Data_PT.Columns.Add("MONTH", typeof(int));
                                Data_PT.Columns.Add("YEAR", typeof(int));

                                DataSource1.Tables.Add(Data_PT);

                                fr.AddTable("Data1PT", DataSource1.Tables[0]);
                                fr.AddTable("DataPT", DataSource1.Tables[1]);
                            }

                            ///Phieu chi
                            if (listMau.Contains("ACR01_2"))
                            {
                                // Payment vouchers take TKCO rather than TKNO; as with receipts,
                                // the last matching row wins.
                                var _listACR01_2 = (from myRow in dt.Rows.Cast<DataRow>()
                                                    where myRow["MA"].ToString() == "ACR01_2"
                                                    select new { TKCO = myRow["TKCO"].ToString() }).ToList();
                                String _tkCo = "";
                                foreach (var item in _listACR01_2)
                                {
                                    _tkCo = item.TKCO;
                                }
                                // PhieuChi returns the same two-table layout as PhieuThu: account
                                // breakdown at index 0, per-voucher rows at index 1.
                                DataSource2 = PhieuChi(ChungTu, _tkCo, pathTemp);
                                fr.AddTable("Data1PC", DataSource2.Tables[0]);
                                fr.AddTable("DataPC", DataSource2.Tables[1]);
                            }
                            else
                            {
                                // Not requested: empty tables with PhieuChi's column names keep
                                // Data1PC and DataPC defined.
                                DataTable Data1_PC = new DataTable();
                                Data1_PC.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data1_PC.Columns.Add("MATK", typeof(string));
                                Data1_PC.Columns.Add("SOTIEN", typeof(string));

                                DataSource2.Tables.Add(Data1_PC);

                                DataTable Data_PC = new DataTable();
                                Data_PC.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data_PC.Columns.Add("HOTEN", typeof(string));
                                Data_PC.Columns.Add("SOCHUNGTU", typeof(string));
                                Data_PC.Columns.Add("DIACHI", typeof(string));
                                Data_PC.Columns.Add("DIENGIAI", typeof(string));
                                Data_PC.Columns.Add("SOTIEN", typeof(decimal));
                                Data_PC.Columns.Add("KEMTHEO", typeof(string));
                                Data_PC.Columns.Add("SOBANGCHU", typeof(string));
                                Data_PC.Columns.Add("DAY", typeof(int));
                                Data_PC.Columns.Add("MONTH", typeof(int));
                                Data_PC.Columns.Add("YEAR", typeof(int));
                                DataSource2.Tables.Add(Data_PC);
                                fr.AddTable("Data1PC", DataSource2.Tables[0]);
                                fr.AddTable("DataPC", DataSource2.Tables[1]);
                            }
                            // Uy nhiep chi
                            DataTable Data_UNC = new DataTable();
                            if (listMau.Contains("ACR01_3"))
                            {
                                // Payment orders also take TKCO, keeping the last matching row.
                                var _listACR01_3 = (from myRow in dt.Rows.Cast<DataRow>()
                                                    where myRow["MA"].ToString() == "ACR01_3"
                                                    select new { TKCO = myRow["TKCO"].ToString() }).ToList();
                                String _tkCo = "";
                                foreach (var item in _listACR01_3)
                                {
                                    _tkCo = item.TKCO;
                                }
                                // Replaces the empty placeholder, so the later row count reflects
                                // the payment orders actually returned.
                                Data_UNC = UyNhiemChi(ChungTu, _tkCo, pathTemp);

                                fr.AddTable("DataUNC", Data_UNC);
                            }
                            else
                            {
                                // Fallback with the same columns UyNhiemChi produces, registered
                                // as DataUNC in place of the empty placeholder.
                                DataTable Data1_UNC = new DataTable();
                                Data1_UNC.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data1_UNC.Columns.Add("HOTEN", typeof(string));
                                Data1_UNC.Columns.Add("SOCHUNGTU", typeof(string));
                                Data1_UNC.Columns.Add("DIACHI", typeof(string));
                                Data1_UNC.Columns.Add("DIENGIAI", typeof(string));
                                Data1_UNC.Columns.Add("SOTIEN", typeof(decimal));
                                Data1_UNC.Columns.Add("KEMTHEO", typeof(string));
                                Data1_UNC.Columns.Add("SOBANGCHU", typeof(string));
                                Data1_UNC.Columns.Add("DAY", typeof(int));
                                Data1_UNC.Columns.Add("MONTH", typeof(int));
                                Data1_UNC.Columns.Add("YEAR", typeof(int));


                                fr.AddTable("DataUNC", Data1_UNC);
                            }
                            //Phiếu nhập kho

                            if (listMau.Contains("ACR01_4"))
                            {
                                // Stock receipts take TKNO from the ACR01_4 row.
                                var _listACR01_4 = (from myRow in dt.Rows.Cast<DataRow>()
                                                    where myRow["MA"].ToString() == "ACR01_4"
                                                    select new { TKNO = myRow["TKNO"].ToString() }).ToList();
                                String _tkNo = "";
                                foreach (var item in _listACR01_4)
                                {
                                    _tkNo = item.TKNO;
                                }
                                // Unlike the cash helpers, this one takes no pathTemp argument.
                                DataSource3 = PhieuNhapKho(ChungTu, _tkNo);

                                fr.AddTable("Data1PNK", DataSource3.Tables[0]);
                                fr.AddTable("DataPNK", DataSource3.Tables[1]);
                            }
                            else
                            {
                                // Not requested: empty line and summary tables with the same
                                // columns PhieuNhapKho would return.
                                DataTable Data1_PNK = new DataTable();
                                Data1_PNK.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data1_PNK.Columns.Add("MADOITUONG", typeof(string));
                                Data1_PNK.Columns.Add("TENKHO", typeof(string));
                                Data1_PNK.Columns.Add("TAIKHOAN", typeof(string));
                                Data1_PNK.Columns.Add("TAIKHOANDU", typeof(string));
                                Data1_PNK.Columns.Add("TEN", typeof(string));
                                Data1_PNK.Columns.Add("DVT", typeof(string));
                                Data1_PNK.Columns.Add("NGAYGHISO", typeof(DateTime));
                                Data1_PNK.Columns.Add("SOCHUNGTU", typeof(string));
                                Data1_PNK.Columns.Add("HOTEN", typeof(string));
                                Data1_PNK.Columns.Add("DIENGIAI", typeof(string));
                                Data1_PNK.Columns.Add("DIACHI", typeof(string));
                                Data1_PNK.Columns.Add("SOLUONG", typeof(decimal));
                                Data1_PNK.Columns.Add("DONGIA", typeof(decimal));
                                Data1_PNK.Columns.Add("THANHTIEN", typeof(decimal));
                                Data1_PNK.Columns.Add("KEMTHEO", typeof(string));
                                Data1_PNK.Columns.Add("SOHOADON", typeof(string));
                                Data1_PNK.Columns.Add("NGAYHOADON", typeof(string));
                                Data1_PNK.Columns.Add("DONVI", typeof(string));
                                Data1_PNK.Columns.Add("DAY", typeof(int));
                                Data1_PNK.Columns.Add("MONTH", typeof(int));
                                Data1_PNK.Columns.Add("YEAR", typeof(int));


                                DataSource3.Tables.Add(Data1_PNK);

                                DataTable Data_PNK = new DataTable();
                                Data_PNK.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data_PNK.Columns.Add("TENKHO", typeof(string));
                                Data_PNK.Columns.Add("TAIKHOAN", typeof(string));
                                Data_PNK.Columns.Add("TAIKHOANDU", typeof(string));
                                Data_PNK.Columns.Add("SOCHUNGTU", typeof(string));
                                Data_PNK.Columns.Add("HOTEN", typeof(string));
                                Data_PNK.Columns.Add("DIENGIAI", typeof(string));
                                Data_PNK.Columns.Add("DIACHI", typeof(string));
                                Data_PNK.Columns.Add("KEMTHEO", typeof(string));
                                Data_PNK.Columns.Add("SOHOADON", typeof(string));
                                Data_PNK.Columns.Add("NGAYHOADON", typeof(string));
                                Data_PNK.Columns.Add("DONVI", typeof(string));
                                Data_PNK.Columns.Add("DAY", typeof(string));
                                Data_PNK.Columns.Add("MONTH", typeof(string));
                                Data_PNK.Columns.Add("YEAR", typeof(string));
                                Data_PNK.Columns.Add("SOBANGCHU", typeof(string));

                                DataSource3.Tables.Add(Data_PNK);
                                fr.AddTable("Data1PNK", DataSource3.Tables[0]);
                                fr.AddTable("DataPNK", DataSource3.Tables[1]);
                            }

                            //phieu xuat kho
                            if (listMau.Contains("ACR01_5"))
                            {
                                // Goods issues filter on the credit account (TKCO).
                                var _listACR01_5 = (from myRow in dt.Rows.Cast<DataRow>()
                                                    where myRow["MA"].ToString() == "ACR01_5"
                                                    select new { TKCO = myRow["TKCO"].ToString() }).ToList();
                                // Stays empty if no ACR01_5 row exists; otherwise it ends up
                                // holding the last matching TKCO.
                                String _tkCo = "";
                                foreach (var item in _listACR01_5)
                                {
                                    _tkCo = item.TKCO;
                                }
                                // PhieuXuatKho returns line rows at index 0 and per-voucher
                                // summary rows at index 1.
                                DataSource4 = PhieuXuatKho(ChungTu, _tkCo);

                                fr.AddTable("Data1PXK", DataSource4.Tables[0]);
                                fr.AddTable("DataPXK", DataSource4.Tables[1]);
                            }
                            else
                            {
                                // Not requested: empty tables matching PhieuXuatKho's columns keep
                                // Data1PXK and DataPXK defined.
                                DataTable Data1_PXK = new DataTable();
                                Data1_PXK.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data1_PXK.Columns.Add("MADOITUONG", typeof(string));
                                Data1_PXK.Columns.Add("TENKHO", typeof(string));
                                Data1_PXK.Columns.Add("TAIKHOAN", typeof(string));
                                Data1_PXK.Columns.Add("TAIKHOANDU", typeof(string));
                                Data1_PXK.Columns.Add("TEN", typeof(string));
                                Data1_PXK.Columns.Add("DVT", typeof(string));
                                Data1_PXK.Columns.Add("NGAYGHISO", typeof(DateTime));
                                Data1_PXK.Columns.Add("SOCHUNGTU", typeof(string));
                                Data1_PXK.Columns.Add("HOTEN", typeof(string));
                                Data1_PXK.Columns.Add("DIENGIAI", typeof(string));
                                Data1_PXK.Columns.Add("DIACHI", typeof(string));
                                Data1_PXK.Columns.Add("SOLUONG", typeof(decimal));
                                Data1_PXK.Columns.Add("DONGIA", typeof(decimal));
                                Data1_PXK.Columns.Add("THANHTIEN", typeof(decimal));
                                Data1_PXK.Columns.Add("KEMTHEO", typeof(string));
                                Data1_PXK.Columns.Add("DAY", typeof(int));
                                Data1_PXK.Columns.Add("MONTH", typeof(int));
                                Data1_PXK.Columns.Add("YEAR", typeof(int));


                                DataSource4.Tables.Add(Data1_PXK);

                                DataTable Data_PXK = new DataTable();
                                Data_PXK.Columns.Add("IDCHUNGTU", typeof(Guid));
                                Data_PXK.Columns.Add("TENKHO", typeof(string));
                                Data_PXK.Columns.Add("TAIKHOAN", typeof(string));
                                Data_PXK.Columns.Add("TAIKHOANDU", typeof(string));
                                Data_PXK.Columns.Add("SOCHUNGTU", typeof(string));
                                Data_PXK.Columns.Add("HOTEN", typeof(string));
                                Data_PXK.Columns.Add("DIENGIAI", typeof(string));
                                Data_PXK.Columns.Add("DIACHI", typeof(string));
                                Data_PXK.Columns.Add("KEMTHEO", typeof(string));
                                Data_PXK.Columns.Add("DAY", typeof(string));
                                Data_PXK.Columns.Add("MONTH", typeof(string));
                                Data_PXK.Columns.Add("YEAR", typeof(string));
                                Data_PXK.Columns.Add("SOBANGCHU", typeof(string));

                                DataSource4.Tables.Add(Data_PXK);
                                fr.AddTable("Data1PXK", DataSource4.Tables[0]);
                                fr.AddTable("DataPXK", DataSource4.Tables[1]);

                            }
                            // Company details come from DaldadexStatic.Company: DonViTien fills
                            // DonViTinh, DiaChi fills DiaChi and TenCongTy fills DonVi.
                            fr.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                            fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                            fr.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);

                            // The regulation caption depends on DaldadexStatic.QD. Any value other
                            // than the two handled ones sets an empty string, so the QuyetDinh
                            // placeholder is always assigned.
                            if (DaldadexStatic.QD == QD.QD_48)
                            {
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
                            {
                                // Checks index 1 of each voucher DataSet (the per-voucher table)
                                // and Data_UNC. Example: receipts returned three vouchers and
                                // nothing else returned rows. PhieuThu then keeps its plain name,
                                // the other four flags get the x_ prefix, and the accounting
                                // voucher gets empty tables flagged x_ChungTuKeToan.
                                if (DataSource1.Tables[1].Rows.Count > 0 || DataSource2.Tables[1].Rows.Count > 0 || Data_UNC.Rows.Count > 0 || DataSource3.Tables[1].Rows.Count > 0 || DataSource4.Tables[1].Rows.Count > 0)
                                {
                                    // Each flag is its plain name when its table has rows and
                                    // carries the x_ prefix when it has none.
                                    if (DataSource1.Tables[1].Rows.Count > 0)
                                    {
                                        fr.SetValue("PhieuThu", "PhieuThu");
                                    }
                                    else
                                    {
                                        fr.SetValue("PhieuThu", "x_PhieuThu");
                                    }
                                    if (DataSource2.Tables[1].Rows.Count > 0)
                                    {
                                        fr.SetValue("PhieuChi", "PhieuChi");
                                    }
                                    else
                                    {
                                        fr.SetValue("PhieuChi", "x_PhieuChi");

                                    }
                                    // Reads Data_UNC rather than the registered fallback. An
                                    // unrequested payment order therefore counts as zero rows.
                                    if (Data_UNC.Rows.Count > 0)
                                    {
                                        fr.SetValue("UyNhiemChi", "UyNhiemChi");
                                    }
                                    else
                                    {
                                        fr.SetValue("UyNhiemChi", "x_UyNhiemChi");

                                    }
                                    if (DataSource3.Tables[1].Rows.Count > 0)
                                    {
                                        fr.SetValue("PhieuNhapKho", "PhieuNhapKho");
                                    }
                                    else
                                    {
                                        fr.SetValue("PhieuNhapKho", "x_PhieuNhapKho");
                                    }
                                    if (DataSource4.Tables[1].Rows.Count > 0)
                                    {
                                        fr.SetValue("PhieuXuatKho", "PhieuXuatKho");
                                    }
                                    else
                                    {
                                        fr.SetValue("PhieuXuatKho", "x_PhieuXuatKho");
                                    }
                                    // Once any voucher kind has rows, the accounting voucher is
                                    // not queried. These empty tables keep Data1CTKT and DataCTKT
                                    // registered.
                                    DataTable Data1_CTKT = new DataTable();
                                    Data1_CTKT.Columns.Add("IDCHUNGTU", typeof(Guid));
                                    Data1_CTKT.Columns.Add("SOCHUNGTU", typeof(string));
                                    Data1_CTKT.Columns.Add("HOTEN", typeof(string));
                                    Data1_CTKT.Columns.Add("DIENGIAI", typeof(string));
                                    Data1_CTKT.Columns.Add("KEMTHEO", typeof(string));
                                    Data1_CTKT.Columns.Add("DAY", typeof(string));
                                    Data1_CTKT.Columns.Add("MONTH", typeof(string));
                                    Data1_CTKT.Columns.Add("YEAR", typeof(string));
                                    Data1_CTKT.Columns.Add("SOBANGCHU", typeof(string));
                                    Data1_CTKT.Columns.Add("TONGTIEN", typeof(decimal));

                                    DataTable Data_CTKT = new DataTable();
                                    Data_CTKT.Columns.Add("IDCHUNGTU", typeof(Guid));
                                    Data_CTKT.Columns.Add("MATAIKHOANNO", typeof(string));
                                    Data_CTKT.Columns.Add("MATAIKHOANCO", typeof(string));
                                    Data_CTKT.Columns.Add("TENTAIKHOAN", typeof(string));
                                    Data_CTKT.Columns.Add("SOTIEN", typeof(decimal));

                                    // Adding Data_CTKT first puts the account-column schema at
                                    // index 0 (Data1CTKT) and the header schema at index 1
                                    // (DataCTKT), the same order ChungTuKeToan returns.
                                    DataSource5.Tables.Add(Data_CTKT);
                                    DataSource5.Tables.Add(Data1_CTKT);

                                    fr.AddTable("Data1CTKT", DataSource5.Tables[0]);
                                    fr.AddTable("DataCTKT", DataSource5.Tables[1]);
                                    fr.SetValue("ChungTuKeToan", "x_ChungTuKeToan");

                                }
                                else
                                {
                                    // No voucher kind produced rows, including the case where none
                                    // was requested. The accounting voucher is then built for
                                    // every voucher in ChungTu and is the only section left
                                    // unprefixed.
                                    DataSource5 = ChungTuKeToan(ChungTu);

                                    fr.AddTable("Data1CTKT", DataSource5.Tables[0]);
                                    fr.AddTable("DataCTKT", DataSource5.Tables[1]);
                                    fr.SetValue("PhieuThu", "x_PhieuThu");
                                    fr.SetValue("PhieuChi", "x_PhieuChi");
                                    fr.SetValue("UyNhiemChi", "x_UyNhiemChi");
                                    fr.SetValue("PhieuNhapKho", "x_PhieuNhapKho");
                                    fr.SetValue("PhieuXuatKho", "x_PhieuXuatKho");
                                    fr.SetValue("ChungTuKeToan", "ChungTuKeToan");

                                }
                            }
                            // The template is read from DaldadexStatic.pathTemplate. The output
                            // path joins pathTemp, a backslash and the GUID; for example pathTemp
                            // C:\tmp gives C:\tmp\<guid>.xls.
                            fr.Run(DaldadexStatic.pathTemplate + "Reports_PhieuChungTu.xlsx", pathTemp + "\\" + sGuid + ".xls");
                            // Assigned only after Run returns. If Run throws, the exception leaves
                            // the method and no path is returned.
                            strFilePath = pathTemp + "\\" + sGuid + ".xls";
                        }

                        return strFilePath;
                    }


                }
            }
        }

        /// <summary>
        /// Builds receipt data. Index 0 holds the account rows from REPORTS_PHIEUCT_TKDU, and index
        /// 1 holds one row per distinct voucher record from REPORTS_PHIEUTHU. listma is the account
        /// passed to both procedures. PhieuChi mirrors this method but passes -1 instead of 1 to
        /// the second procedure.
        /// </summary>
        public DataSet PhieuThu(ArrayList IDChungTu, string listma, string pathTemp)
        {
            DataSet _listDataset = new DataSet();
            using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
            {


                // Vouchers are sent 50 at a time. Example: 120 vouchers give batches of 50, 50 and
                // 20. The fourth pass finds nothing and ends the loop, so the procedures run three
                // times each.
                int numberIteration = 50;
                int i = 0;

                string strIDChungTu = "";
                DataTable _tablemau = new DataTable();

                DataTable _tableHoanThien = new DataTable();

                while (true)
                {
                    // Re-enumerates the whole ArrayList on every pass and skips the batches
                    // already sent. The cast throws InvalidCastException if any item is not a
                    // TB_ChungTu.
                    List<Guid> lstIDChungTu = IDChungTu.Cast<TB_ChungTu>().Select(a => a.IDChungTu).Skip(i).Take(numberIteration).ToList<Guid>();

                    // An empty batch means every ID has been sent. An empty IDChungTu stops the
                    // loop on the first pass, before any table gets columns.
                    if (lstIDChungTu == null || lstIDChungTu.Count() == 0) break;
                    int ii = 1;
                    strIDChungTu = "";
                    foreach (Guid id in lstIDChungTu)
                    {

                        // The first ID gets no comma. Three IDs A, B and C become the ToFireBird
                        // forms of A,B,C joined by commas.
                        if (ii == 1)
                        {
                            strIDChungTu += id.ToFireBird();
                        }
                        else
                        {
                            strIDChungTu = strIDChungTu + "," + id.ToFireBird();
                        }
                        ii++;
                    }

                    // Receives the comma-joined ID list and the account, and returns the voucher
                    // rows for this batch.
                    DataTable _table = sqlAssistant.storeTableParameterGuid("REPORTS_PHIEUTHU", "Data", strIDChungTu, listma);
                    // SOTIEN goes to a string and back to decimal under the current culture. The
                    // {0:0,0} format then groups thousands and forces at least two digits: 1234567
                    // gives 1,234,567 under a comma-grouping culture, and 5 gives 05. A DBNull
                    // amount or posting date becomes an empty string, and the conversion throws
                    // FormatException. Distinct compares all eleven properties, so identical
                    // procedure rows collapse into one.
                    var result = (from myRow in _table.Rows.Cast<DataRow>()
                                  select new { IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], HOTEN = myRow["HOTEN"].ToString(), SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), DIACHI = myRow["DIACHI"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), SOTIEN = string.Format("{0:0,0}", Convert.ToDecimal(myRow["SOTIEN"].ToString())), KEMTHEO = myRow["KEMTHEO"].ToString(), SOBANGCHU = utility.So_chu(Convert.ToDouble(myRow["SOTIEN"].ToString())), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year }).Distinct().ToList();
                    DataTable _table1 = DataSetLinqOperators.CopyToDataTable2(result);
                    // The first merge into the schema-less table adds the columns of _table1, and
                    // later batches add their rows to it.
                    _tableHoanThien.Merge(_table1);


                    // Built only from vouchers the first procedure returned, so IDs it did not
                    // return are not sent on. A voucher with several distinct rows appears several
                    // times in this list.
                    string strIDChungTusp = "";
                    int i1 = 1;
                    foreach (var a in result)
                    {

                        if (i1 == 1)
                        {
                            strIDChungTusp += a.IDCHUNGTU.ToFireBird();
                        }
                        else
                        {
                            strIDChungTusp = strIDChungTusp + "," + a.IDCHUNGTU.ToFireBird();
                        }
                        i1++;
                    }

                    // The account and the value 1 go to the same procedure PhieuChi calls with -1;
                    // this argument is the only difference between the two calls.
                    var _sp_Result = sqlAssistant.storeTableParameterListTKDU("REPORTS_PHIEUCT_TKDU", "Data", strIDChungTusp, listma, 1);
                    _tablemau.Merge(_sp_Result);
                    // Advances the Skip offset by a full batch, keeping it in step with the Take
                    // size.
                    i = i + numberIteration;
                }

                // With no account rows, a table with IDCHUNGTU, MATK and SOTIEN still occupies
                // index 0. Index 1 is always _tableHoanThien, even if it has no rows.
                if (_tablemau.Rows.Count == 0)
                {
                    DataTable Data1_PT = new DataTable();
                    Data1_PT.Columns.Add("IDCHUNGTU", typeof(Guid));
                    Data1_PT.Columns.Add("MATK", typeof(string));
                    Data1_PT.Columns.Add("SOTIEN", typeof(string));

                    _listDataset.Tables.Add(Data1_PT);
                    _listDataset.Tables.Add(_tableHoanThien);
                }
                else
                {
                    _listDataset.Tables.Add(_tablemau);
                    _listDataset.Tables.Add(_tableHoanThien);
                }
                return _listDataset;
            }
        }

        /// <summary>
        /// Builds payment-voucher data in the same two-table layout as PhieuThu: account rows at
        /// index 0 and per-voucher rows at index 1. It reads REPORTS_PHIEUCHI and passes -1 to
        /// REPORTS_PHIEUCT_TKDU.
        /// </summary>
        public DataSet PhieuChi(ArrayList IDChungTu, string listma, string pathTemp)
        {
            DataSet _listDataset = new DataSet();
            using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
            {
                int numberIteration = 50;
                int i = 0;

                string strIDChungTu = "";
                DataTable _tablemau = new DataTable();

                DataTable _tableHoanThien = new DataTable();

                while (true)
                {
                    // Same batching as PhieuThu: up to 50 IDs per pass, ending when a pass returns
                    // none.
                    List<Guid> lstIDChungTu = IDChungTu.Cast<TB_ChungTu>().Select(a => a.IDChungTu).Skip(i).Take(numberIteration).ToList<Guid>();

                    if (lstIDChungTu == null || lstIDChungTu.Count() == 0) break;
                    int ii = 1;
                    strIDChungTu = "";
                    foreach (Guid id in lstIDChungTu)
                    {

                        if (ii == 1)
                        {
                            strIDChungTu += id.ToFireBird();
                        }
                        else
                        {
                            strIDChungTu = strIDChungTu + "," + id.ToFireBird();
                        }
                        ii++;
                    }

                    // Returns this batch's payment rows for the given account.
                    DataTable _table = sqlAssistant.storeTableParameterGuid("REPORTS_PHIEUCHI", "Data", strIDChungTu, listma);

                    // Same projection and formatting rules as PhieuThu, including the two-digit
                    // minimum on SOTIEN and the FormatException on an empty date or amount.
                    var result = (from myRow in _table.Rows.Cast<DataRow>()
                                  select new { IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], HOTEN = myRow["HOTEN"].ToString(), SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), DIACHI = myRow["DIACHI"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), SOTIEN = string.Format("{0:0,0}", Convert.ToDecimal(myRow["SOTIEN"].ToString())), KEMTHEO = myRow["KEMTHEO"].ToString(), SOBANGCHU = utility.So_chu(Convert.ToDouble(myRow["SOTIEN"].ToString())), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year }).Distinct().ToList();
                    DataTable _table1 = DataSetLinqOperators.CopyToDataTable2(result);
                    _tableHoanThien.Merge(_table1);


                    string strIDChungTusp = "";
                    int i1 = 1;

                    // Lists only the vouchers returned above, one entry per distinct row.
                    foreach (var a in result)
                    {

                        if (i1 == 1)
                        {
                            strIDChungTusp += a.IDCHUNGTU.ToFireBird();
                        }
                        else
                        {
                            strIDChungTusp = strIDChungTusp + "," + a.IDCHUNGTU.ToFireBird();
                        }
                        i1++;
                    }


                    // The -1 argument is what sets this call apart from the receipt version.
                    var _sp_Result = sqlAssistant.storeTableParameterListTKDU("REPORTS_PHIEUCT_TKDU", "Data", strIDChungTusp, listma, -1);
                    _tablemau.Merge(_sp_Result);
                    i = i + numberIteration;
                }

                // Keeps index 0 shaped as IDCHUNGTU, MATK, SOTIEN even when the account procedure
                // returned nothing.
                if (_tablemau.Rows.Count == 0)
                {
                    DataTable Data1_PT = new DataTable();
                    Data1_PT.Columns.Add("IDCHUNGTU", typeof(Guid));
                    Data1_PT.Columns.Add("MATK", typeof(string));
                    Data1_PT.Columns.Add("SOTIEN", typeof(string));

                    _listDataset.Tables.Add(Data1_PT);
                    _listDataset.Tables.Add(_tableHoanThien);
                }
                else
                {
                    _listDataset.Tables.Add(_tablemau);
                    _listDataset.Tables.Add(_tableHoanThien);
                }
                return _listDataset;
            }
        }

        /// <summary>
        /// Builds payment-order rows from REPORTS_UYNHIEMCHI as a single table, without the KEMTHEO
        /// field or the account breakdown. An empty IDChungTu returns a table with no columns.
        /// </summary>
        public DataTable UyNhiemChi(ArrayList IDChungTu, string listma, string pathTemp)
        {
            DataTable _tableHoanThien = new DataTable();
            using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
            {
                int numberIteration = 50;
                int i = 0;

                string strIDChungTu = "";



                while (true)
                {
                    // Batches of up to 50 IDs, as in the other helpers.
                    List<Guid> lstIDChungTu = IDChungTu.Cast<TB_ChungTu>().Select(a => a.IDChungTu).Skip(i).Take(numberIteration).ToList<Guid>();

                    if (lstIDChungTu == null || lstIDChungTu.Count() == 0) break;
                    int ii = 1;
                    strIDChungTu = "";
                    foreach (Guid id in lstIDChungTu)
                    {

                        if (ii == 1)
                        {
                            strIDChungTu += id.ToFireBird();
                        }
                        else
                        {
                            strIDChungTu = strIDChungTu + "," + id.ToFireBird();
                        }
                        ii++;
                    }

                    // Only this one procedure is called per batch; no second account query
                    // follows.
                    DataTable _table = sqlAssistant.storeTableParameterGuid("REPORTS_UYNHIEMCHI", "Data", strIDChungTu, listma);

                    // Ten properties, formatted as in PhieuThu; Distinct collapses identical rows.
                    var result = (from myRow in _table.Rows.Cast<DataRow>()
                                  select new { IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], HOTEN = myRow["HOTEN"].ToString(), SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), DIACHI = myRow["DIACHI"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), SOTIEN = string.Format("{0:0,0}", Convert.ToDecimal(myRow["SOTIEN"].ToString())), SOBANGCHU = utility.So_chu(Convert.ToDouble(myRow["SOTIEN"].ToString())), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year }).Distinct().ToList();
                    DataTable _table1 = DataSetLinqOperators.CopyToDataTable2(result);
                    // Each batch's rows are added to the accumulated table, which takes its
                    // columns from the first batch.
                    _tableHoanThien.Merge(_table1);
                    i = i + numberIteration;
                }

            }
            return _tableHoanThien;

        }

        /// <summary>
        /// Builds stock-receipt data. Index 0 holds one row per distinct line, and index 1 holds
        /// one summary row per voucher header with SOBANGCHU taken from the line total. It calls
        /// REPORTS_PHIEUNHAPXUATKHO1 with 1, and PhieuXuatKho calls the same procedure with -1.
        /// </summary>
        public DataSet PhieuNhapKho(ArrayList IDChungTu, string listma)
        {
            DataSet _listDataset = new DataSet();
            using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
            {
                int numberIteration = 50;
                int i = 0;

                string strIDChungTu = "";
                DataTable _tablemau = new DataTable();

                DataTable _tableHoanThien = new DataTable();
                while (true)
                {
                    // Up to 50 IDs per pass, ending on the first empty batch.
                    List<Guid> lstIDChungTu = IDChungTu.Cast<TB_ChungTu>().Select(a => a.IDChungTu).Skip(i).Take(numberIteration).ToList<Guid>();

                    if (lstIDChungTu == null || lstIDChungTu.Count() == 0) break;
                    int ii = 1;
                    strIDChungTu = "";
                    foreach (Guid id in lstIDChungTu)
                    {

                        if (ii == 1)
                        {
                            strIDChungTu += id.ToFireBird();
                        }
                        else
                        {
                            strIDChungTu = strIDChungTu + "," + id.ToFireBird();
                        }
                        ii++;
                    }

                    // Sends the batch IDs, the account and the value 1 to the procedure shared
                    // with stock issues.
                    DataTable _table = sqlAssistant.storeTableParameterListTKDU("REPORTS_PHIEUNHAPXUATKHO1", "Data", strIDChungTu, listma, 1);

                    // Including the line ID keeps two lines with otherwise equal values as
                    // separate rows through Distinct. The (decimal) casts need decimal columns and
                    // throw InvalidCastException on DBNull. An empty NGAYHOADON stays empty;
                    // otherwise it becomes a short date in the current culture. NGAYGHISO is kept
                    // as the raw field value.
                    var result = (from myRow in _table.Rows.Cast<DataRow>()
                                  select new { ID = (Guid)myRow["ID"], IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], MADOITUONG = myRow["MADOITUONG"].ToString(), TENKHO = myRow["TENKHO"].ToString(), TAIKHOAN = myRow["TAIKHOAN"].ToString(), TAIKHOANDU = myRow["TAIKHOANDU"].ToString(), TEN = myRow["TEN"].ToString(), DVT = myRow["DVT"].ToString(), NGAYGHISO = myRow["NGAYGHISO"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), DIACHI = myRow["DIACHI"].ToString(), SOLUONG = (decimal)myRow["SOLUONG"], DONGIA = (decimal)myRow["DONGIA"], THANHTIEN = (decimal)myRow["THANHTIEN"], KEMTHEO = myRow["KEMTHEO"].ToString(), SOHOADON = myRow["SOHOADON"].ToString(), NGAYHOADON = myRow["NGAYHOADON"].ToString() != null && myRow["NGAYHOADON"].ToString() != "" ? Convert.ToDateTime(myRow["NGAYHOADON"].ToString()).ToShortDateString() : "", DONVI = myRow["DONVI"].ToString(), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year }).Distinct().ToList();

                    DataTable _table1 = DataSetLinqOperators.CopyToDataTable2(result);
                    _tableHoanThien.Merge(_table1);

                    // Lines that differ in any of these fifteen fields split into separate summary
                    // rows. Example: a voucher with two lines on contra account X totalling 300000
                    // and one line on Y of 50000 yields two rows, one for each total.
                    var _nhomChungTu = result.GroupBy(a => new { a.IDCHUNGTU, a.TENKHO, a.TAIKHOAN, a.TAIKHOANDU, a.SOCHUNGTU, a.HOTEN, a.DIENGIAI, a.DIACHI, a.KEMTHEO, a.SOHOADON, a.NGAYHOADON, a.DONVI, a.DAY, a.MONTH, a.YEAR });
                    // THANHTIEN is summed as double before So_chu, so amounts with more than about
                    // fifteen significant digits lose precision.
                    var result1 = _nhomChungTu.Select(g => new { g.Key.IDCHUNGTU, g.Key.TENKHO, g.Key.TAIKHOAN, g.Key.TAIKHOANDU, g.Key.SOCHUNGTU, g.Key.HOTEN, g.Key.DIENGIAI, g.Key.DIACHI, g.Key.KEMTHEO, g.Key.SOHOADON, g.Key.NGAYHOADON, g.Key.DONVI, g.Key.DAY, g.Key.MONTH, g.Key.YEAR, SOBANGCHU = utility.So_chu(g.Sum(c => (double)c.THANHTIEN)) }).ToList();

                    DataTable _table2 = DataSetLinqOperators.CopyToDataTable2(result1);
                    // Every line of a voucher comes back in the batch that sent its ID, so
                    // per-batch grouping gives whole-voucher totals as long as each ID appears
                    // only once in IDChungTu.
                    _tablemau.Merge(_table2);
                    i = i + numberIteration;
                }
                // With no summary rows, index 1 gets the header schema with DAY, MONTH and YEAR as
                // strings.
                if (_tablemau.Rows.Count == 0)
                {
                    DataTable Data1_PNK = new DataTable();
                    Data1_PNK.Columns.Add("IDCHUNGTU", typeof(Guid));
                    Data1_PNK.Columns.Add("TENKHO", typeof(string));
                    Data1_PNK.Columns.Add("TAIKHOAN", typeof(string));
                    Data1_PNK.Columns.Add("TAIKHOANDU", typeof(string));
                    Data1_PNK.Columns.Add("SOCHUNGTU", typeof(string));
                    Data1_PNK.Columns.Add("HOTEN", typeof(string));
                    Data1_PNK.Columns.Add("DIENGIAI", typeof(string));
                    Data1_PNK.Columns.Add("DIACHI", typeof(string));
                    Data1_PNK.Columns.Add("KEMTHEO", typeof(string));
                    Data1_PNK.Columns.Add("SOHOADON", typeof(string));
                    Data1_PNK.Columns.Add("NGAYHOADON", typeof(string));
                    Data1_PNK.Columns.Add("DONVI", typeof(string));
                    Data1_PNK.Columns.Add("DAY", typeof(string));
                    Data1_PNK.Columns.Add("MONTH", typeof(string));
                    Data1_PNK.Columns.Add("YEAR", typeof(string));
                    Data1_PNK.Columns.Add("SOBANGCHU", typeof(string));

                    // Line rows always come first, matching the Data1PNK name.
                    _listDataset.Tables.Add(_tableHoanThien);
                    _listDataset.Tables.Add(Data1_PNK);
                }
                else
                {
                    _listDataset.Tables.Add(_tableHoanThien);
                    _listDataset.Tables.Add(_tablemau);
                }
                return _listDataset;
            }
        }

        /// <summary>
        /// Builds stock-issue data like PhieuNhapKho, but passes -1 to the shared procedure and
        /// leaves out SOHOADON, NGAYHOADON and DONVI. Index 0 holds the lines and index 1 the
        /// per-voucher summaries.
        /// </summary>
        public DataSet PhieuXuatKho(ArrayList IDChungTu, string listma)
        {
            DataSet _listDataset = new DataSet();
            using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
            {

                int numberIteration = 50;
                int i = 0;

                string strIDChungTu = "";

                DataTable _tableHoanThien = new DataTable();

                DataTable _tablemau = new DataTable();
                while (true)
                {
                    // Up to 50 IDs per pass, ending on the first empty batch.
                    List<Guid> lstIDChungTu = IDChungTu.Cast<TB_ChungTu>().Select(a => a.IDChungTu).Skip(i).Take(numberIteration).ToList<Guid>();

                    if (lstIDChungTu == null || lstIDChungTu.Count() == 0) break;
                    int ii = 1;
                    strIDChungTu = "";
                    foreach (Guid id in lstIDChungTu)
                    {

                        if (ii == 1)
                        {
                            strIDChungTu += id.ToFireBird();
                        }
                        else
                        {
                            strIDChungTu = strIDChungTu + "," + id.ToFireBird();
                        }
                        ii++;
                    }

                    // Same procedure as stock receipts, called with -1 instead of 1.
                    DataTable _table = sqlAssistant.storeTableParameterListTKDU("REPORTS_PHIEUNHAPXUATKHO1", "Data", strIDChungTu, listma, -1);
                    // Same rules as the receipt lines: the line ID keeps distinct lines apart, and
                    // the decimal casts throw on DBNull.
                    var result = (from myRow in _table.Rows.Cast<DataRow>()
                                  select new { ID = (Guid)myRow["ID"], IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], MADOITUONG = myRow["MADOITUONG"].ToString(), TENKHO = myRow["TENKHO"].ToString(), TAIKHOAN = myRow["TAIKHOAN"].ToString(), TAIKHOANDU = myRow["TAIKHOANDU"].ToString(), TEN = myRow["TEN"].ToString(), DVT = myRow["DVT"].ToString(), NGAYGHISO = myRow["NGAYGHISO"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), DIACHI = myRow["DIACHI"].ToString(), SOLUONG = (decimal)myRow["SOLUONG"], DONGIA = (decimal)myRow["DONGIA"], THANHTIEN = (decimal)myRow["THANHTIEN"], KEMTHEO = myRow["KEMTHEO"].ToString(), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year }).Distinct().ToList();

                    DataTable _table1 = DataSetLinqOperators.CopyToDataTable2(result);
                    _tableHoanThien.Merge(_table1);

                    // A twelve-field header key. Lines that differ in TAIKHOAN or TAIKHOANDU
                    // produce separate summary rows.
                    var _nhomChungTu = result.GroupBy(a => new { a.IDCHUNGTU, a.TENKHO, a.TAIKHOAN, a.TAIKHOANDU, a.SOCHUNGTU, a.HOTEN, a.DIENGIAI, a.DIACHI, a.KEMTHEO, a.DAY, a.MONTH, a.YEAR });
                    // So_chu receives the summed THANHTIEN of each group as a double.
                    var result1 = _nhomChungTu.Select(g => new { g.Key.IDCHUNGTU, g.Key.TENKHO, g.Key.TAIKHOAN, g.Key.TAIKHOANDU, g.Key.SOCHUNGTU, g.Key.HOTEN, g.Key.DIENGIAI, g.Key.DIACHI, g.Key.KEMTHEO, g.Key.DAY, g.Key.MONTH, g.Key.YEAR, SOBANGCHU = utility.So_chu(g.Sum(c => (double)c.THANHTIEN)) }).ToList();

                    DataTable _table2 = DataSetLinqOperators.CopyToDataTable2(result1);
                    _tablemau.Merge(_table2);


                    i = i + numberIteration;
                }
                // An empty summary still gets its columns so index 1 is shaped for DataPXK.
                if (_tablemau.Rows.Count == 0)
                {
                    DataTable Data1_PXK = new DataTable();
                    Data1_PXK.Columns.Add("IDCHUNGTU", typeof(Guid));
                    Data1_PXK.Columns.Add("TENKHO", typeof(string));
                    Data1_PXK.Columns.Add("TAIKHOAN", typeof(string));
                    Data1_PXK.Columns.Add("TAIKHOANDU", typeof(string));
                    Data1_PXK.Columns.Add("SOCHUNGTU", typeof(string));
                    Data1_PXK.Columns.Add("HOTEN", typeof(string));
                    Data1_PXK.Columns.Add("DIENGIAI", typeof(string));
                    Data1_PXK.Columns.Add("DIACHI", typeof(string));
                    Data1_PXK.Columns.Add("KEMTHEO", typeof(string));
                    Data1_PXK.Columns.Add("DAY", typeof(string));
                    Data1_PXK.Columns.Add("MONTH", typeof(string));
                    Data1_PXK.Columns.Add("YEAR", typeof(string));
                    Data1_PXK.Columns.Add("SOBANGCHU", typeof(string));

                    _listDataset.Tables.Add(_tableHoanThien);
                    _listDataset.Tables.Add(Data1_PXK);
                }
                else
                {
                    _listDataset.Tables.Add(_tableHoanThien);
                    _listDataset.Tables.Add(_tablemau);
                }
            }
            return _listDataset;
        }

        /// <summary>
        /// Builds accounting-voucher data from REPORTS_CHUNGTUKETOAN. Index 0 holds every account
        /// line, and index 1 holds one header per voucher. The totals count only lines whose HESO
        /// is above zero.
        /// </summary>
        public DataSet ChungTuKeToan(ArrayList IDChungTu)
        {
            DataSet _listDataset = new DataSet();
            using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport(true))
            {

                int numberIteration = 50;
                int i = 0;

                string strIDChungTu = "";

                DataTable _table = new DataTable();
                while (true)
                {
                    // Up to 50 IDs per pass, ending on the first empty batch.
                    List<Guid> lstIDChungTu = IDChungTu.Cast<TB_ChungTu>().Select(a => a.IDChungTu).Skip(i).Take(numberIteration).ToList<Guid>();

                    if (lstIDChungTu == null || lstIDChungTu.Count() == 0) break;
                    int ii = 1;
                    strIDChungTu = "";
                    foreach (Guid id in lstIDChungTu)
                    {

                        if (ii == 1)
                        {
                            strIDChungTu += id.ToFireBird();
                        }
                        else
                        {
                            strIDChungTu = strIDChungTu + "," + id.ToFireBird();
                        }
                        ii++;
                    }

                    // No account filter is passed here; the fourth argument is an empty string.
                    DataTable _table_ = sqlAssistant.storeTableParameterGuid("REPORTS_CHUNGTUKETOAN", "Data", strIDChungTu, "");

                    // HESO is cast straight to Int32 and must arrive as that type. NGAYGHISO is
                    // kept as a string while DAY, MONTH and YEAR are parsed from it.
                    var _list_ = (from myRow in _table_.Rows.Cast<DataRow>()
                                  select new { ID = (Guid)myRow["ID"], IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), MATAIKHOANNO = myRow["MATAIKHOANNO"].ToString(), MATAIKHOANCO = myRow["MATAIKHOANCO"].ToString(), TENTAIKHOAN = myRow["TENTAIKHOAN"].ToString(), SOTIEN = (decimal)myRow["SOTIEN"], NGAYGHISO = myRow["NGAYGHISO"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), KEMTHEO = myRow["KEMTHEO"].ToString(), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year, HESO = (Int32)myRow["HESO"] }).Distinct().ToList();

                    DataTable _table1 = DataSetLinqOperators.CopyToDataTable2(_list_);
                    // Batches accumulate here, and the first merge sets the columns.
                    _table.Merge(_table1);

                    i = i + numberIteration;
                }


                // Projects the merged table again and applies Distinct once more, so repeated rows
                // across batches collapse before grouping.
                var result = (from myRow in _table.Rows.Cast<DataRow>()
                              select new { ID = (Guid)myRow["ID"], IDCHUNGTU = (Guid)myRow["IDCHUNGTU"], SOCHUNGTU = myRow["SOCHUNGTU"].ToString(), MATAIKHOANNO = myRow["MATAIKHOANNO"].ToString(), MATAIKHOANCO = myRow["MATAIKHOANCO"].ToString(), TENTAIKHOAN = myRow["TENTAIKHOAN"].ToString(), SOTIEN = (decimal)myRow["SOTIEN"], NGAYGHISO = myRow["NGAYGHISO"].ToString(), HOTEN = myRow["HOTEN"].ToString(), DIENGIAI = myRow["DIENGIAI"].ToString(), KEMTHEO = myRow["KEMTHEO"].ToString(), DAY = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Day, MONTH = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Month, YEAR = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Year, HESO = (Int32)myRow["HESO"] }).Distinct().ToList();

                // DAY and MONTH are padded to two characters: 7 becomes 07 and 12 stays 12. YEAR
                // remains an int.
                var _nhomChungTu = result.GroupBy(a => new { a.IDCHUNGTU, a.SOCHUNGTU, a.HOTEN, a.DIENGIAI, a.KEMTHEO
                                                   , DAY = a.DAY.ToString().Length > 1 ? a.DAY.ToString() : "0" + a.DAY.ToString()
                                                   , MONTH = a.MONTH.ToString().Length > 1 ? a.MONTH.ToString() : "0" + a.MONTH.ToString()
                                                   , a.YEAR });

                // Both totals count only lines with HESO > 0. Example: a line of 1000000 with HESO
                // 1 and a line of 1000000 with HESO -1 give 1000000. TONGTIEN uses # placeholders
                // with literal spaces to group the digits in threes, so a zero total prints no
                // digit.
                var result1 = _nhomChungTu.Select(g => new { g.Key.IDCHUNGTU, g.Key.SOCHUNGTU, g.Key.HOTEN, g.Key.DIENGIAI, g.Key.KEMTHEO, g.Key.DAY, g.Key.MONTH, g.Key.YEAR
                    , SOBANGCHU = utility.So_chu(g.Where(c=> c.HESO>0).Sum(c => (double)c.SOTIEN))
                    , TONGTIEN = string.Format("{0:# ### ### ### ###}", g.Where(c => c.HESO > 0).Sum(c => c.SOTIEN))
                    }
                          ).ToList();
                // Reads _table directly, not the deduplicated list, and keeps lines of every HESO
                // value.
                var result2 = (from a in _table.AsEnumerable()
                               select new { IDCHUNGTU = (Guid)a["IDCHUNGTU"], MATAIKHOANNO = a["MATAIKHOANNO"].ToString(), MATAIKHOANCO = a["MATAIKHOANCO"].ToString(), TENTAIKHOAN = a["TENTAIKHOAN"].ToString(), SOTIEN = (decimal)a["SOTIEN"] }).ToList();
                // The variable names here are the reverse of the populated branch. Data1_CTKT,
                // with the account columns, is added first, so the index order still matches the
                // populated case.
                if (_table.Rows.Count == 0)
                {
                    DataTable Data_CTKT = new DataTable();
                    Data_CTKT.Columns.Add("IDCHUNGTU", typeof(Guid));
                    Data_CTKT.Columns.Add("SOCHUNGTU", typeof(string));
                    Data_CTKT.Columns.Add("HOTEN", typeof(string));
                    Data_CTKT.Columns.Add("DIENGIAI", typeof(string));
                    Data_CTKT.Columns.Add("KEMTHEO", typeof(string));
                    Data_CTKT.Columns.Add("DAY", typeof(string));
                    Data_CTKT.Columns.Add("MONTH", typeof(string));
                    Data_CTKT.Columns.Add("YEAR", typeof(string));
                    Data_CTKT.Columns.Add("SOBANGCHU", typeof(string));
                    Data_CTKT.Columns.Add("TONGTIEN", typeof(decimal));

                    DataTable Data1_CTKT = new DataTable();
                    Data1_CTKT.Columns.Add("IDCHUNGTU", typeof(Guid));
                    Data1_CTKT.Columns.Add("MATAIKHOANNO", typeof(string));
                    Data1_CTKT.Columns.Add("MATAIKHOANCO", typeof(string));
                    Data1_CTKT.Columns.Add("TENTAIKHOAN", typeof(string));
                    Data1_CTKT.Columns.Add("SOTIEN", typeof(decimal));

                    _listDataset.Tables.Add(Data1_CTKT);
                    _listDataset.Tables.Add(Data_CTKT);
                }
                else
                {
                    // Line items go at index 0 and headers at index 1, the order PhieuChungTu
                    // expects for Data1CTKT and DataCTKT.
                    _listDataset.Tables.Add(DataSetLinqOperators.CopyToDataTable2(result2));
                    _listDataset.Tables.Add(DataSetLinqOperators.CopyToDataTable2(result1));
                }
                return _listDataset;

            }
        }
    }

}
