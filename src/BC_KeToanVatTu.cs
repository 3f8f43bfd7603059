using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FlexCel.Report;

namespace Daldadex.Reporting
{
    /// <summary>
    /// Builds the materials accounting reports. Each method normalises the date range, queries
    /// stored procedures through sqlAssistant and then either returns a grid table or fills a
    /// FlexCel template under pathTemplate.
    /// </summary>
    internal class BC_KeToanVatTu
    {
        /// <summary>
        /// Stock card report. With trangthai 1 it returns a DataTable for display. Otherwise it
        /// fills the template and returns the written file path. It returns null when there is
        /// nothing to show. Callers must check the runtime type of the result.
        /// </summary>
        public object TheKho(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, System.Collections.ArrayList AIDChiTiet, int trangthai, string pathTemp)
        {            
            // Whole days are used: the start is moved to 00:00:00 and the end to 23:59:59, so the
            // time parts of the incoming dates are ignored.
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);            
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // Reset in the finally block below, so an exception in any query or in the template
            // run does not leave the wait cursor on.
            System.Windows.Forms.Application.UseWaitCursor = true;
            
            // A fresh GUID names the output file, so repeated or concurrent runs in the same
            // pathTemp never overwrite each other.
            string FName = System.Guid.NewGuid().ToString();
            object result = null;
            try
            {
            using (var xls = new FlexCelReport(true))
            {
                DataTable dt = new DataTable();
                DataTable dt2 = new DataTable();
                DataTable dt1 = new DataTable();
                #region pre tabel for MAAO
                dt1.Columns.Add("MA", typeof(string));
                dt1.Columns.Add("TEN", typeof(string));
                dt1.Columns.Add("MAAO", typeof(string));
                dt1.Columns.Add("DVT", typeof(string));
                // Every element must be a DM_ChiTiet. Any other type throws InvalidCastException,
                // and a null element throws on dmct.Ma.
                foreach (Daldadex.Common.Entity.DM_ChiTiet dmct in AIDChiTiet)
                {
                    //TEN DVT
                    string dvtquery="select DVT from DM_CHITIETVATTU where ma='"+SqlText(dmct.Ma)+"' and UUID_TO_CHAR(IDNHOM)='"+IDNhom.ToFireBird()+"'";
                    // Unit lookup by code within the group. The first row wins and a missing unit
                    // becomes an empty string.
                    DataTable dtdvt=sqlAssistant.GetDataTable(dvtquery);

                    // The selected item's code gets the same "^" terminator as the codes returned
                    // by the procedure. This lets both be matched by the prefix test later.
                    string maAO = dmct.MaAo + "^";
                    DataRow dr1 = dt1.NewRow();
                    dr1["MA"] = dmct.Ma;
                    dr1["TEN"] = (dmct.Ten != "") ? dmct.Ten : "";
                    dr1["MAAO"] = maAO;
                    if (dtdvt.Rows.Count == 0)
                        dr1["DVT"] = "";
                    else
                        dr1["DVT"] = dtdvt.Rows[0][0].ToString();

                    dt1.Rows.Add(dr1);        
                    // One procedure call per selected item, so the run time grows with the size of
                    // the selection.
                    DataTable dtr1 = sqlAssistant.storetableSoCTTaiKhoan("REPORTS_THEKHO", "Data", startDate, endDate, taiKhoan, IDNhom, maAO);                   
                    var lst = (from myRow in dtr1.Rows.Cast<DataRow>()
                               select new
                               {
                                   MA = myRow["MA"].ToString(),
                                   TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                   MAAO = myRow["MAAO"] + "^",
                                   DVT = myRow["DVT"].ToString()
                               }).ToList();

                    DataTable dt12 = DataSetLinqOperators.CopyToDataTable2(lst);                    
                    // The tables have no primary key, so Merge appends rows. Duplicates from
                    // overlapping selections stay until the Distinct calls below.
                    dt2.Merge(dt12);
                    dt.Merge(dtr1);
                }
                // Selected items are added after the procedure rows, so an item still gets a group
                // when the procedure returned nothing for it.
                dt2.Merge(dt1);
                #endregion
                if (trangthai == 1)
                { 
                    #region tao table
                    DataTable dttable = new DataTable();
                    dttable.Columns.Add("IDCHUNGTU", typeof(string));
                    dttable.Columns.Add("MAAO", typeof(string));
                    dttable.Columns.Add("MÃ", typeof(string));
                    dttable.Columns.Add("Tên", typeof(string));
                    dttable.Columns.Add("Ngày ghi sổ", typeof(string));
                    dttable.Columns.Add("Ngày chứng từ", typeof(string));
                    dttable.Columns.Add("Phiếu thu", typeof(string));
                    dttable.Columns.Add("Phiếu chi", typeof(string));
                    dttable.Columns.Add("Họ tên", typeof(string));
                    dttable.Columns.Add("Diễn giải", typeof(string));
                    dttable.Columns.Add("_Số lượng nhập", typeof(string));
                    dttable.Columns.Add("_Số lượng xuất", typeof(string));
                    dttable.Columns.Add("_Tồn", typeof(string));
                    dttable.Columns.Add("Dinhdang", typeof(int));
                    #endregion
                    var lstMA =
                    (from myRow in dt2.Rows.Cast<DataRow>()
                     select new
                     {
                         MA = myRow["MA"].ToString(),
                         TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                         MAAO = myRow["MAAO"].ToString()
                     }).Distinct().ToList();
                  
                    foreach (var item in lstMA)
                    {
                        // Opening quantity as of startDate. The procedure must return at least one
                        // row whose first column converts to decimal, or this throws.
                        decimal tonDKTemp = Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SOLUONGTONVATU", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0][0].ToString());
                        // ID is part of the projection, so Distinct only removes exact repeats of
                        // the same row.
                        var lstItem = (from myRow in dt.Rows.Cast<DataRow>()
                                       where (myRow["MAAO"].ToString() + '^').Length >= item.MAAO.Length && (myRow["MAAO"].ToString() + '^').Substring(0, item.MAAO.Length) == item.MAAO
                                       select new
                                       {
                                           ID = myRow["ID"].ToString(),
                                           IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                           CHA = myRow["CHA"].ToString(),
                                           MA = myRow["MA"].ToString(),
                                           MAAO = item.MAAO,
                                           TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                           NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                           NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                           HOTEN = myRow["HOTEN"].ToString(),
                                           DIENGIAI = myRow["DIENGIAI"].ToString(),
                                           PHIEUTHU = myRow["PHIEUTHU"].ToString(),
                                           PHIEUCHI = myRow["PHIEUCHI"].ToString(),
                                           SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                           SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"]
                                       }).Distinct().ToList();
                        // NGAYGHISO was turned into a short date string above, so it is parsed
                        // back to order it. This depends on the current culture reading its own
                        // short format. The time of day is lost, and OrderBy is stable, so rows on
                        // the same day keep their source order.
                        var lstId = lstItem.OrderBy(c => Convert.ToDateTime(c.NGAYGHISO));
                        // A group is printed when the opening quantity is positive or the item has
                        // movements. A zero or negative opening with no movement leaves the item
                        // out entirely.
                        if (tonDKTemp > 0 || lstId.Count() > 0)
                        {
                            DataRow drTemp = dttable.NewRow();
                            // The loop bound 13 must equal the last index of dttable's 14 columns.
                            // Index 9 is "Diễn giải", which carries the item heading. Index 13 is
                            // Dinhdang, set to 1 on heading, opening and total rows and to 0 on
                            // detail and spacer rows.
                            for (int i = 0; i <= 13; i++) // cac cot nam ngang
                            {
                                if (i == 9) { drTemp[i] = (item.MA + " _ " + item.TEN); }
                                else
                                    if (drTemp[i].GetType() == typeof(System.String))
                                        drTemp[i] = "";
                                    else if (i == 13) { drTemp[i] = 1; }
                            }
                            dttable.Rows.Add(drTemp);

                            DataRow drTon = dttable.NewRow();
                            for (int i = 0; i <= 13; i++) // cac cot nam ngang
                            {
                                // The opening quantity goes into column 12 ("_Tồn"), the same
                                // column the detail rows use for their running balance.
                                if (i == 9)
                                    drTon[i] = "tồn đầu kỳ";
                                else
                                    if (i == 12) { drTon[i] = tonDKTemp; }
                                else
                                        if (drTon[i].GetType() == typeof(System.String))
                                    drTon[i] = "";
                                else if (i == 13) { drTon[i] = 1; }
                            }
                            dttable.Rows.Add(drTon);

                            decimal tongSL = 0, tongSLN = 0, tongSLX = 0;
                            foreach (var itm1 in lstId)
                            {
                                DataRow dr = dttable.NewRow();
                                dr[0] = itm1.IDCHUNGTU;
                                dr[1] = itm1.MAAO;
                                dr[2] = itm1.MA;
                                dr[3] = itm1.TEN;
                                dr[4] = itm1.NGAYGHISO;
                                dr[5] = itm1.NGAYCHUNGTU;
                                dr[6] = itm1.PHIEUTHU;
                                dr[7] = itm1.PHIEUCHI;
                                dr[8] = itm1.HOTEN;
                                dr[9] = itm1.DIENGIAI;
                                // The quantity columns of dttable are typed string, so these
                                // decimals are stored as text.
                                dr[10] = itm1.SOLUONGNHAP;
                                dr[11] = itm1.SOLUONGXUAT;
                                // Running balance: each row starts from the previous row's closing
                                // quantity. For example, an opening of 10, a receipt of 5 and an
                                // issue of 3 give 12, and the next row starts from 12.
                                tongSL = tonDKTemp + itm1.SOLUONGNHAP - itm1.SOLUONGXUAT;
                                dr[12] = tongSL;
                                dr[13] = 0;

                                tonDKTemp = tongSL;
                                tongSLN += itm1.SOLUONGNHAP;
                                tongSLX += itm1.SOLUONGXUAT;
                                dttable.Rows.Add(dr);
                            }
                            // The total row appears only when some receipt or issue quantity is
                            // positive. A group with only an opening balance ends without one.
                            if (tongSLN > 0 || tongSLX > 0)
                            {
                                DataRow dr3 = dttable.NewRow();
                                for (int i = 0; i <= 13; i++) // cac cot nam ngang
                                {
                                    if (i == 9)
                                        dr3[i] = "Cộng ";
                                    else
                                        if (i == 10 || i == 11 || i == 12)
                                    {
                                        if (i == 10) { dr3[i] = tongSLN; }
                                        if (i == 11) { dr3[i] = tongSLX; }
                                        if (i == 12) { dr3[i] = tongSL; }
                                    }
                                    else
                                            if (dr3[i].GetType() == typeof(System.String))
                                        dr3[i] = "";
                                    else if (i == 13) { dr3[13] = 1; }
                                }
                                dttable.Rows.Add(dr3);
                            }
                            // A blank row with flag 0 ends each item's group and separates it from
                            // the next heading.
                            DataRow drnew = dttable.NewRow();
                            for (int i = 0; i <= 13; i++)
                            {
                                if (i == 13)
                                    drnew[i] = 0;
                                else
                                    drnew[i] = "";
                            }
                            dttable.Rows.Add(drnew);
                        }

                    }
                    if (dttable.Rows.Count > 0)
                        result = dttable;
                    else
                        result = null;
                }
                else
                {
                    // An empty dt2 means nothing was selected, so no file is written and null is
                    // returned.
                    if (dt2.Rows.Count == 0)
                        result = null;
                    else
                    {
                        DataTable dtReportData = new DataTable();
                        var lstMAAO =
                        (from myRow in dt2.Rows.Cast<DataRow>()
                         select new
                         {
                             MA = myRow["MA"].ToString(),
                             TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                             MAAO = myRow["MAAO"].ToString(),
                             DVT = myRow["DVT"].ToString()
                         }).Distinct().ToList();
                        foreach (var item in lstMAAO)
                        {
                            var lstItem = (from myRow in dt.Rows.Cast<DataRow>()
                                           where (myRow["MAAO"].ToString() + '^').Length >= item.MAAO.Length && (myRow["MAAO"].ToString() + '^').Substring(0, item.MAAO.Length) == item.MAAO
                                           select new
                                           {
                                               ID = myRow["ID"].ToString(),
                                               IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                               CHA = myRow["CHA"].ToString(),
                                               MA = myRow["MA"].ToString(),
                                               MAAO = item.MAAO,
                                               TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                               NGAYGHISO = myRow["NGAYGHISO"],
                                               NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                               HOTEN = myRow["HOTEN"].ToString(),
                                               DIENGIAI = myRow["DIENGIAI"].ToString(),
                                               PHIEUTHU = myRow["PHIEUTHU"].ToString(),
                                               PHIEUCHI = myRow["PHIEUCHI"].ToString(),
                                               DVT = myRow["DVT"].ToString(),
                                               SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                               SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"]
                                           }).ToList();
                            DataTable dtTemp = DataSetLinqOperators.CopyToDataTable2(lstItem);
                            dtReportData.Merge(dtTemp);
                        }
                        // Ordering on object values relies on every NGAYGHISO being the same
                        // comparable type.
                        var lst_Data2 = ((from myRow in dtReportData.Rows.Cast<DataRow>()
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
                                              HOTEN = myRow["HOTEN"].ToString(),
                                              DIENGIAI = myRow["DIENGIAI"].ToString(),
                                              PHIEUTHU = myRow["PHIEUTHU"].ToString(),
                                              PHIEUCHI = myRow["PHIEUCHI"].ToString(),
                                              SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                              SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"]
                                          }).Distinct().ToList()).OrderBy(c => c.NGAYGHISO);


                        List<string> listMAAO = new List<string>();
                        foreach (DataRow r in dtReportData.Rows)
                        {
                            listMAAO.Add(r["MAAO"].ToString());
                        }

                        // The table for "Data1" is built from the distinct item list lstMAAO.
                        // listMAAO is a different list: the item codes that actually have
                        // movements.
                        DataTable dtTemp1 = DataSetLinqOperators.CopyToDataTable2(lstMAAO);

                        // lọc những cái có phát sinh
                        var dt_Data1 = (from myRow in dtTemp1.Rows.Cast<DataRow>()
                                        where listMAAO.Contains(myRow["MAAO"].ToString()) || (Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, myRow["MAAO"].ToString(), taiKhoan).Rows[0][0].ToString()) != 0)
                                        select new
                                        {
                                            MA = myRow["MA"].ToString(),
                                            TEN = myRow["TEN"].ToString(),
                                            MAAO = myRow["MAAO"].ToString(),
                                            DVT = myRow["DVT"].ToString(),
                                            SOLUONG = Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SOLUONGTONVATU", "Data", startDate, IDNhom, myRow["MAAO"].ToString(), taiKhoan).Rows[0][0].ToString())
                                        }).Distinct().ToList().OrderBy(c => c.MAAO);
                        // When no item survives the filter, no file is written and null is
                        // returned.
                        if (dt_Data1.Count() != 0)
                        {
                            // The names given to AddTable and SetValue must match the names used
                            // in the template, or those cells stay unfilled.
                            xls.AddTable("Data", lst_Data2);
                            xls.AddTable("Data1", dt_Data1);
                            xls.SetValue("FromDate", startDate.ToShortDateString());
                            xls.SetValue("ToDate", endDate.ToShortDateString());
                            xls.SetValue("DonViTien", Common.Utils.DaldadexStatic.Company.DonViTien);
                            xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                            xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                            // The credit and version lines are filled only when TenCongTyMIRINIA
                            // is set. Otherwise single spaces are written.
                            if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                            {
                                xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                                string phienban = "Daldadex " + Application.ProductVersion;
                                xls.SetValue("PhienBan", phienban);
                            }
                            else
                            {
                                xls.SetValue("Company", " ");
                                xls.SetValue("PhienBan", " ");
                            }
                            // The QD setting chooses the form number and the regulation caption.
                            // Any other value leaves both blank.
                            if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                            {
                                xls.SetValue("MauSo", "Mẫu số S09 DNN");
                                xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                            }
                            else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                            {
                                xls.SetValue("MauSo", "Mẫu số S12-DN");
                                xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                            }
                            else
                            {
                                xls.SetValue("MauSo", "");
                                xls.SetValue("QuyetDinh", "");
                            }

                            // The result is the same path the template was written to, so the
                            // caller opens exactly this file.
                            xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_TheKho.xlsx", pathTemp + "\\" + FName + ".xls");
                            result = pathTemp + "\\" + FName + ".xls";
                        }
                        else result = null;
                    }
                }
            }
            }
            finally
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            return result;
        }

        /// <summary>
        /// Detail ledger of materials and tools, with quantity and value. It has the same return
        /// contract as TheKho: a DataTable when trangthai is 1, a file path otherwise, and null
        /// when empty.
        /// </summary>
        public object SoChiTietVatTuDungCu(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, System.Collections.ArrayList AIDChiTiet, int trangthai, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            string FName = System.Guid.NewGuid().ToString();
            object result = null;
            using (var xls = new FlexCelReport(true))
            {
                DataTable dtReportData = new DataTable();
                DataTable dt1 = new DataTable();
                DataTable dt2 = new DataTable();

                #region pre tabel for MAAO
                dt1.Columns.Add("MA", typeof(string));
                dt1.Columns.Add("TEN", typeof(string));
                dt1.Columns.Add("MAAO", typeof(string));
                // With an empty selection the loop is skipped and dt2 ends up empty, which leads
                // to null below when trangthai is not 1.
                if (AIDChiTiet.Count != 0)
                {
                    foreach (Daldadex.Common.Entity.DM_ChiTiet dmct in AIDChiTiet)
                    {
                        string maAO = dmct.MaAo + "^";
                        DataRow dr1 = dt1.NewRow();
                        dr1["MA"] = dmct.Ma;
                        dr1["TEN"] = (dmct.Ten != "") ? dmct.Ten : "";
                        dr1["MAAO"] = maAO;
                        dt1.Rows.Add(dr1);                        
                        // Each selected item costs one procedure call. Its rows feed two tables:
                        // item codes into dt2 and movement rows into dtReportData.
                        DataTable dtr1 = sqlAssistant.storetableSoCTTaiKhoan("REPORTS_SOCHITIETVATTUDUNGCU", "Data", startDate, endDate, taiKhoan, IDNhom, maAO);
                        var lst = (from myRow in dtr1.Rows.Cast<DataRow>() // trả về list kiểu datatable 
                                   select new
                                   {
                                       MA = myRow["MA"].ToString(),
                                       TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                       MAAO = myRow["MAAO"] + "^"
                                   }).ToList();
                        var lst1 = (
                               from myRow in dtr1.Rows.Cast<DataRow>()
                               select new
                               {
                                   // The procedure's IDDANHMUC column is renamed to ID here. The
                                   // code below reads "ID".
                                   ID = myRow["IDDANHMUC"].ToString(),
                                   IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                   CHA = myRow["CHA"].ToString(),
                                   MA = myRow["MA"].ToString(),
                                   MAAO = myRow["MAAO"] + "^",
                                   TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                   NGAYGHISO = myRow["NGAYGHISO"],
                                   NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                   SOCHUNGTU = myRow["SOCHUNGTU"],
                                   HOTEN = myRow["HOTEN"].ToString(),
                                   DIENGIAI = myRow["DIENGIAI"].ToString(),
                                   DONGIA = (decimal)myRow["DONGIA"],
                                   SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                   SOTIENNHAP = (decimal)myRow["SOTIENNHAP"],
                                   SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"],
                                   SOTIENXUAT = (decimal)myRow["SOTIENXUAT"]
                               }).ToList();
                        DataTable dt12 = DataSetLinqOperators.CopyToDataTable2(lst);                        
                        dt2.Merge(dt12);
                        DataTable dt21 = DataSetLinqOperators.CopyToDataTable2(lst1);
                        dtReportData.Merge(dt21);
                    }
                }
                // Selected items are appended after the procedure's item rows, so each selected
                // item gets a group even without movements.
                dt2.Merge(dt1);

                #endregion
                if (trangthai == 1)
                {
                    #region tao table
                    DataTable dttable = new DataTable();
                    dttable.Columns.Add("IDCHUNGTU", typeof(string));
                    dttable.Columns.Add("MAAO", typeof(string));
                    dttable.Columns.Add("MÃ", typeof(string));
                    dttable.Columns.Add("Tên", typeof(string));
                    dttable.Columns.Add("Ngày ghi sổ", typeof(string));
                    dttable.Columns.Add("Ngày chứng từ", typeof(string));
                    dttable.Columns.Add("Số chứng từ", typeof(string));
                    dttable.Columns.Add("Họ tên", typeof(string));
                    dttable.Columns.Add("Diễn giải", typeof(string));
                    dttable.Columns.Add("_Đơn giá", typeof(string));
                    dttable.Columns.Add("_Số lượng nhập", typeof(string));
                    dttable.Columns.Add("_Số tiền nhập", typeof(string));
                    dttable.Columns.Add("_Số lượng xuất", typeof(string));
                    dttable.Columns.Add("_Số tiền xuất", typeof(string));
                    dttable.Columns.Add("_Số lượng tồn", typeof(string));
                    dttable.Columns.Add("_Số tiền tồn", typeof(string));
                    dttable.Columns.Add("Dinhdang", typeof(int));

                    #endregion
                    var lstMA =
                    (from myRow in dt2.Rows.Cast<DataRow>()
                     select new
                     {
                         MA = myRow["MA"].ToString(),
                         TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                         MAAO = myRow["MAAO"].ToString()
                     }).Distinct().ToList();
                  
                    decimal tondkSL = 0;
                    decimal tondkST = 0;
                    foreach (var item in lstMA)
                    {
                        // Opening quantity and value as of startDate, read from the SOLUONG and
                        // SOTIEN columns of the first row. An empty result throws.
                        tondkSL = Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTTONVATU", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0]["SOLUONG"].ToString());
                        tondkST = Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTTONVATU", "Data", startDate, IDNhom, item.MAAO, taiKhoan).Rows[0]["SOTIEN"].ToString());
                        var lstItem = (from myRow in dtReportData.Rows.Cast<DataRow>()
                                       where myRow["MAAO"].ToString().Length >= item.MAAO.Length && myRow["MAAO"].ToString().Substring(0, item.MAAO.Length) == item.MAAO
                                       select new
                                       {
                                           ID = myRow["ID"].ToString(),
                                           IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                           CHA = myRow["CHA"].ToString(),
                                           MA = myRow["MA"].ToString(),
                                           MAAO = item.MAAO,
                                           TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                           NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                           NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                           SOCHUNGTU = myRow["SOCHUNGTU"],
                                           HOTEN = myRow["HOTEN"].ToString(),
                                           DIENGIAI = myRow["DIENGIAI"].ToString(),
                                           DONGIA = (decimal)myRow["DONGIA"],
                                           SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                           SOTIENNHAP = (decimal)myRow["SOTIENNHAP"],
                                           SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"],
                                           SOTIENXUAT = (decimal)myRow["SOTIENXUAT"]
                                       })
                                      .Distinct().ToList();

                        // Ordering uses the short date string parsed back, so rows on the same day
                        // keep the order they had in dtReportData.
                        var lstId = lstItem.OrderBy(c => Convert.ToDateTime(c.NGAYGHISO));
                        // Only the opening quantity is tested. An item with zero quantity but a
                        // nonzero opening value and no movements is left out.
                        if (tondkSL > 0 || lstId.Count() > 0)
                        {
                            DataRow drTemp = dttable.NewRow();
                            // Bounds 0..16 cover the 17 grid columns. Index 8 is "Diễn giải" for
                            // the heading text and index 16 is the Dinhdang flag.
                            for (int i = 0; i <= 16; i++) // cac cot nam ngang
                            {
                                if (i == 8) { drTemp[i] = (item.MA + " _ " + item.TEN); }
                                else
                                    if (drTemp[i].GetType() == typeof(System.String))
                                    drTemp[i] = "";
                                else if (i == 16) { drTemp[i] = 1; }
                            }
                            dttable.Rows.Add(drTemp);

                            DataRow drTon = dttable.NewRow();
                            for (int i = 0; i <= 16; i++) // cac cot nam ngang
                            {
                                // The opening quantity goes into column 14 and the opening value
                                // into column 15, the columns where detail rows put their running
                                // balance.
                                if (i == 8)
                                    drTon[i] = "Số dư đầu kỳ";
                                else
                                    if (i == 14) { drTon[i] = tondkSL; }
                                else
                                        if (i == 15) { drTon[i] = tondkST; }
                                else
                                            if (drTon[i].GetType() == typeof(System.String))
                                    drTon[i] = "";
                                else if (i == 16) { drTon[i] = 1; }
                            }
                            dttable.Rows.Add(drTon);

                            decimal tongDG = 0, tongSLN = 0, tongSTN = 0, tongSLX = 0, tongSTX = 0, tongSL = 0, tongST = 0;
                            foreach (var itm1 in lstId)
                            {
                                DataRow dr = dttable.NewRow();
                                dr[0] = itm1.IDCHUNGTU;
                                dr[1] = itm1.MAAO;
                                dr[2] = itm1.MA;
                                dr[3] = itm1.TEN;
                                dr[4] = itm1.NGAYGHISO;
                                dr[5] = itm1.NGAYCHUNGTU;
                                dr[6] = itm1.SOCHUNGTU;
                                dr[7] = itm1.HOTEN;
                                dr[8] = itm1.DIENGIAI;
                                dr[9] = itm1.DONGIA;
                                dr[10] = itm1.SOLUONGNHAP;
                                dr[11] = itm1.SOTIENNHAP;
                                dr[12] = itm1.SOLUONGXUAT;
                                dr[13] = itm1.SOTIENXUAT;
                                tongSL = tondkSL + itm1.SOLUONGNHAP - itm1.SOLUONGXUAT;
                                tongST = tondkST + itm1.SOTIENNHAP - itm1.SOTIENXUAT;
                                dr[14] = tongSL;
                                dr[15] = tongST;
                                dr[16] = 0;

                                tongDG += itm1.DONGIA;
                                tongSLN += itm1.SOLUONGNHAP;
                                tongSTN += itm1.SOTIENNHAP;
                                tongSLX += itm1.SOLUONGXUAT;
                                tongSTX += itm1.SOTIENXUAT;
                                tondkSL = tongSL;
                                tondkST = tongST;
                                dttable.Rows.Add(dr);
                            }

                            // This report always adds the total row, even when the item has no
                            // movement rows.
                            DataRow dr3 = dttable.NewRow();
                            for (int i = 0; i <= 16; i++) // cac cot nam ngang
                            {
                                if (i == 8)
                                    dr3[i] = "Cộng";
                                else
                                    if (i < 16)
                                {
                                    // This total is the plain sum of the unit prices on every
                                    // detail row, not a weighted price.
                                    if (i == 9) { dr3[9] = tongDG; }
                                    if (i == 10) { dr3[10] = tongSLN; }
                                    if (i == 11) { dr3[11] = tongSTN; }
                                    if (i == 12) { dr3[12] = tongSLX; }
                                    if (i == 13) { dr3[13] = tongSTX; }
                                    // After the loop, tondkSL and tondkST hold the closing
                                    // quantity and value. With no movement rows they still hold
                                    // the opening figures, so the total row then repeats the
                                    // opening balance.
                                    if (i == 14) { dr3[14] = tondkSL; }
                                    if (i == 15) { dr3[15] = tondkST; }
                                }
                                else
                                    dr3[16] = 1;
                            }
                            dttable.Rows.Add(dr3);

                            DataRow drnew = dttable.NewRow();
                            for (int i = 0; i <= 16; i++)
                            {
                                if (i == 16)
                                    drnew[i] = 0;
                                else
                                    drnew[i] = "";
                            }
                            dttable.Rows.Add(drnew);
                        }

                    }
                    if (dttable.Rows.Count > 0)
                        result = dttable;
                    else
                        result = null;
                }
                else
                {
                    // No selection means no file, so null is returned.
                    if (dt2.Rows.Count == 0)
                        result = null;
                    else
                    {
                        DataTable dtReportData1 = new DataTable();
                        var lstMAAO =
                        (from myRow in dt2.Rows.Cast<DataRow>()
                         select new
                         {
                             MA = myRow["MA"].ToString(),
                             TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                             MAAO = myRow["MAAO"].ToString()
                         }).Distinct().ToList();
                        
                        DataTable dtTemp;
                        foreach (var item in lstMAAO)
                        {
                            var lstItem = (from myRow in dtReportData.Rows.Cast<DataRow>()
                                           where myRow["MAAO"].ToString().Length >= item.MAAO.Length && myRow["MAAO"].ToString().Substring(0, item.MAAO.Length) == item.MAAO
                                           select new
                                           {
                                               ID = myRow["ID"].ToString(),
                                               IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                               CHA = myRow["CHA"].ToString(),
                                               MA = myRow["MA"].ToString(),
                                               MAAO = item.MAAO,
                                               TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                               NGAYGHISO = myRow["NGAYGHISO"],
                                               NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                               SOCHUNGTU = myRow["SOCHUNGTU"],
                                               HOTEN = myRow["HOTEN"].ToString(),
                                               DIENGIAI = myRow["DIENGIAI"].ToString(),
                                               DONGIA = (decimal)myRow["DONGIA"],
                                               SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                               SOTIENNHAP = (decimal)myRow["SOTIENNHAP"],
                                               SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"],
                                               SOTIENXUAT = (decimal)myRow["SOTIENXUAT"]
                                           }).ToList();

                            dtTemp = DataSetLinqOperators.CopyToDataTable2(lstItem);
                            dtReportData1.Merge(dtTemp);

                        }

                        var lstid1 = (from myRow in dtReportData1.Rows.Cast<DataRow>()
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
                                          SOCHUNGTU = myRow["SOCHUNGTU"],
                                          HOTEN = myRow["HOTEN"].ToString(),
                                          DIENGIAI = myRow["DIENGIAI"].ToString(),
                                          DONGIA = (decimal)myRow["DONGIA"],
                                          SOLUONGNHAP = (decimal)myRow["SOLUONGNHAP"],
                                          SOTIENNHAP = (decimal)myRow["SOTIENNHAP"],
                                          SOLUONGXUAT = (decimal)myRow["SOLUONGXUAT"],
                                          SOTIENXUAT = (decimal)myRow["SOTIENXUAT"]
                                      }).Distinct().ToList();
                        // This report orders its template rows by NGAYCHUNGTU, while the on-screen
                        // grid above orders by NGAYGHISO.
                        var lstId1 = lstid1.OrderBy(c => c.NGAYCHUNGTU);

                        List<string> listMAAO = new List<string>();
                        foreach (DataRow r in dtReportData1.Rows)
                        {
                            listMAAO.Add(r["MAAO"].ToString());
                        }

                        var dtTemp2 = DataSetLinqOperators.CopyToDataTable2(lstMAAO);

                        // lọc những cái có phát sinh
                        var lstTenMA = (from myRow in dtTemp2.Rows.Cast<DataRow>()
                                        where listMAAO.Contains(myRow["MAAO"].ToString()) || Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTSOCHITIETTKTAI", "Data", startDate, IDNhom, myRow["MAAO"].ToString(), taiKhoan).Rows[0][0].ToString()) != 0
                                        select new
                                        {
                                            MA = myRow["MA"].ToString(),
                                            TEN = myRow["TEN"].ToString(),
                                            MAAO = myRow["MAAO"].ToString(),
                                            SOLUONG = Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTTONVATU", "Data", startDate, IDNhom, myRow["MAAO"].ToString(), taiKhoan).Rows[0]["SOLUONG"].ToString()),
                                            SOTIEN = Convert.ToDecimal(sqlAssistant.storeTableParameterSupportSoChiTietTKtai("REPORTS_SUPPORTTONVATU", "Data", startDate, IDNhom, myRow["MAAO"].ToString(), taiKhoan).Rows[0]["SOTIEN"].ToString())
                                        }).Distinct().ToList().OrderBy(c => c.MAAO);

                        // No item with movements or balance means no file and a null result.
                        if (lstTenMA.Count() != 0)
                        {
                            xls.AddTable("Data", lstId1);
                            xls.AddTable("Data1", lstTenMA);// tu lstTenMA
                            xls.SetValue("FromDate", startDate.ToShortDateString());
                            xls.SetValue("ToDate", endDate.ToShortDateString());
                            xls.SetValue("DonViTinh", Common.Utils.DaldadexStatic.Company.DonViTien);
                            xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                            xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                            if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                            {
                                xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                                string phienban = "Daldadex " + Application.ProductVersion;
                                xls.SetValue("PhienBan", phienban);
                            }
                            else
                            {
                                xls.SetValue("Company", " ");
                                xls.SetValue("PhienBan", " ");
                            }
                            if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                            {
                                // Only QD_48 sets a form number here. QD_15 keeps the caption but
                                // leaves MauSo blank.
                                xls.SetValue("MauSo", "Mẫu số S07 DNN");
                                xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                            }
                            else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                            {
                                xls.SetValue("MauSo", "");
                                xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                            }
                            else
                            {
                                xls.SetValue("MauSo", "");
                                xls.SetValue("QuyetDinh", "");
                            }

                            // The account name is looked up by code. When no account is found, the
                            // code alone is shown.
                            string query = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + SqlText(taiKhoan) + "'";

                            DataTable dtTaiKhoan = sqlAssistant.GetDataTable(query);
                            if (dtTaiKhoan.Rows.Count == 0)
                                xls.SetValue("TaiKhoan", taiKhoan);
                            else
                                xls.SetValue("TaiKhoan", taiKhoan + " - " + dtTaiKhoan.Rows[0][0].ToString());

                            xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_SoChiTietVatLieuDungCu.xlsx", pathTemp + "\\" + FName + ".xls");
                            result = pathTemp + "\\" + FName + ".xls";
                        }
                        else
                            result = null;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Detail ledger of debit and credit movements for the selected items. The checkno and
        /// checkco flags decide which account parameters reach the procedure. It has the same
        /// return contract as TheKho.
        /// </summary>
        public object SoChiTietPhatSinhVatTu(DateTime startDate1, DateTime endDate1, string taiKhoanno, string taikhoanco, bool checkno, bool checkco, Guid IDNhom, System.Collections.ArrayList AIDChiTiet, int trangthai, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            string FName = System.Guid.NewGuid().ToString();
            object result = null;
            using (var xls = new FlexCelReport(true))
            {
                // taiKhoan is built from the two account strings as passed in, before the checkbox
                // logic below reassigns them. Moving this line after that block would change the
                // value sent to the template and to the name lookup.
                string theoTaiKhoan = taiKhoanno + "," + taikhoanco;
                string taiKhoan = utility.SplitStringLoop(theoTaiKhoan);
                if (checkno && checkco == true)//luc check 2 oto
                    taikhoanco = taiKhoanno;// tai khoan co = no
                else
                    if (checkno && !checkco)// luc no co check
                    taikhoanco = "";
                else
                {
                    taikhoanco = taiKhoanno;// tai khoan co = no
                    taiKhoanno = "";
                }

                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                DataTable dt2 = new DataTable();

                #region pre tabel for MAAO
                dt2.Columns.Add("MA", typeof(string));
                dt2.Columns.Add("TEN", typeof(string));
                dt2.Columns.Add("MAAO", typeof(string));
                if (AIDChiTiet.Count != 0)
                {
                    foreach (Daldadex.Common.Entity.DM_ChiTiet dmct in AIDChiTiet)
                    {
                        string maAO = dmct.MaAo + "^";
                        DataRow dr1 = dt2.NewRow();
                        dr1["MA"] = dmct.Ma;
                        dr1["TEN"] = (dmct.Ten != "") ? dmct.Ten : "";
                        dr1["MAAO"] = maAO;
                        dt2.Rows.Add(dr1);                        
                        // Both account parameters are passed as they stand after the checkbox
                        // logic above.
                        DataTable dtr1 = sqlAssistant.storeTableParameterGroupSoChiTietSoPhatSinh("REPORTS_SOCHITIETPHATSINHVATTU", "Data", startDate, endDate, taiKhoanno, taikhoanco, IDNhom, maAO);
                        var lst = (from myRow in dtr1.Rows.Cast<DataRow>() // trả về list kiểu datatable 
                                   select new
                                   {
                                       MA = myRow["MA"].ToString(),
                                       TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                       MAAO = myRow["MAAO"] + "^"
                                   }).ToList();
                        var lst1 = (
                               from myRow in dtr1.Rows.Cast<DataRow>()
                               select new
                               {
                                   ID = myRow["ID"].ToString(),
                                   IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                   CHA = myRow["CHA"].ToString(),
                                   MA = myRow["MA"].ToString(),
                                   MAAO = myRow["MAAO"] + "^",
                                   TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                   NGAYGHISO = myRow["NGAYGHISO"],
                                   NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                   SOCHUNGTU = myRow["SOCHUNGTU"],
                                   HOTEN = myRow["HOTEN"].ToString(),
                                   DIENGIAI = myRow["DIENGIAI"].ToString(),
                                   TAIKHOANDU = myRow["TAIKHOANDU"].ToString(),
                                   DONGIA = (decimal)myRow["DONGIA"],
                                   SOLUONGPHATSINHNO = (decimal)myRow["SOLUONGPHATSINHNO"],
                                   SOTIENPHATSINHNO = (decimal)myRow["SOTIENPHATSINHNO"],
                                   SOLUONGPHATSINHCO = (decimal)myRow["SOLUONGPHATSINHCO"],
                                   SOTIENPHATSINHCO = (decimal)myRow["SOTIENPHATSINHCO"]
                               }).ToList();
                        DataTable dt12 = DataSetLinqOperators.CopyToDataTable2(lst);                    

                        dt1.Merge(dt12);
                        DataTable dt21 = DataSetLinqOperators.CopyToDataTable2(lst1);
                        dt.Merge(dt21);

                    }

                }
                // Selected items are appended after the procedure's item rows, in the same order
                // as the other reports.
                dt1.Merge(dt2);

                #endregion
                if (trangthai == 1)
                {
                    #region tao table
                    DataTable dttable = new DataTable();
                    // Column order here puts MÃ before MAAO and starts with ID. The positional
                    // writes below (dr[0]..dr[16]) depend on this exact order, which differs from
                    // the other two grids.
                    dttable.Columns.Add("ID", typeof(string));
                    dttable.Columns.Add("IDCHUNGTU", typeof(string));
                    dttable.Columns.Add("MÃ", typeof(string));
                    dttable.Columns.Add("MAAO", typeof(string));
                    dttable.Columns.Add("Tên", typeof(string));
                    dttable.Columns.Add("Ngày ghi sổ", typeof(string));
                    dttable.Columns.Add("Ngày chứng từ", typeof(string));
                    dttable.Columns.Add("Số chứng từ", typeof(string));
                    dttable.Columns.Add("Họ tên", typeof(string));
                    dttable.Columns.Add("Diễn giải", typeof(string));
                    dttable.Columns.Add("Tài khoản đối ứng", typeof(string));
                    dttable.Columns.Add("_Đơn giá", typeof(string));
                    dttable.Columns.Add("_Số lượng phát sinh nợ", typeof(string));
                    dttable.Columns.Add("_Số tiền phát sinh nợ", typeof(string));
                    dttable.Columns.Add("_Số lượng phát sinh có", typeof(string));
                    dttable.Columns.Add("_Số tiền phát sinh có", typeof(string));
                    dttable.Columns.Add("Dinhdang", typeof(int));
                    #endregion
                    
                    var lstMA =
                   (from myRow in dt1.Rows.Cast<DataRow>()
                    select new
                    {
                        MA = myRow["MA"].ToString(),
                        TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                        MAAO = myRow["MAAO"].ToString()
                    }).Distinct().ToList();
                    
                    foreach (var item in lstMA)
                    {
                        var lstItem = (from myRow in dt.Rows.Cast<DataRow>()
                                       where myRow["MAAO"].ToString().Length >= item.MAAO.Length && myRow["MAAO"].ToString().Substring(0, item.MAAO.Length) == item.MAAO
                                       select new
                                       {
                                           ID = myRow["ID"].ToString(),
                                           IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                           CHA = myRow["CHA"].ToString(),
                                           MA = myRow["MA"].ToString(),
                                           MAAO = item.MAAO,
                                           TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                           NGAYGHISO = Convert.ToDateTime(myRow["NGAYGHISO"].ToString()).ToShortDateString(),
                                           NGAYCHUNGTU = Convert.ToDateTime(myRow["NGAYCHUNGTU"].ToString()).ToShortDateString(),
                                           SOCHUNGTU = myRow["SOCHUNGTU"],
                                           HOTEN = myRow["HOTEN"].ToString(),
                                           DIENGIAI = myRow["DIENGIAI"].ToString(),
                                           TAIKHOANDU = myRow["TAIKHOANDU"].ToString(),
                                           DONGIA = (decimal)myRow["DONGIA"],
                                           SOLUONGPHATSINHNO = (decimal)myRow["SOLUONGPHATSINHNO"],
                                           SOTIENPHATSINHNO = (decimal)myRow["SOTIENPHATSINHNO"],
                                           SOLUONGPHATSINHCO = (decimal)myRow["SOLUONGPHATSINHCO"],
                                           SOTIENPHATSINHCO = (decimal)myRow["SOTIENPHATSINHCO"]
                                       }).Distinct().ToList();

                        var lstId = lstItem.OrderBy(c => Convert.ToDateTime(c.NGAYGHISO));
                        // In this report only movements decide. There is no opening-balance row
                        // and no opening test.
                        if (lstId.Count() > 0)
                        {
                            // TAO HEADER
                            DataRow drTemp = dttable.NewRow();
                            // Bounds 0..16 cover the 17 grid columns. Index 9 is "Diễn giải" in
                            // this layout and index 16 is the Dinhdang flag.
                            for (int i = 0; i <= 16; i++) // cac cot nam ngang
                            {
                                // ghi chung 1 hang
                                if (i == 9) { drTemp[i] = (item.MA + " _ " + item.TEN); }
                                else
                                            if (drTemp[i].GetType() == typeof(System.String))
                                    drTemp[i] = "";
                                else if (i == 16) { drTemp[i] = 1; }
                            }
                            dttable.Rows.Add(drTemp);

                            // tao item

                            decimal tongSLN = 0, tongSTN = 0, tongSLC = 0, tongSTC = 0;
                            foreach (var itm1 in lstId)
                            {
                                DataRow dr = dttable.NewRow();
                                dr[0] = itm1.ID;
                                dr[1] = itm1.IDCHUNGTU;
                                dr[2] = itm1.MA;
                                dr[3] = itm1.MAAO;
                                dr[4] = itm1.TEN;
                                dr[5] = itm1.NGAYGHISO;
                                dr[6] = itm1.NGAYCHUNGTU;
                                dr[7] = itm1.SOCHUNGTU;
                                dr[8] = itm1.HOTEN;
                                dr[9] = itm1.DIENGIAI;
                                dr[10] = itm1.TAIKHOANDU;
                                dr[11] = itm1.DONGIA;
                                dr[12] = itm1.SOLUONGPHATSINHNO;
                                dr[13] = itm1.SOTIENPHATSINHNO;
                                dr[14] = itm1.SOLUONGPHATSINHCO;
                                dr[15] = itm1.SOTIENPHATSINHCO;
                                dr[16] = 0;
                                // Totals cover only the movement rows, because this report has no
                                // opening balance.
                                tongSLN += itm1.SOLUONGPHATSINHNO;
                                tongSTN += itm1.SOTIENPHATSINHNO;
                                tongSLC += itm1.SOLUONGPHATSINHCO;
                                tongSTC += itm1.SOTIENPHATSINHCO;
                                dttable.Rows.Add(dr);
                            }

                            // dong tong cong
                            DataRow dr3 = dttable.NewRow();
                            for (int i = 0; i <= 16; i++) // cac cot nam ngang
                            {
                                if (i == 9)
                                    dr3[i] = "Cộng";
                                else
                                            if (i < 16)
                                {
                                    if (i == 12) { dr3[12] = tongSLN; }
                                    if (i == 13) { dr3[13] = tongSTN; }
                                    if (i == 14) { dr3[14] = tongSLC; }
                                    if (i == 15) { dr3[15] = tongSTC; }
                                }
                                else
                                    dr3[16] = 1;
                            }
                            dttable.Rows.Add(dr3);
                            DataRow drnew = dttable.NewRow();
                            for (int i = 0; i <= 16; i++)
                            {
                                if (i == 16)
                                    drnew[i] = 0;
                                else
                                    drnew[i] = "";
                            }
                            dttable.Rows.Add(drnew);
                        }
                    }
                    if (dttable.Rows.Count > 0)
                        result = dttable;
                    else
                        result = null;
                }
                else
                {
                    // Both a selection and at least one movement row are needed here. The other
                    // detail reports only check the selection.
                    if (dt1.Rows.Count == 0 || dt.Rows.Count == 0)
                        result = null;
                    else
                    {
                        DataTable dtReportData = new DataTable();
                        var lstMAAO =
                            (from myRow in dt1.Rows.Cast<DataRow>()
                             select new
                             {
                                 MA = myRow["MA"].ToString(),
                                 TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                 MAAO = myRow["MAAO"].ToString()
                             }).Distinct().ToList();

                        foreach (var item in lstMAAO)
                        {
                            var lstItem = (from myRow in dt.Rows.Cast<DataRow>()
                                           where myRow["MAAO"].ToString().Length >= item.MAAO.Length && myRow["MAAO"].ToString().Substring(0, item.MAAO.Length) == item.MAAO
                                           select new
                                           {
                                               ID = myRow["ID"].ToString(),
                                               IDCHUNGTU = myRow["IDCHUNGTU"].ToString(),
                                               CHA = myRow["CHA"].ToString(),
                                               MA = myRow["MA"].ToString(),
                                               MAAO = item.MAAO,
                                               TEN = myRow["TEN"].ToString() != "" ? myRow["TEN"].ToString() : "",
                                               NGAYGHISO = myRow["NGAYGHISO"],
                                               NGAYCHUNGTU = myRow["NGAYCHUNGTU"],
                                               SOCHUNGTU = myRow["SOCHUNGTU"],
                                               HOTEN = myRow["HOTEN"].ToString(),
                                               DIENGIAI = myRow["DIENGIAI"].ToString(),
                                               TAIKHOANDU = myRow["TAIKHOANDU"].ToString(),
                                               DONGIA = (decimal)myRow["DONGIA"],
                                               SOLUONGPHATSINHNO = (decimal)myRow["SOLUONGPHATSINHNO"],
                                               SOTIENPHATSINHNO = (decimal)myRow["SOTIENPHATSINHNO"],
                                               SOLUONGPHATSINHCO = (decimal)myRow["SOLUONGPHATSINHCO"],
                                               SOTIENPHATSINHCO = (decimal)myRow["SOTIENPHATSINHCO"]
                                           }).ToList();
                            DataTable dtTemp = DataSetLinqOperators.CopyToDataTable2(lstItem);
                            dtReportData.Merge(dtTemp);
                        }

                        var lstid = (from myRow in dtReportData.Rows.Cast<DataRow>()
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
                                         SOCHUNGTU = myRow["SOCHUNGTU"],
                                         HOTEN = myRow["HOTEN"].ToString(),
                                         DIENGIAI = myRow["DIENGIAI"].ToString(),
                                         TAIKHOANDU = myRow["TAIKHOANDU"].ToString(),
                                         DONGIA = (decimal)myRow["DONGIA"],
                                         SOLUONGPHATSINHNO = (decimal)myRow["SOLUONGPHATSINHNO"],
                                         SOTIENPHATSINHNO = (decimal)myRow["SOTIENPHATSINHNO"],
                                         SOLUONGPHATSINHCO = (decimal)myRow["SOLUONGPHATSINHCO"],
                                         SOTIENPHATSINHCO = (decimal)myRow["SOTIENPHATSINHCO"]
                                     }).Distinct().ToList();
                        var lstId = lstid.OrderBy(c => c.NGAYGHISO);

                        List<string> listMAAO = new List<string>();
                        foreach (DataRow r in dtReportData.Rows)
                        {
                            listMAAO.Add(r["MAAO"].ToString());
                        }

                        // The "Data1" table is built from the distinct item list. listMAAO holds
                        // the codes that have movements.
                        var dtTemp2 = DataSetLinqOperators.CopyToDataTable2(lstMAAO);

                        // Lọc những cái có phát sinh                        
                        var lstTenMA = (from myRow in dtTemp2.Rows.Cast<DataRow>()
                                        where listMAAO.Contains(myRow["MAAO"].ToString())
                                        select new
                                        {
                                            MA = myRow["MA"].ToString(),
                                            TEN = myRow["TEN"].ToString(),
                                            MAAO = myRow["MAAO"].ToString()
                                        }).Distinct().ToList().OrderBy(c => c.MAAO);
                     
                        xls.AddTable("Data", lstId);
                        xls.AddTable("Data1", lstTenMA);// tu lstTenMA
                        xls.SetValue("FromDate", startDate.ToShortDateString());
                        xls.SetValue("ToDate", endDate.ToShortDateString());
                        xls.SetValue("DonViTinh", Common.Utils.DaldadexStatic.Company.DonViTien);
                        xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                        xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                        if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                        {
                            xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                            string phienban = "Daldadex " + Application.ProductVersion;
                            xls.SetValue("PhienBan", phienban);
                        }
                        else
                        {
                            xls.SetValue("Company", " ");
                            xls.SetValue("PhienBan", " ");
                        }
                        if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                        {
                            xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        }
                        else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                        {
                            xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                        }
                        else
                        {
                            xls.SetValue("QuyetDinh", "");
                        }
                        // The name lookup uses the combined taiKhoan built at the start, not
                        // either single account.
                        string query = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + SqlText(taiKhoan) + "'";
                        DataTable dtTenTaikhoan = sqlAssistant.GetDataTable(query);
                        xls.SetValue("TheoTaiKhoan", taiKhoan);
                        if (dtTenTaikhoan.Rows.Count == 0)
                            xls.SetValue("TaiKhoan", taiKhoan);
                        else
                            xls.SetValue("TAIKHOAN", taiKhoan + " - " + dtTenTaikhoan.Rows[0][0].ToString());
                        xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_SoChiTietPhatSinhVatTu.xlsx", pathTemp + "\\" + FName + ".xls");
                        result = pathTemp + "\\" + FName + ".xls";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// These instances are shared by every report call on the same object.
        /// </summary>
        private SQLAssistant sqlAssistant = new SQLAssistant();
        private Utility utility = new Utility();

        private static string SqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal. Null becomes
            // an empty literal.
            return (value ?? string.Empty).Replace("'", "''");
        }
        
        /// <summary>
        /// Receipt and issue listing. It returns the file path, or string.Empty when the procedure
        /// returns no rows. It never returns null, unlike the three methods above.
        /// </summary>
        public string BangKeChiTietNhapXuat(DateTime startDate1, DateTime endDate1, string taiKhoan, string taikhoandu, Guid IDNhom, System.Collections.ArrayList AIDChiTiet, bool innhapkho, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);

            string FName = System.Guid.NewGuid().ToString();
            string result = string.Empty;
            using (var xls = new FlexCelReport(true))
            {
                String maAo = string.Empty;
                if (AIDChiTiet.Count == 0) maAo = "00000000-0000-0000-0000-000000000000";
                else
                {
                    // Selected codes are joined with commas, with no "^" terminator. For example,
                    // three items give "A,B,C".
                    int i = 0;
                    foreach (Daldadex.Common.Entity.DM_ChiTiet itm in AIDChiTiet)
                    {
                        if (i == 0) { maAo += itm.MaAo; }
                        else { maAo += "," + itm.MaAo; }
                        i++;
                    }
                }
                DataTable dt;
                // innhapkho chooses the direction flag sent to the procedure: 1 when set, -1
                // otherwise.
                if (innhapkho)
                    dt = sqlAssistant.storetableBangKeChiTietNhapXuat("REPORTS_BANGKECHITIETNHAPXUAT", "Data", startDate, endDate, taiKhoan, taikhoandu, IDNhom, 1, maAo);
                else
                    dt = sqlAssistant.storetableBangKeChiTietNhapXuat("REPORTS_BANGKECHITIETNHAPXUAT", "Data", startDate, endDate, taiKhoan, taikhoandu, IDNhom, -1, maAo);

                // A database null reads back as an empty string. Such dates stay empty instead of
                // being parsed, which would throw.
                var dt_Data2 = (from myrow in dt.Rows.Cast<DataRow>()
                                select new
                                {
                                    ID = myrow["ID"].ToString(),
                                    MA = myrow["MA"].ToString(),
                                    TEN = myrow["TEN"].ToString(),
                                    DVT = myrow["DVT"].ToString(),
                                    IDCHUNGTU = myrow["IDCHUNGTU"].ToString(),
                                    NGAYGHISO = (myrow["NGAYGHISO"].ToString() != null && myrow["NGAYGHISO"].ToString() != "") ? Convert.ToDateTime(myrow["NGAYGHISO"].ToString()).ToShortDateString() : "",
                                    NGAYCHUNGTU = (myrow["NGAYCHUNGTU"].ToString() != null && myrow["NGAYCHUNGTU"].ToString() != "") ? Convert.ToDateTime(myrow["NGAYCHUNGTU"].ToString()).ToShortDateString() : "",
                                    SOCHUNGTU = myrow["SOCHUNGTU"].ToString(),
                                    HOTEN = myrow["HOTEN"].ToString(),
                                    DIENGIAI = myrow["DIENGIAI"].ToString(),
                                    TAIKHOANDU = myrow["TAIKHOANDU"].ToString(),
                                    DONGIA = (decimal)myrow["DONGIA"],
                                    SOLUONG = (decimal)myrow["SOLUONG"],
                                    SOTIEN = (decimal)myrow["SOTIEN"]
                                }).Distinct().AsEnumerable().ToList();
                // One row per distinct combination of voucher fields, however many line items the
                // voucher has in dt_Data2.
                var dt_Data1 = (from row in dt_Data2.AsEnumerable()                                
                                select new
                                {
                                    row.IDCHUNGTU,
                                    row.NGAYGHISO,
                                    row.NGAYCHUNGTU,
                                    row.SOCHUNGTU,
                                    row.HOTEN,
                                    row.DIENGIAI,
                                    row.TAIKHOANDU
                                }).Distinct().AsEnumerable().ToList();
                // The check is on the raw procedure rows. The file is written only when at least
                // one exists.
                if (dt.Rows.Count > 0)
                {
                    xls.AddTable("Data1", dt_Data1);
                    xls.AddTable("Data", dt_Data2);
                    xls.SetValue("FromDate", startDate.ToShortDateString());
                    xls.SetValue("ToDate", endDate.ToShortDateString());
                    xls.SetValue("DonViTinh", Common.Utils.DaldadexStatic.Company.DonViTien);
                    xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                    xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                    string queryT = "select DM.TEN from DM_TAIKHOAN as DM  where DM.MA='" + SqlText(taiKhoan) + "'";
                    DataTable dtT = sqlAssistant.GetDataTable(queryT);
                    // Unlike the other reports, an unknown account code shows an empty caption
                    // instead of the code.
                    if (dtT.Rows.Count != 0)
                        xls.SetValue("TaiKhoan", taiKhoan + " - " + dtT.Rows[0][0].ToString());
                    else
                        xls.SetValue("TaiKhoan", "");
                    if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                    {
                        xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                        string phienban = "Daldadex " + Application.ProductVersion;
                        xls.SetValue("PhienBan", phienban);
                    }
                    else
                    {
                        xls.SetValue("Company", " ");
                        xls.SetValue("PhienBan", " ");
                    }
                    if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                    {
                        xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                    {
                        xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                    }
                    else
                    {
                        xls.SetValue("QuyetDinh", "");
                    }
                    xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_BangKeChiTietNhapXuat.xlsx", pathTemp + "\\" + FName + ".xls");
                    result = pathTemp + "\\" + FName + ".xls";
                }
                else
                    result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Summary of receipts, issues and balances for one account. It always writes a file, even
        /// when the procedure returns no rows.
        /// </summary>
        public string TongHopNhapXuatTon(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            // The first day of the start date's year. For example, a start of 15 March gives 1
            // January of the same year.
            DateTime yearstartDate = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
            string FName = System.Guid.NewGuid().ToString();
            string result = string.Empty;
            using (var xls = new FlexCelReport(true))
            {
                DataTable dt = sqlAssistant.storeTableParameterSoTHCTTaiKhoan("REPORTS_SOTONGHOPNHAPXUATTON", "Data", startDate, endDate, yearstartDate, taiKhoan, IDNhom);
                xls.AddTable("Data", dt);
                xls.SetValue("FromDate", startDate.ToShortDateString());
                xls.SetValue("ToDate", endDate.ToShortDateString());
                xls.SetValue("DonViTinh", Common.Utils.DaldadexStatic.Company.DonViTien);
                xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    xls.SetValue("PhienBan", phienban);
                }
                else
                {
                    xls.SetValue("Company", " ");
                    xls.SetValue("PhienBan", " ");
                }
                if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                {
                    xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                {
                    xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    xls.SetValue("QuyetDinh", "");
                }


                xls.SetValue("TheoTaiKhoan", taiKhoan);
                string query = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + SqlText(taiKhoan) + "'";
                DataTable dtTenTaiKhoan = sqlAssistant.GetDataTable(query);
                if (dtTenTaiKhoan.Rows.Count == 0)
                    xls.SetValue("TaiKhoan", taiKhoan);
                else
                    xls.SetValue("TaiKhoan", taiKhoan + " - " + dtTenTaiKhoan.Rows[0][0].ToString());

                xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_BangKeTongHopVatLieuDungCu.xlsx", pathTemp + "\\" + FName + ".xls");
                result = pathTemp + "\\" + FName + ".xls";
            }
            return result;
        }

        /// <summary>
        /// Summary of receipts and issues for one account. It always writes a file, even when the
        /// procedure returns no rows.
        /// </summary>
        public string SoTongHopNhapXuat(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, string pathTemp)
        {
            DateTime startDate = new DateTime(startDate1.Year, startDate1.Month, startDate1.Day, 0, 0, 0);
            DateTime endDate = new DateTime(endDate1.Year, endDate1.Month, endDate1.Day, 23, 59, 59);
            DateTime yearstartDate = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
            string FName = System.Guid.NewGuid().ToString();
            string result = string.Empty;
            using (var xls = new FlexCelReport(true))
            {
                DataTable dt = sqlAssistant.storeTableParameterSoTHCTTaiKhoan("REPORTS_SOTONGHOPNHAPXUAT", "Data", startDate, endDate, yearstartDate, taiKhoan, IDNhom);
                xls.AddTable("Data", dt);
                xls.SetValue("FromDate", startDate.ToShortDateString());
                xls.SetValue("ToDate", endDate.ToShortDateString());
                xls.SetValue("DonViTinh", Common.Utils.DaldadexStatic.Company.DonViTien);
                xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    xls.SetValue("PhienBan", phienban);
                }
                else
                {
                    xls.SetValue("Company", " ");
                    xls.SetValue("PhienBan", " ");
                }
                if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                {
                    xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                {
                    xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    xls.SetValue("QuyetDinh", "");
                }


                xls.SetValue("TheoTaiKhoan", taiKhoan);
                string query = "select DM.TEN from DM_TAIKHOAN as DM where DM.MA='" + SqlText(taiKhoan) + "'";
                DataTable dtTenTaiKhoan = sqlAssistant.GetDataTable(query);
                if (dtTenTaiKhoan.Rows.Count == 0)
                    xls.SetValue("TaiKhoan", taiKhoan);
                else
                    xls.SetValue("TaiKhoan", taiKhoan + " - " + dtTenTaiKhoan.Rows[0][0].ToString());

                xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_SoTongHopNhapXuat.xlsx", pathTemp + "\\" + FName + ".xls");
                result = pathTemp + "\\" + FName + ".xls";
            }
            return result;
        }

        /// <summary>
        /// Tool tracking report. It always writes a file whatever the row count.
        /// </summary>
        public string SoTheoDoiCongCuDungCu(DateTime tungay1, DateTime denngay1, string taikhoan, string taikhoankh, System.Collections.ArrayList chitiet, string pathTemp)
        {            
            string result = string.Empty;
            string FName = System.Guid.NewGuid().ToString();
            DateTime tungay = new DateTime(tungay1.Year, tungay1.Month, tungay1.Day, 0, 0, 0);
            DateTime denngay = new DateTime(denngay1.Year, denngay1.Month, denngay1.Day, 23, 59, 59);
            using (var xls = new FlexCelReport(true))
            {

                String maAo = "";
                String Ten = "";
                // The code and name are taken only when exactly one item is selected. With none or
                // several, both stay empty and go to the procedure and template as they are.
                if (chitiet.Count == 1)
                {
                    foreach (Daldadex.Common.Entity.DM_ChiTiet itm in chitiet)
                    {
                        // A null element is skipped, leaving maAo and Ten empty.
                        if (itm != null)
                        {
                            maAo += itm.MaAo;
                            Ten = itm.Ten;
                        }
                    }
                }

                // The code is passed without the "^" terminator used by the detail reports.
                DataTable dt = sqlAssistant.storeTableParameterTheTSCD("REPORTS_SOTHEODOICONGCUDUNGCU", "Data", tungay, denngay, taikhoan, maAo);
                xls.AddTable("Data", dt);
                xls.SetValue("TEN", Ten);
                xls.SetValue("FromDate", tungay.ToShortDateString());
                xls.SetValue("ToDate", denngay.ToShortDateString());
                xls.SetValue("DonViTinh", Common.Utils.DaldadexStatic.Company.DonViTien);
                xls.SetValue("DiaChi", Common.Utils.DaldadexStatic.Company.DiaChi);
                xls.SetValue("DonVi", Common.Utils.DaldadexStatic.Company.TenCongTy);
                if (Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA != "")
                {
                    xls.SetValue("Company", "Phần mềm kế toán được thiết kế và phát triển bởi " + Common.Utils.DaldadexStatic.Company.TenCongTyMIRINIA);
                    string phienban = "Daldadex " + Application.ProductVersion;
                    xls.SetValue("PhienBan", phienban);
                }
                else
                {
                    xls.SetValue("Company", " ");
                    xls.SetValue("PhienBan", " ");
                }
                if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_48)
                {
                    xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 48/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else if (Common.Utils.DaldadexStatic.QD == Common.Utils.QD.QD_15)
                {
                    xls.SetValue("QuyetDinh", "(Ban hành theo QĐ số 15/2006/QĐ-BTC ngày 20/03/2006 của Bộ trưởng BTC)");
                }
                else
                {
                    xls.SetValue("QuyetDinh", "");
                }

                xls.Run(Common.Utils.DaldadexStatic.pathTemplate + "Reports_SoTheoDoiCongCuDungCu.xlsx", pathTemp + "\\" + FName + ".xls");
                result = pathTemp + "\\" + FName + ".xls";
            }
            return result;
        }
    }
}
