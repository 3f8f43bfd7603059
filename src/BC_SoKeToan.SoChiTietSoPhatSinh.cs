/*
 * Builds two ledger reports for chosen detail codes over a date range. Both call stored procedures
 * through sqlAssistant, then reshape the returned rows in memory with LINQ and DataTable.Merge.
 * SoChiTietSoPhatSinh calls its procedure once per selected detail and pools the postings. It then
 * either returns a DataTable with a header, postings, a total and a spacer row per code (trangthai
 * 1), or fills a FlexCel template and returns the written file's path. SoTongHopChiTietTaiKhoanthu
 * assigns each posting to one detail code and sums opening and period debit and credit per code
 * before rendering its own template. Both widen the dates to whole days, name the output with a
 * new GUID under pathTemp, and take header details from DaldadexStatic.Company.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using FlexCel.Report;

#endregion

namespace Daldadex.Reporting
{
    internal partial class BC_SoKeToan
    {
        /// <summary>
        /// Returns null when no detail is selected or the procedure runs return nothing. With
        /// trangthai 1 it returns a DataTable; otherwise it renders the template and returns the
        /// .xls path, so callers must check the runtime type. Each AIDChiTiet element is cast to
        /// DM_ChiTiet in the loop, so any other element type throws InvalidCastException.
        /// </summary>
        public object SoChiTietSoPhatSinh(
            DateTime startDate1,
            DateTime endDate1,
            string taiKhoanno,
            string taikhoanco,
            bool checkno,
            bool checkco,
            Guid IDNhom,
            ArrayList AIDChiTiet,
            int trangthai,
            string pathTemp
            )
        {
            // Widening both ends to whole days makes the range inclusive: 5/3 14:20 to 7/3 09:00
            // becomes 5/3 00:00:00 to 7/3 23:59:59.
            var startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            var endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);


            // A new GUID keeps each run's output file name unique under pathTemp.
            var reportName = Guid.NewGuid().ToString();
            object result = null;

            using (var fr = new FlexCelReport(true))
            {
                // taikhoan is built from both arguments before the branches below overwrite them,
                // so the title and the name lookup later use the caller's original accounts.
                var tkno = taiKhoanno + "," + taikhoanco;
                // Chuỗi  tài khoản
                var taikhoan = utility.SplitStringLoop(tkno);
                // These branches set the procedure's debit and credit account parameters. Both
                // checked passes taiKhoanno as both; debit only blanks the credit side; any other
                // case, including neither checked, moves taiKhoanno to the credit side and blanks
                // the debit side. The caller's own taikhoanco is never passed on.
                if (checkno && checkco)
                {
                    taikhoanco = taiKhoanno;
                }
                    // Tài Khoản Nợ 
                else if (checkno && !checkco)
                {
                    taikhoanco = "";
                }
                    // Tài Khoản Có
                else
                {
                    taikhoanco = taiKhoanno;
                    taiKhoanno = "";
                }

                // table pools every posting row and tableTK the code and name rows from all
                // procedure runs; both start with no columns and take their schema from the first
                // Merge.
                var table = new DataTable();
                var tableTK = new DataTable();


                // tableCT holds the selected details themselves; it joins the code list only after
                // the emptiness test below.
                var tableCT = new DataTable();
                tableCT.Columns.Add("MA", typeof(string));
                tableCT.Columns.Add("TEN", typeof(string));
                tableCT.Columns.Add("MAAO", typeof(string));
                string ma;
                if (AIDChiTiet.Count != 0)
                {
                    foreach (DM_ChiTiet chiTiet in AIDChiTiet)
                    {
                        // The "^" terminator is added before the code goes to the procedure, and
                        // the returned codes get it too, so every code compared later ends in "^".
                        ma = chiTiet.MaAo + "^";
                        var row = tableCT.NewRow();
                        row["MA"] = chiTiet.Ma;
                        row["TEN"] = chiTiet.Ten != "" ? chiTiet.Ten : "";
                        row["MAAO"] = ma;
                        tableCT.Rows.Add(row);
                        // One procedure call per selected detail: the date range, account sides
                        // and group stay the same, only the code changes.
                        var tableChiTiet =
                            sqlAssistant.storeTableParameterGroupSoChiTietSoPhatSinh("REPORTS_SOCHITIETSOPHATSINHNEW",
                                                                                     "Data", startDate, endDate,
                                                                                     taiKhoanno, taikhoanco, IDNhom, ma);

                        // linqTK and linqSoLieu project the same result rows, one as the code list
                        // and one as the postings.
                        var linqTK = (from myRow in tableChiTiet.Rows.Cast<DataRow>()

                                      select new
                                                 {
                                                     MA = myRow["MA"].ToString(),
                                                     TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                                     MAAO = myRow["MAAO"] + "^",
                                                 }).ToList();

                        var linqSoLieu =
                            (from myRow in tableChiTiet.Rows.Cast<DataRow>()
                             select new
                                        {
                                            ID=myRow["ID"].ToString(),
                                            IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                            CHA = myRow["CHA"].ToString(),
                                            MA = myRow["MA"].ToString(),
                                            MAAO = myRow["MAAO"] + "^",
                                            TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                            NGAYGHISO = myRow["NGAYGHISO"],
                                            NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                            SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                            HOTEN = myRow["HOTEN"].ToString(),
                                            DIENGIAI = myRow["DIENGIAI"].ToString(),
                                            TENTK = myRow["TENTK"].ToString(),
                                            SOTIENNO = myRow["SOTIENNO"],
                                            SOTIENCO = myRow["SOTIENCO"]
                                        }).ToList();
                        var tableTKchiTiet =
                            DataSetLinqOperators.CopyToDataTable2(linqTK);
                        tableTK.Merge(tableTKchiTiet);


                        var dataChiTiet =
                            DataSetLinqOperators.CopyToDataTable2(linqSoLieu);
                        table.Merge(dataChiTiet);
                    }
                }

                // Both tables are filled from the same result rows, so they are empty together:
                // when AIDChiTiet is empty or every run returned nothing, the method returns null.
                if (table.Rows.Count == 0 || tableTK.Rows.Count == 0)
                {
                    result = null;
                }
                else
                {
                    // Adding the selected details only after the test keeps them from making an
                    // empty result look non-empty.
                    tableTK.Merge(tableCT);
                    // This mode hands the table back to the caller; FlexCel is not run here.
                    if (trangthai == 1) // theo chứng từ
                    {
                        // The thirteen columns are addressed by index below. Columns 0–11 hold
                        // posting fields; column 12 (Dinhdang) is 1 on header and total rows and 0
                        // on postings and spacer rows.
                        var dtAllChuan = new DataTable();

                        dtAllChuan.Columns.Add("IDCHUNGTU", typeof(string));
                        dtAllChuan.Columns.Add("MAAO", typeof(string));
                        dtAllChuan.Columns.Add("MÃ", typeof(string));
                        dtAllChuan.Columns.Add("Tên", typeof(string));
                        dtAllChuan.Columns.Add("Ngày ghi sổ", typeof(string));
                        dtAllChuan.Columns.Add("Ngày chứng từ", typeof(string));
                        dtAllChuan.Columns.Add("Số chứng từ", typeof(string));
                        dtAllChuan.Columns.Add("Họ tên", typeof(string));
                        dtAllChuan.Columns.Add("Diễn giải", typeof(string));
                        dtAllChuan.Columns.Add("Tên tài khoản", typeof(string));
                        dtAllChuan.Columns.Add("_Số tiền nợ", typeof(string));
                        dtAllChuan.Columns.Add("_Số tiền có", typeof(string));
                        dtAllChuan.Columns.Add("Dinhdang", typeof(int));

                        // Distinct compares the anonymous objects by value, so a code and name
                        // returned by several runs, or both returned and selected, gets a single
                        // block.
                        var listTK = (from myRow in tableTK.Rows.Cast<DataRow>()
                                      select new
                                                 {

                                                     MA = myRow["MA"].ToString(),
                                                     TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                                     MAAO = myRow["MAAO"].ToString()
                                                 }).Distinct().ToList();
                        foreach (var item in listTK)
                        {
                            // Each item takes the postings its own procedure run returned, whose
                            // "^"-ended code equals the item's, so "1^" does not take "11^". The
                            // line's ID keeps two equal lines apart under Distinct; the rows are
                            // then ordered by the posting date.
                            var linqSoLieu =
                                (from myRow in table.Rows.Cast<DataRow>()
                                 where myRow["MAAO"].ToString() == item.MAAO
                                 select new
                                            {
                                                // MA and TEN are blank on posting lines, so only the
                                                // header row shows the code and name; MAAO gets a
                                                // second "^" here.
                                                ID = myRow["ID"].ToString(),
                                                IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                                MAAO = myRow["MAAO"] + "^",
                                                MA = "",
                                                TEN = "",
                                                NGAYGHISO = myRow["NGAYGHISO"].ToString(),
                                                NGAYCHUNGTU = myRow["NGAYCHUNGTU"].ToString(),
                                                SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                                HOTEN = myRow["HOTEN"].ToString(),
                                                DIENGIAI = myRow["DIENGIAI"].ToString(),
                                                TENTK = myRow["TENTK"].ToString(),
                                                SOTIENNO = myRow["SOTIENNO"],
                                                SOTIENCO = myRow["SOTIENCO"]
                                            }).Distinct().ToList().OrderBy(c => Convert.ToDateTime(c.NGAYGHISO));
                            // Thêm bằng tên tài khoản là header
                            // in Đậm
                            var rowITem = dtAllChuan.NewRow();
                            // The loop runs over columns 0 to 12. Column 8 (Diễn giải) carries the
                            // "code _ name" text and column 12 is set to 1.
                            for (var i = 0; i <= 12; i++)
                            {
                                if (i == 8)
                                {
                                    rowITem[i] = item.MA + " _ " + item.TEN;
                                }
                                else if (rowITem[i].GetType() == typeof(string))
                                {
                                    rowITem[i] = "";
                                }
                                else if (i == 12)
                                {
                                    rowITem[i] = 1;
                                }

                            }
                            dtAllChuan.Rows.Add(rowITem);
                            // The totals restart for each code block.
                            decimal tongSoTienNo = 0;
                            decimal tongSoTienCo = 0;
                            // Postings arrive in posting-date order. Convert.ToDateTime parses the
                            // text NGAYGHISO was turned into, so the stored date must read back
                            // under the current culture.
                            foreach (var row in linqSoLieu)
                            {
                                // Columns 0–11 take the posting's fields in table order, and 12 is
                                // 0 for a plain posting line.
                                var rowITemNew = dtAllChuan.NewRow();
                                rowITemNew[0] = row.IDCHUNGTU;
                                rowITemNew[1] = row.MAAO;
                                rowITemNew[2] = row.MA;
                                rowITemNew[3] = row.TEN;
                                rowITemNew[4] = row.NGAYGHISO;
                                rowITemNew[5] = row.NGAYCHUNGTU;
                                rowITemNew[6] = row.SOCHUNGTU;
                                rowITemNew[7] = row.HOTEN;
                                rowITemNew[8] = row.DIENGIAI;
                                rowITemNew[9] = row.TENTK;
                                rowITemNew[10] = row.SOTIENNO;
                                rowITemNew[11] = row.SOTIENCO;
                                rowITemNew[12] = 0;
                                // Convert.ToDecimal gets the raw cell object, so each amount must
                                // be a number.
                                tongSoTienNo += Convert.ToDecimal(row.SOTIENNO);
                                tongSoTienCo += Convert.ToDecimal(row.SOTIENCO);
                                dtAllChuan.Rows.Add(rowITemNew);


                            }
                            // Tổng cộng số phát sinh.

                            if (tongSoTienNo > 0 || tongSoTienCo > 0)
                            {
                                // A total row and a spacer row follow only when either total is
                                // positive; a block whose amounts sum to zero or below ends right
                                // after its postings. Example: debits 100 and 50 with credits 0
                                // give 150 and 0, so the total row shows 150 in column 10 and 0 in
                                // column 11.
                                var rowITemTongCong = dtAllChuan.NewRow();
                                for (var i = 0; i <= 12; i++)
                                {
                                    if (i == 8)
                                    {
                                        rowITemTongCong[i] = "Tổng cộng số phát sinh";
                                    }
                                    else if (i == 10 || i == 11)
                                    {
                                        if (i == 10)
                                        {
                                            rowITemTongCong[i] = tongSoTienNo;
                                        }
                                        else
                                        {
                                            rowITemTongCong[i] = tongSoTienCo;
                                        }
                                    }
                                    else if (rowITemTongCong[i].GetType() == typeof(string))
                                    {
                                        rowITemTongCong[i] = "";
                                    }
                                    else if (i == 12)
                                    {
                                        rowITemTongCong[12] = 1;
                                    }
                                }
                                dtAllChuan.Rows.Add(rowITemTongCong);
                                // The spacer row has empty text in every column and Dinhdang 0,
                                // separating this block from the next header.
                                var rowItemEnd = dtAllChuan.NewRow();
                                for (var i = 0; i <= 12; i++)
                                {
                                    if (i == 12)
                                    {
                                        rowItemEnd[i] = 0;
                                    }
                                    else
                                    {
                                        rowItemEnd[i] = "";
                                    }
                                }
                                dtAllChuan.Rows.Add(rowItemEnd);
                            }
                        }
                        if (dtAllChuan.Rows.Count > 0)
                        {
                            result = dtAllChuan;
                        }
                        else
                        {
                            result = null;
                        }
                    }
                        // Trạng thái = 2 :theo mã ảo
                    else
                    {
                        List<string> listMAAO;
                        var dtAllChuan = new DataTable();
                        var listTK = (from myRow in tableTK.Rows.Cast<DataRow>()

                                      select new
                                                 {

                                                     MA = myRow["MA"].ToString(),
                                                     TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                                     MAAO = myRow["MAAO"].ToString()
                                                 }).Distinct().ToList();
                        foreach (var item in listTK)
                        {
                            // Matching here is by substring, unlike the equality test in the other
                            // mode. A posting is taken by every item whose code occurs within its
                            // own: "11^" contains "1^", so a posting under "11^" is merged once
                            // for item "11^" and again for item "1^".
                            var linqSoLieu =
                                (from myRow in table.Rows.Cast<DataRow>()

                                 where myRow["MAAO"].ToString().Contains(item.MAAO)

                                 select new
                                            {
                                                ID = myRow["ID"].ToString(),
                                                IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                                CHA = myRow["CHA"].ToString(),
                                                MA = myRow["MA"].ToString(),
                                                MAAO = myRow["MAAO"].ToString(),
                                                TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                                NGAYGHISO = myRow["NGAYGHISO"],
                                                NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                                SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                                HOTEN = myRow["HOTEN"].ToString(),
                                                DIENGIAI = myRow["DIENGIAI"].ToString(),
                                                TENTK = myRow["TENTK"].ToString(),
                                                SOTIENNO = myRow["SOTIENNO"],
                                                SOTIENCO = myRow["SOTIENCO"]
                                            }).Distinct().ToList().OrderBy(c => c.NGAYGHISO);
                            var tableDataChiTietSoLieu = DataSetLinqOperators.CopyToDataTable2(linqSoLieu);
                            dtAllChuan.Merge(tableDataChiTietSoLieu);
                        }

                        // Distinct compares every field, including the posting ID. Repeated copies
                        // of one posting from overlapping items collapse to one, while separate
                        // postings with otherwise equal fields stay apart. OrderBy on the boxed
                        // posting date then sorts by date value.
                        var linqChiTiet = (from myRow in dtAllChuan.Rows.Cast<DataRow>()

                                      select new
                                                 {
                                                     ID = myRow["ID"].ToString(),
                                                     IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                                     CHA = myRow["CHA"].ToString(),
                                                     MA = myRow["MA"].ToString(),
                                                     MAAO = myRow["MAAO"].ToString(),
                                                     TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                                     NGAYGHISO = myRow["NGAYGHISO"],
                                                     NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                                     SOCHUNGTU = myRow["SOCHUNGTU"].ToString(),
                                                     HOTEN = myRow["HOTEN"].ToString(),
                                                     DIENGIAI = myRow["DIENGIAI"].ToString(),
                                                     TENTK = myRow["TENTK"].ToString(),
                                                     SOTIENNO = myRow["SOTIENNO"],
                                                     SOTIENCO = myRow["SOTIENCO"]
                                                 }).Distinct().ToList().OrderBy(c => c.NGAYGHISO);
                        // listMAAO holds the code of every kept posting, duplicates included; it
                        // only serves the membership test below.
                        listMAAO=new List<string>();

                        foreach (DataRow r in dtAllChuan.Rows)
                        {
                           
                                listMAAO.Add(r["MAAO"].ToString());
                           
               
                        }
                   


                        // The code list is turned into a table and back so it can be filtered by
                        // row. Only codes equal to some kept posting's code survive, so a selected
                        // detail with no posting under its exact code drops out of Data1 even when
                        // its sub-codes have postings.
                        var tableTKNew = DataSetLinqOperators.CopyToDataTable2(listTK);


                        // Ordering by the code string sorts as text, e.g. "10^" before "2^".
                        var listTKall = (from myRow in tableTKNew.Rows.Cast<DataRow>()

                                         where listMAAO.Contains(myRow["MAAO"].ToString())
                                      select new
                                                 {

                                                     MA = myRow["MA"].ToString(),
                                                     TEN = myRow["TEN"].ToString(),
                                                     MAAO = myRow["MAAO"].ToString()
                                                 }).Distinct().ToList().OrderBy(c=>c.MAAO);


                        // Data carries the postings and Data1 the code list; these are the table
                        // names the template is filled from.
                        fr.AddTable("Data", linqChiTiet);
                        fr.AddTable("Data1", listTKall);
                        fr.SetValue("FromDate", startDate.ToShortDateString());
                        fr.SetValue("ToDate", endDate.ToShortDateString());
                        fr.SetValue("DonViTinh",DaldadexStatic.Company.DonViTien);
                        fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                        fr.SetValue("DonVi",DaldadexStatic.Company.TenCongTy);
                        // A non-empty TenCongTyFSC adds the credit line and the running
                        // application's version. Otherwise a single space is set, so both fields
                        // still receive a value.
                        if (DaldadexStatic.Company.TenCongTyFSC != "")
                        {
                            fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                            var phienBan = "Daldadex " + System.Windows.Forms.Application.ProductVersion;
                            fr.SetValue("PhienBan", phienBan);
                        }
                        else
                        {
                            fr.SetValue("Company", " ");
                            fr.SetValue("PhienBan", " ");
                        }
                        // The regulation caption follows the global QD setting; any other value
                        // leaves it empty.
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
                        //Lấy Tên
                        var sql = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + (taikhoan ?? "").Replace("'", "''") + "'";
                        // The name lookup uses the combined account text built before the account
                        // swap. Quotes are doubled before the text goes into the SQL literal, and
                        // null becomes an empty string. With no matching account row, the bare
                        // text is shown.
                        var dtTenTK = sqlAssistant.GetDataTable(sql);
                        fr.SetValue("TheoTaiKhoan", taikhoan);
                        if (dtTenTK.Rows.Count == 0)
                        {
                            fr.SetValue("TaiKhoan", taikhoan);
                        }
                        else
                        {
                            fr.SetValue("TAIKHOAN", taikhoan + " - " + dtTenTK.Rows[0][0]);
                        }
                        // Run reads the template from DaldadexStatic.pathTemplate and writes
                        // pathTemp\GUID.xls; that path becomes the result.
                        fr.Run(DaldadexStatic.pathTemplate + "Reports_SoChiTietSoPhatSinh.xlsx", pathTemp + "\\" + reportName + ".xls");
                        result = pathTemp + "\\" + reportName + ".xls";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Summarises one account's debit and credit per detail code. It returns an empty string
        /// when nothing is found, otherwise the path of the written .xls.
        /// </summary>
        public string SoTongHopChiTietTaiKhoanthu(DateTime startDate1,
                                                  DateTime endDate1,
                                                  string taiKhoan,
                                                  Guid IDNhom, String pathTemp
            )
        {
            var reportName = Guid.NewGuid().ToString();
            var startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            var endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // namHienTai is 1 January of the start date's year, passed to the procedure with the
            // range; a start of 15/06 gives 01/01 of that year.
            var namHienTai = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
            var result = string.Empty;
            using (var fr = new FlexCelReport(true))
            {
                //Get Data
                var dtTT = new DataTable();
                // Raw postings for the account, group and range. Their dates and amounts are
                // parsed from text below, so each must be non-null and readable.
                var tableData = sqlAssistant.storeTableParameterSoTHCTTaiKhoan("REPORTS_SOTHCHITIETTAIKHOANXOA", "Data",
                                                                           startDate, endDate, namHienTai, taiKhoan, IDNhom);

                // The group's detail codes; their order decides which code takes a posting below.
                var dataMaAo = sqlAssistant.storeTableParameterIDNHOM("REPORTS_GETMAOAODMCHITIET", "Data", IDNhom);
                // List Mã AO_chi tiết
                var linqListMaAOCT = (from myRow in dataMaAo.Rows.Cast<DataRow>()
                                      select new
                                                 {
                                                     MA = myRow["MA"].ToString(),
                                                     TEN = myRow["TEN"].ToString(),
                                                     MAAO = myRow["MAAO"] + "^"
                                                 }).ToList();

                // Tạo mấy bang từ mã Ao
                // A posting is taken once, by the first item whose code it contains: the rows are
                // grouped by their own code below, so a second copy would count it twice.
               foreach (var item in linqListMaAOCT)
                {
                    // First throws if no listed code occurs in a posting's code, so every returned
                    // posting must contain at least one. Example: with "5^" listed before "15^", a
                    // posting coded "15^3" contains both and goes to "5^". The == compares
                    // references, which works because First returns the instance held in the list;
                    // of two equal entries only the earlier takes rows.
                    var tableMaAoChuan = (from myRow in tableData.Rows.Cast<DataRow>()
                                          where linqListMaAOCT.First(i => myRow["MAAO"].ToString().Contains(i.MAAO)) == item
                                          select new
                                                     {
                                                         MA=myRow["MA"].ToString(),
                                                         TEN = myRow["TEN"].ToString(),
                                                         MAAO = myRow["MAAO"].ToString(),
                                                         NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Date,
                                                         NGAYCHUNGTU =
                                                             Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).Date,
                                                         SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()),
                                                         SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString())
                                                     }).ToList();
                        var dtMaAoChuan = DataSetLinqOperators.CopyToDataTable2(tableMaAoChuan);
                        dtTT.Merge(dtMaAoChuan);
                    }
                // No posting was taken by any code, so the method returns an empty string and
                // writes no file.
                if (dtTT.Rows.Count == 0)
                {
                    result = string.Empty;
                }
                else
                {
                    // The pooled rows are read back from dtTT and parsed again into dates and
                    // decimals for the grouping.
                    var linqSoLieu = (from myRow in dtTT.Rows.Cast<DataRow>()
                                    select new
                                    {
                                        MA = myRow["MA"].ToString(),
                                        TEN = myRow["TEN"].ToString(),
                                        MAAO = myRow["MAAO"].ToString(),
                                        NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).Date,
                                        NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).Date,
                                        SOTIENNO = Convert.ToDecimal(myRow["SOTIENNO"].ToString()),
                                        SOTIENCO = Convert.ToDecimal(myRow["SOTIENCO"].ToString())
                                    }).ToList();

                    // Grouping uses the posting's own MA, TEN and MAAO, not the list item that
                    // took it. Postings dated before startDate count as opening debit and credit,
                    // kept apart and not netted; the rest form the period totals, which SOTIENNO
                    // and SOTIENCO repeat. Example: debit 100 on 10/01 and credit 40 on 05/02 with
                    // a start of 01/02 give opening debit 100, opening credit 0, period debit 0
                    // and period credit 40.
                    var query = (from dd in linqSoLieu
                                group dd by new { dd.MA, dd.TEN, dd.MAAO } into g
                                select
                                    new
                                        {
                                            MA = g.Key.MA,
                                            TEN = g.Key.TEN,
                                            MAAO = g.Key.MAAO,
                                            DUNODAUKY = g.Sum(c => c.NGAYGHISO < startDate ? c.SOTIENNO : 0),
                                            DUCODAUKY = g.Sum(c => c.NGAYGHISO < startDate ? c.SOTIENCO : 0),
                                            TONGPHATSINHNO = g.Sum(c => c.NGAYGHISO >= startDate ? c.SOTIENNO : 0),
                                            TONGPHATSINHCO = g.Sum(c => c.NGAYGHISO >= startDate ? c.SOTIENCO : 0),
                                            SOTIENNO = g.Sum(c => c.NGAYGHISO >= startDate ? c.SOTIENNO : 0),
                                            SOTIENCO = g.Sum(c => c.NGAYGHISO >= startDate ? c.SOTIENCO : 0)
                                        }).ToList();
                    // Only the one table, Data, goes to this template.
                    fr.AddTable("Data", query);
                    fr.SetValue("FromDate", startDate.ToShortDateString());
                    fr.SetValue("ToDate", endDate.ToShortDateString());
                    fr.SetValue("DonViTinh",DaldadexStatic.Company.DonViTien);
                    fr.SetValue("DiaChi", DaldadexStatic.Company.DiaChi);
                    fr.SetValue("DonVi",DaldadexStatic.Company.TenCongTy);
                    if (DaldadexStatic.Company.TenCongTyFSC != "")
                    {
                        fr.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + DaldadexStatic.Company.TenCongTyFSC);
                        var phienBan = "Daldadex " + System.Windows.Forms.Application.ProductVersion;
                        fr.SetValue("PhienBan", phienBan);
                    }
                    else
                    {
                        fr.SetValue("Company", " ");
                        fr.SetValue("PhienBan", " ");
                    }

                    // The regulation caption is always empty in this report.
                    fr.SetValue("QuyetDinh", "");
                    fr.SetValue("TheoTaiKhoan", taiKhoan);
                    //Lấy Tên
                    var sql = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + (taiKhoan ?? "").Replace("'", "''") + "'";
                    // Looks up the single account's name, with quotes doubled. When no row comes
                    // back, only the code is shown.
                    var dtTenTK = sqlAssistant.GetDataTable(sql);
                    if (dtTenTK.Rows.Count == 0)
                    {
                        fr.SetValue("TaiKhoan", taiKhoan);
                    }
                    else
                    {
                        fr.SetValue("TaiKhoan", taiKhoan + " - " + dtTenTK.Rows[0][0]);
                    }

                    // The file is written as pathTemp\GUID.xls from the template under
                    // DaldadexStatic.pathTemplate, and that path is returned.
                    fr.Run(DaldadexStatic.pathTemplate + "Reports_SoTongHopChiTietTaiKhoanTheoChiTiet.xlsx", pathTemp + "\\" + reportName + ".xls");
                    result = pathTemp + "\\" + reportName + ".xls";
                }
            }


            return result;
        }
    }
}
