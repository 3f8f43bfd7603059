/*
 * Builds the detailed ledger for one account, one group ID and a list of selected DM_ChiTiet items
 * over a whole-day date range. Both methods read rows from stored procedures through
 * this.sqlAssistant and reshape them with LINQ anonymous types. They feed an entry table "Data", a
 * per-code table "Data1" and header values from DaldadexStatic into a FlexCel template.
 * SoChiTiet_TK_Mau1thu sends every selected code in one comma list and always writes a file.
 * SoChiTiet_TK_Mau1 queries each code separately, then either returns a DataTable with running
 * balances or writes the file, returning null when nothing qualifies.
 */
namespace Daldadex.Reporting
{
    using Daldadex.Common.Entity;
    using Daldadex.Common.Utils;
    using FlexCel.Report;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    internal partial class BC_SoKeToan
    {
        /// <summary>
        /// Makes one query for all selected codes, writes the Excel file and returns its path boxed
        /// as object. The per-code amounts come straight from the ROOTCREDIT and ROOTDEBIT columns
        /// rather than from running balances computed here.
        /// </summary>
        public object SoChiTiet_TK_Mau1thu(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet, int trangthai, string pathTemp)
        {
            // The range is widened to whole days. Start is midnight and end is 23:59:59, so
            // entries on the end date are included whatever their time.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // A new GUID names the output file, so each run writes a new file instead of
            // overwriting an earlier one in pathTemp.
            string fileName = Guid.NewGuid().ToString();
            object result = null;
            // The report object is disposed when the block ends; the output path is captured
            // inside the block and returned after it.
            using (FlexCelReport report = new FlexCelReport(true))
            {
                // sMaAo joins the MaAo of every selected detail with commas in list order, so two
                // details with MaAo "A1" and "B2" give "A1,B2".
                string sMaAo = "";
                int index = 1;
                if (AIDChiTiet.Count == 0)
                {
                    // With no details the literal text "NULL" is sent to both procedures instead
                    // of an empty string.
                    sMaAo = "NULL";
                }
                else
                {
                    // The foreach casts each ArrayList item to DM_ChiTiet, so an item of any other
                    // type throws InvalidCastException.
                    foreach (DM_ChiTiet detail in AIDChiTiet)
                    {
                        // index counts the items so that only the first one is written without a
                        // leading comma.
                        if (index == 1)
                        {
                            sMaAo = detail.MaAo;
                        }
                        else
                        {
                            sMaAo = sMaAo + "," + detail.MaAo;
                        }
                        index++;
                    }
                }
                // Both procedures get the same group and code list. The first feeds the per-code
                // table. The second also gets the widened dates and the account, and feeds the
                // entry table bound as Data.
                DataTable maAoTable = this.sqlAssistant.storeTableParameterGetListMaAo("GETLISTMAAO", "Data", IDNhom, sMaAo);
                DataTable ledgerTable = this.sqlAssistant.storetableSoCTTaiKhoan("REPORTS_SOCHITIETTAIKHOANTEST", "Data", startDate, endDate, taiKhoan, IDNhom, sMaAo);
                // "as decimal?" yields null for DBNull or a column of another type, and
                // GetValueOrDefault turns that into 0. Distinct compares all five properties by
                // value, so only rows equal in every field collapse into one.
                var maAoList = (from myRow in maAoTable.Rows.Cast<DataRow>() select new { 
                    MA=myRow["MA"].ToString(),
                    TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                    MAAO=myRow["MAAO"].ToString(),
                    Credit=(myRow["ROOTCREDIT"] as decimal?).GetValueOrDefault(),
                    Debit=(myRow["ROOTDEBIT"] as decimal?).GetValueOrDefault()
                 }).Distinct().ToList();
                // The codes reach the template in MAAO order, using the default string comparison.
                var sortedMaAo = from c in maAoList orderby c.MAAO select c;
                // "Data" and "Data1" are the names the template binds to; the entry table goes in
                // unchanged, in the order the procedure returned it.
                report.AddTable("Data", ledgerTable);
                report.AddTable("Data1", sortedMaAo);
                // ToShortDateString uses the current culture's short pattern, so the 23:59:59
                // added to the end date does not show.
                report.SetValue("FromDate", startDate.ToShortDateString());
                report.SetValue("ToDate", endDate.ToShortDateString());
                report.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                report.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                report.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                // The credit line and the version are filled only when TenCongTyFSC is non-empty;
                // otherwise both get a single space.
                if (DaldadexStatic.Company.TenCongTyFSC != "")
                {
                    report.SetValue("Company", "Sản phẩm phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                    string version = "Daldadex Version " + Application.ProductVersion;
                    report.SetValue("PhienBan", version);
                }
                else
                {
                    report.SetValue("Company", " ");
                    report.SetValue("PhienBan", " ");
                }
                // QuyetDinh is always empty here, while SoChiTiet_TK_Mau1 picks its text from
                // DaldadexStatic.QD.
                report.SetValue("QuyetDinh", "");
                report.SetValue("TheoTaiKhoan", taiKhoan);
                // The account code is placed in the SQL text as a literal, with each single quote
                // doubled and null turned into an empty string. For example, O'1 becomes 'O''1'.
                string cmdText = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + (taiKhoan ?? string.Empty).Replace("'", "''") + "'";
                DataTable accountTable = this.sqlAssistant.GetDataTable(cmdText);
                // With no matching account the label is just the code; otherwise it is the code
                // plus the first cell of the first row, so "111" with name X gives "111 - X".
                if (accountTable.Rows.Count == 0)
                {
                    report.SetValue("TaiKhoan", taiKhoan);
                }
                else
                {
                    report.SetValue("TaiKhoan", taiKhoan + " - " + accountTable.Rows[0][0].ToString());
                }
                // The template is read from DaldadexStatic.pathTemplate and the output is written
                // under pathTemp with a backslash separator; that same path string is the result.
                report.Run(DaldadexStatic.pathTemplate + "Reports_SoChiTietTaiKhoanMau1.xlsx", pathTemp + @"\" + fileName + ".xls");
                result = pathTemp + @"\" + fileName + ".xls";
            }
            return result;
        }

        /// <summary>
        /// Queries each selected code on its own and gathers the lines into detailTable and the
        /// codes into codeTable. With trangthai 1 it builds and returns a DataTable with running
        /// balances itself. With any other value it writes the Excel report and returns its path.
        /// It returns null when no code qualifies.
        /// </summary>
        public object SoChiTiet_TK_Mau1(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet, int trangthai, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            string fileName = Guid.NewGuid().ToString();
            object result = null;
            using (FlexCelReport report = new FlexCelReport(true))
            {
                // detailTable and codeTable start with no columns; the first Merge into each gives
                // it the schema of the merged table.
                DataTable detailTable = new DataTable();
                DataTable codeTable = new DataTable();
                // selectedTable gets one row per selected detail, so every chosen code reaches
                // codeTable even when the procedure returns no line for it.
                DataTable selectedTable = new DataTable();
                selectedTable.Columns.Add("MA", typeof(string));
                selectedTable.Columns.Add("TEN", typeof(string));
                selectedTable.Columns.Add("MAAO", typeof(string));
                if (AIDChiTiet.Count != 0)
                {
                    foreach (DM_ChiTiet detail in AIDChiTiet)
                    {
                        // The "^" suffix goes on the parameter, on the MAAO of every row built
                        // from the results and on selectedTable, so every MAAO compared below
                        // carries it. For example, "K01" becomes "K01^".
                        string FieldParam = detail.MaAo + "^";
                        DataRow newRow = selectedTable.NewRow();
                        newRow["MA"] = detail.Ma;
                        newRow["TEN"] = (detail.Ten != "") ? detail.Ten : "";
                        newRow["MAAO"] = FieldParam;
                        selectedTable.Rows.Add(newRow);
                        // The procedure runs once per selected detail, each time with only that
                        // detail's suffixed code.
                        DataTable ledgerTable = this.sqlAssistant.storetableSoCTTaiKhoan("REPORTS_SOCHITIETTAIKHOANTAI", "Data", startDate, endDate, taiKhoan, IDNhom, FieldParam);
                        // Both projections read the same result rows: codeList keeps only the code
                        // columns, and entryList keeps each line's columns. MAAO is concatenated
                        // as an object, so a DBNull MAAO becomes just "^".
                        var codeList = (from myRow in ledgerTable.Rows.Cast<DataRow>() select new { 
                            MA=myRow["MA"].ToString(),
                            TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                            MAAO=myRow["MAAO"] + "^"
                         }).ToList();
                        var entryList = (from myRow in ledgerTable.Rows.Cast<DataRow>() select new { 
                            ID=myRow["ID"].ToString(),
                            IDCHUNGTU=myRow["IDCHUNGTU"].ToString(),
                            CHA=myRow["CHA"].ToString(),
                            MA=myRow["MA"].ToString(),
                            MAAO=myRow["MAAO"] + "^",
                            TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                            NGAYGHISO=myRow["NGAYGHISO"],
                            NGAYCHUNGTU=myRow["NGAYCHUNGTU"],
                            SOCHUNGTU=myRow["SOCHUNGTU"].ToString(),
                            HOTEN=myRow["HOTEN"].ToString(),
                            DIENGIAI=myRow["DIENGIAI"].ToString(),
                            TENTK=myRow["TENTK"].ToString(),
                            SOTIENNO=myRow["SOTIENNO"],
                            SOTIENCO=myRow["SOTIENCO"]
                         }).ToList();
                        // Each list is turned into a DataTable and merged, so the lines of all
                        // selected codes accumulate across loop passes.
                        DataTable codeRows = DataSetLinqOperators.CopyToDataTable2(codeList);
                        codeTable.Merge(codeRows);
                        DataTable entryRows = DataSetLinqOperators.CopyToDataTable2(entryList);
                        detailTable.Merge(entryRows);
                    }
                }
                // The selected codes are added after the codes returned by the procedures; repeats
                // are removed later by Distinct.
                codeTable.Merge(selectedTable);
                if (trangthai == 1)
                {
                    // The loops below write the 15 columns by position, so this order must stay in
                    // step with their indexes. Index 8 holds the description and labels, 10 and 11
                    // the period debit and credit, 12 and 13 the balance debit and credit, and 14
                    // the Dinhdang flag.
                    DataTable resultTable = new DataTable();
                    resultTable.Columns.Add("IDCHUNGTU", typeof(string));
                    resultTable.Columns.Add("MAAO", typeof(string));
                    resultTable.Columns.Add("MÃ", typeof(string));
                    resultTable.Columns.Add("Tên", typeof(string));
                    resultTable.Columns.Add("Ngày ghi sổ", typeof(string));
                    resultTable.Columns.Add("Ngày chứng từ", typeof(string));
                    resultTable.Columns.Add("Số chứng từ", typeof(string));
                    resultTable.Columns.Add("Họ tên", typeof(string));
                    resultTable.Columns.Add("Diễn giải", typeof(string));
                    resultTable.Columns.Add("Tên tài khoản", typeof(string));
                    resultTable.Columns.Add("_Số tiền nợ", typeof(string));
                    resultTable.Columns.Add("_Số tiền có", typeof(string));
                    resultTable.Columns.Add("_Số dư nợ", typeof(string));
                    resultTable.Columns.Add("_Số dư có", typeof(string));
                    resultTable.Columns.Add("Dinhdang", typeof(int));
                    // Distinct runs over MA, TEN and MAAO. The same MAAO with a different TEN
                    // yields two codes, and its lines are listed under each.
                    var codes = (from myRow in codeTable.Rows.Cast<DataRow>() select new { 
                        MA=myRow["MA"].ToString(),
                        TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                        MAAO=myRow["MAAO"].ToString()
                     }).Distinct().ToList();
                    decimal openingDebit = 0;
                    decimal openingCredit = 0;
                    foreach (var item in codes)
                    {
                        // The procedure's first cell is read as a signed opening balance at
                        // startDate: a positive value goes to debit, and a negative one to credit
                        // as its absolute value. For example, -250 gives debit 0 and credit 250,
                        // and zero gives both 0. An empty or non-numeric cell makes
                        // Convert.ToDecimal throw.
                        openingDebit = (Convert.ToDecimal(this.sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0][0].ToString()) > 0) ? Convert.ToDecimal(this.sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0][0].ToString()) : 0;
                        openingCredit = (Convert.ToDecimal(this.sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0][0].ToString()) < 0) ? Math.Abs(Convert.ToDecimal(this.sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0][0].ToString())) : 0;
                        // Entries are matched on the suffixed MAAO; the line's ID keeps two equal
                        // lines apart under Distinct.
                        var entries = from c in (from myRow in detailTable.Rows.Cast<DataRow>() where myRow["MAAO"].ToString() == item.MAAO select new { 
                            ID=myRow["ID"].ToString(),
                            IDCHUNGTU=myRow["IDCHUNGTU"].ToString(),
                            MAAO=myRow["MAAO"].ToString(),
                            MA=myRow["MA"].ToString(),
                            TEN=myRow["TEN"].ToString(),
                            NGAYGHISO=myRow["NGAYGHISO"].ToString(),
                            NGAYCHUNGTU=myRow["NGAYCHUNGTU"].ToString(),
                            SOCHUNGTU=myRow["SOCHUNGTU"].ToString(),
                            HOTEN=myRow["HOTEN"].ToString(),
                            DIENGIAI=myRow["DIENGIAI"].ToString(),
                            TENTK=myRow["TENTK"].ToString(),
                            SOTIENNO=myRow["SOTIENNO"],
                            SOTIENCO=myRow["SOTIENCO"]
                         }).Distinct().ToList() orderby Convert.ToDateTime(c.NGAYGHISO) select c;
                        // Lines are ordered by NGAYGHISO parsed from its text form. A code gets a
                        // block only with a nonzero opening balance or at least one line; both
                        // opening values are zero or more, so the first part means any nonzero
                        // opening.
                        if (((openingDebit > 0) || (openingCredit > 0)) || (entries.Count() > 0))
                        {
                            // Each block is a header row, an opening row, one row per line, an
                            // optional total row, a closing row and a blank row. The rows outside
                            // the lines carry Dinhdang 1, while lines and the blank row carry 0.
                            DataRow headerRow = resultTable.NewRow();
                            for (int i = 0; i <= 14; i++)
                            {
                                if (i == 8)
                                {
                                    // The header shows code and name in the description column, so
                                    // MA "K01" with TEN "X" gives "K01 _ X".
                                    headerRow[i] = item.MA + " _ " + item.TEN;
                                }
                                else if (headerRow[i].GetType() == typeof(string))
                                {
                                    headerRow[i] = "";
                                }
                                else if (i == 14)
                                {
                                    headerRow[i] = 1;
                                }
                            }
                            resultTable.Rows.Add(headerRow);
                            DataRow openingRow = resultTable.NewRow();
                            for (int j = 0; j <= 14; j++)
                            {
                                if (j == 8)
                                {
                                    // The opening row puts its label in the description column and
                                    // the opening debit and credit in the two balance columns.
                                    openingRow[j] = "Số dư đầu kỳ";
                                }
                                else if ((j == 12) || (j == 13))
                                {
                                    if (j == 12)
                                    {
                                        openingRow[j] = openingDebit;
                                    }
                                    else
                                    {
                                        openingRow[j] = openingCredit;
                                    }
                                }
                                else if (openingRow[j].GetType() == typeof(string))
                                {
                                    openingRow[j] = "";
                                }
                                else if (j == 14)
                                {
                                    openingRow[j] = 1;
                                }
                            }
                            resultTable.Rows.Add(openingRow);
                            // The totals are per code and are reset for each block.
                            decimal totalDebit = 0;
                            decimal totalCredit = 0;
                            foreach (var entry in entries)
                            {
                                DataRow entryRow = resultTable.NewRow();
                                entryRow[0] = entry.IDCHUNGTU;
                                entryRow[1] = entry.MAAO;
                                entryRow[2] = entry.MA;
                                entryRow[3] = entry.TEN;
                                entryRow[4] = entry.NGAYGHISO;
                                entryRow[5] = entry.NGAYCHUNGTU;
                                entryRow[6] = entry.SOCHUNGTU;
                                entryRow[7] = entry.HOTEN;
                                entryRow[8] = entry.DIENGIAI;
                                entryRow[9] = entry.TENTK;
                                entryRow[10] = entry.SOTIENNO;
                                entryRow[11] = entry.SOTIENCO;
                                // Each new balance is opening debit plus the line's debit, minus
                                // opening credit and the line's credit. A positive result is the
                                // debit balance and a negative one the credit balance as its
                                // magnitude. For example, opening debit 100 and a line credit of
                                // 150 give 100+0−0−150 = −50, so debit 0 and credit 0+150−100−0 =
                                // 50. The (decimal) unboxing throws on DBNull or a non-decimal
                                // amount.
                                decimal balanceDebit = ((openingDebit + ((decimal)entry.SOTIENNO)) - openingCredit) - ((decimal)entry.SOTIENCO) > 0 ? ((openingDebit + ((decimal)entry.SOTIENNO)) - openingCredit) - ((decimal)entry.SOTIENCO) : 0;
                                decimal balanceCredit = ((openingDebit + ((decimal)entry.SOTIENNO)) - openingCredit) - ((decimal)entry.SOTIENCO) < 0 ? ((openingCredit + ((decimal)entry.SOTIENCO)) - openingDebit) - ((decimal)entry.SOTIENNO) : 0;
                                entryRow[12] = balanceDebit;
                                entryRow[13] = balanceCredit;
                                entryRow[14] = 0;
                                // The balance is carried forward so the next line starts from this
                                // one; after the loop these variables hold the closing balance.
                                openingDebit = balanceDebit;
                                openingCredit = balanceCredit;
                                // The totals add the raw movements, not the balances.
                                totalDebit += (decimal)entry.SOTIENNO;
                                totalCredit += (decimal)entry.SOTIENCO;
                                resultTable.Rows.Add(entryRow);
                            }
                            // The total row appears only when some movement is positive; a code
                            // with only an opening balance goes straight from the opening row to
                            // the closing row.
                            if ((totalDebit > 0) || (totalCredit > 0))
                            {
                                DataRow totalRow = resultTable.NewRow();
                                for (int k = 0; k <= 14; k++)
                                {
                                    if (k == 8)
                                    {
                                        totalRow[k] = "Phát sinh trong kỳ";
                                    }
                                    else if ((k == 10) || (k == 11))
                                    {
                                        if (k == 10)
                                        {
                                            totalRow[k] = totalDebit;
                                        }
                                        else
                                        {
                                            totalRow[k] = totalCredit;
                                        }
                                    }
                                    else if (totalRow[k].GetType() == typeof(string))
                                    {
                                        totalRow[k] = "";
                                    }
                                    else if (k == 14)
                                    {
                                        totalRow[14] = 1;
                                    }
                                }
                                resultTable.Rows.Add(totalRow);
                            }
                            // The closing row takes the carried balance, which equals the opening
                            // balance when the code had no lines.
                            DataRow closingRow = resultTable.NewRow();
                            for (int m = 0; m <= 14; m++)
                            {
                                if (m == 8)
                                {
                                    closingRow[m] = "Số dư cuối kỳ";
                                }
                                else if ((m == 12) || (m == 13))
                                {
                                    if (m == 12)
                                    {
                                        closingRow[m] = openingDebit;
                                    }
                                    else
                                    {
                                        closingRow[m] = openingCredit;
                                    }
                                }
                                else if (closingRow[m].GetType() == typeof(string))
                                {
                                    closingRow[m] = "";
                                }
                                else if (m == 14)
                                {
                                    closingRow[14] = 1;
                                }
                            }
                            resultTable.Rows.Add(closingRow);
                            // The blank row separates one code's block from the next.
                            DataRow blankRow = resultTable.NewRow();
                            for (int n = 0; n <= 14; n++)
                            {
                                if (n == 14)
                                {
                                    blankRow[n] = 0;
                                }
                                else
                                {
                                    blankRow[n] = "";
                                }
                            }
                            resultTable.Rows.Add(blankRow);
                        }
                    }
                    // The table is returned only if at least one code produced a block; otherwise
                    // the result is null.
                    if (resultTable.Rows.Count > 0)
                    {
                        result = resultTable;
                    }
                    else
                    {
                        result = null;
                    }
                }
                else if (codeTable.Rows.Count == 0)
                {
                    // codeTable has no rows only when AIDChiTiet was empty, since selectedTable
                    // adds one row per detail; no file is written then.
                    result = null;
                }
                else
                {
                    // filteredTable collects, for each distinct code, the lines whose suffixed
                    // MAAO matches it. A code listed twice under different names adds its lines
                    // twice, and the Distinct over all fields, ID included, below drops the
                    // copies.
                    DataTable filteredTable = new DataTable();
                    var distinctCodes = (from myRow in codeTable.Rows.Cast<DataRow>() select new { 
                        MA=myRow["MA"].ToString(),
                        TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                        MAAO=myRow["MAAO"].ToString()
                     }).Distinct().ToList();
                    foreach (var item in distinctCodes)
                    {
                        var itemEntries = (from myRow in detailTable.Rows.Cast<DataRow>() where myRow["MAAO"].ToString() == item.MAAO select new { 
                            ID=myRow["ID"].ToString(),
                            IDCHUNGTU=myRow["IDCHUNGTU"].ToString(),
                            CHA=myRow["CHA"].ToString(),
                            MA=myRow["MA"].ToString(),
                            MAAO=myRow["MAAO"].ToString(),
                            TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                            NGAYGHISO=myRow["NGAYGHISO"],
                            NGAYCHUNGTU=myRow["NGAYCHUNGTU"],
                            SOCHUNGTU=myRow["SOCHUNGTU"].ToString(),
                            HOTEN=myRow["HOTEN"].ToString(),
                            DIENGIAI=myRow["DIENGIAI"].ToString(),
                            TENTK=myRow["TENTK"].ToString(),
                            SOTIENNO=myRow["SOTIENNO"],
                            SOTIENCO=myRow["SOTIENCO"]
                         }).ToList();
                        DataTable itemTable = DataSetLinqOperators.CopyToDataTable2(itemEntries);
                        filteredTable.Merge(itemTable);
                    }
                    // These lines become Data, ordered by the raw NGAYGHISO value rather than by a
                    // parsed date as in the trangthai 1 branch.
                    var sortedEntries = from c in (from myRow in filteredTable.Rows.Cast<DataRow>() select new { 
                        ID=myRow["ID"].ToString(),
                        IDCHUNGTU=myRow["IDCHUNGTU"].ToString(),
                        CHA=myRow["CHA"].ToString(),
                        MA=myRow["MA"].ToString(),
                        MAAO=myRow["MAAO"].ToString(),
                        TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                        NGAYGHISO=myRow["NGAYGHISO"],
                        NGAYCHUNGTU=myRow["NGAYCHUNGTU"],
                        SOCHUNGTU=myRow["SOCHUNGTU"].ToString(),
                        HOTEN=myRow["HOTEN"].ToString(),
                        DIENGIAI=myRow["DIENGIAI"].ToString(),
                        TENTK=myRow["TENTK"].ToString(),
                        SOTIENNO=myRow["SOTIENNO"],
                        SOTIENCO=myRow["SOTIENCO"]
                     }).Distinct().ToList() orderby c.NGAYGHISO select c;
                    // listMAAO holds the MAAO of every kept line, so the filter below drops codes
                    // with no line in the period even when they have an opening balance.
                    List<string> listMAAO = new List<string>();
                    foreach (DataRow dataRow in filteredTable.Rows)
                    {
                        listMAAO.Add(dataRow["MAAO"].ToString());
                    }
                    DataTable distinctCodeTable = DataSetLinqOperators.CopyToDataTable2(distinctCodes);
                    // Credit and Debit come from SoDuDauKyCo and SoDuDauKyNo at startDate for the
                    // suffixed MAAO. They are called once per code row when the inner list is
                    // built, before the count check.
                    var sortedCodes = from c in (from myRow in distinctCodeTable.Rows.Cast<DataRow>() where listMAAO.Contains(myRow["MAAO"].ToString()) select new { 
                        MA=myRow["MA"].ToString(),
                        TEN=(myRow["TEN"].ToString() != "") ? myRow["TEN"].ToString() : "",
                        MAAO=myRow["MAAO"].ToString(),
                        Credit=SoDuDauKyCo(startDate, taiKhoan, IDNhom, myRow["MAAO"].ToString()),
                        Debit=SoDuDauKyNo(startDate, taiKhoan, IDNhom, myRow["MAAO"].ToString())
                     }).Distinct().ToList() orderby c.MAAO select c;
                    // No file is written when no code has a line in the period.
                    if (sortedCodes.Count() != 0)
                    {
                        report.AddTable("Data", sortedEntries);
                        report.AddTable("Data1", sortedCodes);
                        report.SetValue("FromDate", startDate.ToShortDateString());
                        report.SetValue("ToDate", endDate.ToShortDateString());
                        report.SetValue("DonViTinh", DaldadexStatic.Company.DonViTien);
                        report.SetValue("DonVi", DaldadexStatic.Company.TenCongTy);
                        report.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        if (DaldadexStatic.Company.TenCongTyFSC != "")
                        {
                            // This credit text and the version prefix differ slightly from the
                            // ones in SoChiTiet_TK_Mau1thu.
                            report.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                            string version = "Daldadex " + Application.ProductVersion;
                            report.SetValue("PhienBan", version);
                        }
                        else
                        {
                            report.SetValue("Company", " ");
                            report.SetValue("PhienBan", " ");
                        }
                        // Any other QD value leaves the line empty.
                        if (DaldadexStatic.QD == QD.QD_48)
                        {
                            report.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        }
                        else if (DaldadexStatic.QD == QD.QD_15)
                        {
                            report.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        }
                        else
                        {
                            report.SetValue("QuyetDinh", "");
                        }
                        report.SetValue("TheoTaiKhoan", taiKhoan);
                        // This is the same account-name lookup and label rule as in
                        // SoChiTiet_TK_Mau1thu.
                        string cmdText = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + (taiKhoan ?? string.Empty).Replace("'", "''") + "'";
                        DataTable accountTable = this.sqlAssistant.GetDataTable(cmdText);
                        if (accountTable.Rows.Count == 0)
                        {
                            report.SetValue("TaiKhoan", taiKhoan);
                        }
                        else
                        {
                            report.SetValue("TaiKhoan", taiKhoan + " - " + accountTable.Rows[0][0].ToString());
                        }
                        // The file goes under pathTemp with a GUID name, and its path is the
                        // result.
                        report.Run(DaldadexStatic.pathTemplate + "Reports_SoChiTietTaiKhoanMau1.xlsx", pathTemp + @"\" + fileName + ".xls");
                        result = pathTemp + @"\" + fileName + ".xls";
                    }
                    else
                    {
                        result = null;
                    }
                }
            }
            return result;
        }
    }
}
