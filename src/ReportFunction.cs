using Daldadex.Reporting;

namespace Daldadex.Reporting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ReportFunction
    /// </summary>
    public class ReportFunction
    {
        #region File Path Exe

        /// <summary>
        /// Declare bangkethue
        /// </summary>
        private BC_BangKeThue bangkethue;

        /// <summary>
        /// Declare baocaotaichinh
        /// </summary>
        private BC_BaoCaoTaiChinh baocaotaichinh;

        /// <summary>
        /// Declare ketoantscd
        /// </summary>
        private BC_KeToanTSCD ketoantscd;

        /// <summary>
        /// Declare ketoanvattu
        /// </summary>
        private BC_KeToanVatTu ketoanvattu;

        /// <summary>
        /// Declare ketoanvonbangtien
        /// </summary>
        private BC_KeToanVonBangTien ketoanvonbangtien;

        /// <summary>
        /// Declare phieuchungtu
        /// </summary>
        private BC_PhieuChungTu phieuchungtu;

        /// <summary>
        /// Declare soketoan
        /// </summary>
        private BC_SoKeToan soketoan;

        /// <summary>
        /// Execute path
        /// </summary>
        private string pathTemp;

        #endregion

        /// <summary>
        /// Initialize ReportFunction
        /// </summary>
        public ReportFunction()
        {
            // Tìm và tạo thư mục lưu báo cáo trong ApplicationData.
            string pathLocal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // ApplicationData resolves per Windows user, so each user gets a separate Daldadex
            // folder. Every builder receives this folder as its last argument.
            this.pathTemp = Path.Combine(pathLocal, "Daldadex");
            // This runs before any builder is used, so report calls can rely on the folder
            // existing. If the folder cannot be created, CreateDirectory throws and construction
            // fails.
            if (!Directory.Exists(pathTemp))
            {
                Directory.CreateDirectory(pathTemp);
            }
            // Each builder is created once here and reused by every call on this instance. The
            // forwarding methods below add only pathTemp to the arguments they pass on.
            this.bangkethue = new BC_BangKeThue();
            this.baocaotaichinh = new BC_BaoCaoTaiChinh();
            this.ketoantscd = new BC_KeToanTSCD();
            this.ketoanvattu = new BC_KeToanVatTu();
            this.ketoanvonbangtien = new BC_KeToanVonBangTien();
            this.phieuchungtu = new BC_PhieuChungTu();
            this.soketoan = new BC_SoKeToan();
        }

        #region Báo Cáo Kế Toán Vốn Bằng Tiền

        /// <summary>
        /// ReportFunction.SoQuy
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="maTaiKhoan">The ma Tai Khoan</param>
        /// <returns>The string</returns>
        public string SoQuy(DateTime startDate1, DateTime endDate1, string maTaiKhoan)
        {
            // No checks are made here: the dates, even a start after the end, and maTaiKhoan reach
            // SoQuyTienMat exactly as given.
            return this.ketoanvonbangtien.SoQuyTienMat(startDate1, endDate1, maTaiKhoan, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoNhatKyChung
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <returns>The string</returns>
        public string SoNhatKyChung(DateTime startDate1, DateTime endDate1)
        {
            // Takes no account filter; only the period and pathTemp are forwarded to SoNKC.
            return this.soketoan.SoNKC(startDate1, endDate1, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.ToKhai_Thue
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <returns>The string</returns>
        public string ToKhai_Thue(DateTime startDate1, DateTime endDate1)
        {
            // Like SoNhatKyChung, only the period and pathTemp are passed, and ToKhaiThue gets no
            // account code.
            return this.bangkethue.ToKhaiThue(startDate1, endDate1, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.PhieuChungTu
        /// </summary>
        /// <param name="ListChungTu">The List Chung Tu</param>
        /// <returns>The string</returns>
        public string PhieuChungTu(Hashtable ListChungTu)
        {
            // The Hashtable is passed as the same instance, so any change the builder makes to it
            // is visible to the caller. Null is not checked here.
            return this.phieuchungtu.PhieuChungTu(ListChungTu, this.pathTemp);
        }

        #endregion Report

        #region Báo Cáo Tài Chính

        /// <summary>
        /// ReportFunction.BangCanDoiTaiKhoan
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="caphienthi">The caphienthi</param>
        /// <param name="checkluongtinh">The check Luong tinh</param>
        /// <param name="txtluongtinh">The txt Luong tinh</param>
        /// <returns>The string</returns>
        public string BangCanDoiTaiKhoan(DateTime startDate1, DateTime endDate1, int caphienthi, bool checkluongtinh, string txtluongtinh)
        {
            // caphienthi, checkluongtinh and txtluongtinh pass through in the same order, and no
            // range is enforced on caphienthi here.
            return this.baocaotaichinh.BangCanDoiTK(startDate1, endDate1, caphienthi, checkluongtinh, txtluongtinh, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangCanKeToan
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <returns>The string</returns>
        public string BangCanKeToan(DateTime startDate1, DateTime endDate1)
        {
            // The report id is fixed here instead of coming from the caller. The two methods below
            // also pass fixed ids of their own.
            return this.baocaotaichinh.BangCanDoiKeToan(startDate1, endDate1, "ACR05_2", this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangKetQuaHoatDongKinhDoanh
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <returns>The string</returns>
        public string BangKetQuaHoatDongKinhDoanh(DateTime startDate1, DateTime endDate1)
        {
            // Fixed id "ACR05_3", using the same builder that LuuChuyenTienTe calls.
            return this.baocaotaichinh.BangKetQuaKinhDoanh(startDate1, endDate1, "ACR05_3", this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.LuuChuyenTienTe
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <returns>The string</returns>
        public string LuuChuyenTienTe(DateTime startDate1, DateTime endDate1)
        {
            // Uses the same BangKetQuaKinhDoanh builder as BangKetQuaHoatDongKinhDoanh, and only
            // the fixed id string differs, so a change to that builder affects both reports.
            return this.baocaotaichinh.BangKetQuaKinhDoanh(startDate1, endDate1, "ACR05_4", this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.ChiTiet_ThuyetMinh
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="idreport">The idreport</param>
        /// <returns>The string</returns>
        public string ChiTiet_ThuyetMinh(DateTime startDate1, DateTime endDate1, string idreport)
        {
            // idreport comes from the caller, unlike the fixed-id methods above, and is forwarded
            // without any null check.
            return this.baocaotaichinh.ChiTietThuyetMinh(startDate1, endDate1, idreport, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.ChiTiet_ThuyetMinh_V0809
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="idreport">The idreport</param>
        /// <returns>The string</returns>
        public string ChiTiet_ThuyetMinh_V0809(DateTime startDate1, DateTime endDate1, string idreport)
        {
            // Forwards to V08_TangGiamTSCD with the caller's idreport unchanged.
            return this.baocaotaichinh.V08_TangGiamTSCD(startDate1, endDate1, idreport, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.ChiTiet_ThuyetMinh_V1012
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="idreport">The idreport</param>
        /// <returns>The string</returns>
        public string ChiTiet_ThuyetMinh_V1012(DateTime startDate1, DateTime endDate1, string idreport)
        {
            // Forwards to V10_TangGiamTSCDVH_BatDongSan with the caller's idreport unchanged.
            return this.baocaotaichinh.V10_TangGiamTSCDVH_BatDongSan(startDate1, endDate1, idreport, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.ChiTiet_ThuyetMinh_V22a
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="idreport">The idreport</param>
        /// <returns>The string</returns>
        public string ChiTiet_ThuyetMinh_V22a(DateTime startDate1, DateTime endDate1, string idreport)
        {
            // Forwards to V22a_BangDoiChieuBienDong with the caller's idreport unchanged.
            return this.baocaotaichinh.V22a_BangDoiChieuBienDong(startDate1, endDate1, idreport, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.ThuyetMinhTaiChinh
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="idreport">The idreport</param>
        /// <returns>The string</returns>
        public string ThuyetMinhTaiChinh(DateTime startDate1, DateTime endDate1, string idreport)
        {
            // Same argument pattern as the ChiTiet_ThuyetMinh methods, but goes to a different
            // builder, ThuyetMinhBaoCaoTaiChinh.
            return this.baocaotaichinh.ThuyetMinhBaoCaoTaiChinh(startDate1, endDate1, idreport, this.pathTemp);
        }

        #endregion Báo Cáo Tài Chính

        #region Báo Cáo Kế Toán Thuế

        /// <summary>
        /// ReportFunction.BangKeHoaDonCT_HHDVBanRa
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="inKhiCoSoHD">The in Khi Co So HD</param>
        /// <returns>The string</returns>
        public string BangKeHoaDonCT_HHDVBanRa(DateTime startDate1, DateTime endDate1, string taiKhoan, bool inKhiCoSoHD)
        {
            // taiKhoan and inKhiCoSoHD pass straight through. This method and the two below share
            // one builder instance, bangkethue.
            return this.bangkethue.BangKeHoaDonCT_HHDVBanRa(startDate1, endDate1, taiKhoan, inKhiCoSoHD, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangKeHoaDonChungTu_MuaVao
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taikhoan">The taikhoan</param>
        /// <param name="inKhiCoSoHD">The in Khi Co So HD</param>
        /// <returns>The string</returns>
        public string BangKeHoaDonChungTu_MuaVao(DateTime startDate1, DateTime endDate1, string taikhoan, bool inKhiCoSoHD)
        {
            // Same argument order as BangKeHoaDonCT_HHDVBanRa; only the builder method differs.
            return this.bangkethue.BangKeHoaDonChungTu_MuaVao(startDate1, endDate1, taikhoan, inKhiCoSoHD, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangKeHoaDonChungTu_TSCDMuaVao
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taikhoan">The taikhoan</param>
        /// <param name="inKhiCoSoHD">The in Khi Co So HD</param>
        /// <returns>The string</returns>
        public string BangKeHoaDonChungTu_TSCDMuaVao(DateTime startDate1, DateTime endDate1, string taikhoan, bool inKhiCoSoHD)
        {
            // Same argument order again, forwarded to BangKeHoaDonChungTu_TSCDMuaVao.
            return this.bangkethue.BangKeHoaDonChungTu_TSCDMuaVao(startDate1, endDate1, taikhoan, inKhiCoSoHD, this.pathTemp);
        }
        #endregion Report

        #region Báo Cáo Kế Toán Tổng Hợp

        /// <summary>
        /// ReportFunction.SoCai_TaiKhoan
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taikhoan">The taikhoan</param>
        /// <returns>The string</returns>
        public string SoCai_TaiKhoan(DateTime startDate1, DateTime endDate1, string taikhoan)
        {
            // The account code reaches SoCaiTK as given.
            return this.soketoan.SoCaiTK(startDate1, endDate1, taikhoan, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoChiTiet_SoPhatSinh
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="taiKhoanno">The tai Khoan no</param>
        /// <param name="taikhoanco">The taikhoan co</param>
        /// <param name="checkno">The check no</param>
        /// <param name="checkco">The check co</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoChiTiet_SoPhatSinh(DateTime startDate1, DateTime endDate1, Guid IDNhom, string taiKhoanno, string taikhoanco, bool checkno, bool checkco, ArrayList AIDChiTiet, int trangthai)
        {
            // IDNhom comes third here, but the builder takes it after checkco, so this call
            // reorders it. If either signature changes, keep the two bools and the Guid in the
            // builder's order.
            return this.soketoan.SoChiTietSoPhatSinh(startDate1, endDate1, taiKhoanno, taikhoanco, checkno, checkco, IDNhom, AIDChiTiet, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoChiTietTaiKhoan_Mau2
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <returns>The string</returns>
        public string SoChiTietTaiKhoan_Mau2(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet)
        {
            // Argument order matches the builder's, with IDNhom after taiKhoan. The AIDChiTiet
            // list is passed as the same instance.
            return this.soketoan.SoChiTietTK_Mau2(startDate1, endDate1, taiKhoan, IDNhom, AIDChiTiet, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoKeToanChiTiet_QuyTienMat
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <returns>The string</returns>
        public string SoKeToanChiTiet_QuyTienMat(DateTime startDate1, DateTime endDate1, string taiKhoan)
        {
            // Goes to the ketoanvonbangtien builder, not soketoan, even though it sits among the
            // soketoan forwards.
            return this.ketoanvonbangtien.SoKeToanChiTietQuyTienMat(startDate1, endDate1, taiKhoan, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoNhatKy_ChiTien
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="taiKhoanDU">The tai Khoan DU</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoNhatKy_ChiTien(DateTime startDate1, DateTime endDate1, string taiKhoan, string taiKhoanDU, int trangthai)
        {
            // Returns object rather than string, as the builder does. trangthai is passed as an
            // int with no range check here.
            return this.ketoanvonbangtien.SoNhatKyChiTien(startDate1, endDate1, taiKhoan, taiKhoanDU, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoNhatKy_ThuTien
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="taiKhoanDU">The tai Khoan DU</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoNhatKy_ThuTien(DateTime startDate1, DateTime endDate1, string taiKhoan, string taiKhoanDU, int trangthai)
        {
            // Mirrors SoNhatKy_ChiTien but calls SoNhatKyThuTien, with the same argument order.
            return this.ketoanvonbangtien.SoNhatKyThuTien(startDate1, endDate1, taiKhoan, taiKhoanDU, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoPhatSinh_TaiKhoan
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="taiKhoanDU">The tai Khoan DU</param>
        /// <param name="phatsinhco">The phatsinhco</param>
        /// <param name="phatsinhno">The phatsinhno</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoPhatSinh_TaiKhoan(DateTime startDate1, DateTime endDate1, string taiKhoan, string taiKhoanDU, bool phatsinhco, bool phatsinhno, int trangthai)
        {
            // phatsinhco is passed before phatsinhno. Both are bool, so swapping them would still
            // compile and silently exchange their meaning.
            return this.soketoan.SoPhatSinhTK(startDate1, endDate1, taiKhoan, taiKhoanDU, phatsinhco, phatsinhno, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.So_TienGui
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <returns>The string</returns>
        public string So_TienGui(DateTime startDate1, DateTime endDate1, string taiKhoan)
        {
            // Forwards to SoTienGui on ketoanvonbangtien with the period and account unchanged.
            return this.ketoanvonbangtien.SoTienGui(startDate1, endDate1, taiKhoan, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTongHopChiTiet_SoPhatSinh
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="tkNo">The tk No</param>
        /// <param name="tkCo">The tk Co</param>
        /// <param name="checkno">The check no</param>
        /// <param name="checkco">The check co</param>
        /// <returns>The string</returns>
        public string SoTongHopChiTiet_SoPhatSinh(DateTime startDate1, DateTime endDate1, Guid IDNhom, string tkNo, string tkCo, bool checkno, bool checkco)
        {
            // Unlike SoChiTiet_SoPhatSinh, IDNhom stays ahead of tkNo and tkCo, because
            // SoTongHopChiTietSoPhatSinh takes the Guid in that position.
            return this.soketoan.SoTongHopChiTietSoPhatSinh(startDate1, endDate1, IDNhom, tkNo, tkCo, checkno, checkco, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTongHopChiTiet_TaiKhoan
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <returns>The string</returns>
        public string SoTongHopChiTiet_TaiKhoan(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom)
        {
            // The order taiKhoan then IDNhom matches the builder's, so no reordering happens here.
            return this.soketoan.SoTongHopChiTietTaiKhoan(startDate1, endDate1, taiKhoan, IDNhom, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTongHop_TheoTatCaCacChiTiet
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listNhom">The list Nhom</param>
        /// <returns>The string</returns>
        public string SoTongHop_TheoTatCaCacChiTiet(DateTime startDate1, DateTime endDate1, ArrayList listNhom)
        {
            // listNhom is handed over as the same ArrayList instance, and its element types are
            // not checked here.
            return this.soketoan.SoTongHopTheoTatCaCacChiTiet(startDate1, endDate1, listNhom, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.TheKhoACR
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object TheKhoACR(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet, int trangthai)
        {
            // The public name TheKhoACR maps to TheKho. Arguments keep the caller's order, with
            // trangthai last before pathTemp.
            return this.ketoanvattu.TheKho(startDate1, endDate1, taiKhoan, IDNhom, AIDChiTiet, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoChiTiet_VatTuDungCu
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoChiTiet_VatTuDungCu(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet, int trangthai)
        {
            // Same argument pattern as TheKhoACR, forwarded to SoChiTietVatTuDungCu.
            return this.ketoanvattu.SoChiTietVatTuDungCu(startDate1, endDate1, taiKhoan, IDNhom, AIDChiTiet, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoChiTiet_PhatSinhVatTu
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="taiKhoanno">The tai Khoan no</param>
        /// <param name="taikhoanco">The tai Khoan co</param>
        /// <param name="checkno">The check no</param>
        /// <param name="checkco">The check co</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoChiTiet_PhatSinhVatTu(DateTime startDate1, DateTime endDate1, Guid IDNhom, string taiKhoanno, string taikhoanco, bool checkno, bool checkco, ArrayList AIDChiTiet, int trangthai)
        {
            // Same reordering as SoChiTiet_SoPhatSinh: IDNhom moves behind checkno and checkco,
            // and the no and co account strings keep their order.
            return this.ketoanvattu.SoChiTietPhatSinhVatTu(startDate1, endDate1, taiKhoanno, taikhoanco, checkno, checkco, IDNhom, AIDChiTiet, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangKe_ChiTietNhapXuat
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="taikhoandu">The tai Khoan DU</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <param name="innhapkho">The innhapkho</param>
        /// <returns>The string</returns>
        public string BangKe_ChiTietNhapXuat(DateTime startDate1, DateTime endDate1, string taiKhoan, string taikhoandu, Guid IDNhom, ArrayList AIDChiTiet, bool innhapkho)
        {
            // innhapkho is the last caller argument and is passed just before pathTemp.
            return this.ketoanvattu.BangKeChiTietNhapXuat(startDate1, endDate1, taiKhoan, taikhoandu, IDNhom, AIDChiTiet, innhapkho, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.TongHop_NhapXuatTon
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <returns>The string</returns>
        public string TongHop_NhapXuatTon(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom)
        {
            // Takes the same four caller arguments as SoTongHop_NhapXuat; only the builder method
            // differs.
            return this.ketoanvattu.TongHopNhapXuatTon(startDate1, endDate1, taiKhoan, IDNhom, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTongHop_NhapXuat
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <returns>The string</returns>
        public string SoTongHop_NhapXuat(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom)
        {
            // Forwards to SoTongHopNhapXuat, in the same order as TongHop_NhapXuatTon.
            return this.ketoanvattu.SoTongHopNhapXuat(startDate1, endDate1, taiKhoan, IDNhom, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTheoDoi_CongCuDungCu
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string SoTheoDoi_CongCuDungCu(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // The two account strings and the untyped list a go through in order, and the builder
            // alone decides how they are read.
            return this.ketoanvattu.SoTheoDoiCongCuDungCu(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoChiTiet_TaiKhoanMau1
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="taiKhoan">The tai Khoan</param>
        /// <param name="IDNhom">The ID Nhom</param>
        /// <param name="AIDChiTiet">The AID Chi Tiet</param>
        /// <param name="trangthai">The trangthai</param>
        /// <returns>The object</returns>
        public object SoChiTiet_TaiKhoanMau1(DateTime startDate1, DateTime endDate1, string taiKhoan, Guid IDNhom, ArrayList AIDChiTiet, int trangthai)
        {
            // Forwards to SoChiTiet_TK_Mau1 and returns object, like the other methods that take
            // trangthai.
            return this.soketoan.SoChiTiet_TK_Mau1(startDate1, endDate1, taiKhoan, IDNhom, AIDChiTiet, trangthai, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTongHopTaiKhoan
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="maTaiKhoan">The ma Tai Khoan</param>
        /// <returns>The string</returns>
        public string SoTongHopTaiKhoan(DateTime startDate1, DateTime endDate1, string maTaiKhoan)
        {
            // maTaiKhoan reaches SoTongHopTK unchanged.
            return this.soketoan.SoTongHopTK(startDate1, endDate1, maTaiKhoan, this.pathTemp);
        }
        #endregion Báo Cáo Kế Toán Tổng Hợp

        #region Báo Cáo Kế Toán Tài Sản Cố Định

        /// <summary>
        /// ReportFunction.TheTaiSanCD
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string TheTaiSanCD(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // This method and the five below share one signature and all forward to ketoantscd;
            // only the builder method differs.
            return this.ketoantscd.TheTSCD(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangHaoMonTaiSanCD
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string BangHaoMonTaiSanCD(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // Same arguments as TheTaiSanCD, sent to BangHaoMonTSCD.
            return this.ketoantscd.BangHaoMonTSCD(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.BangKeTaiSanCD
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string BangKeTaiSanCD(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // Same arguments as TheTaiSanCD, sent to BangKeTSCD.
            return this.ketoantscd.BangKeTSCD(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.TangGiamTSCD
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string TangGiamTSCD(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // Same arguments as TheTaiSanCD, sent to TinhHinhTangGiamTSCD.
            return this.ketoantscd.TinhHinhTangGiamTSCD(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.So_TSCD
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string So_TSCD(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // Same arguments as TheTaiSanCD, sent to SoTSCD.
            return this.ketoantscd.SoTSCD(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        /// <summary>
        /// ReportFunction.SoTheoDoi_TSCD
        /// </summary>
        /// <param name="startDate1">The start Date1</param>
        /// <param name="endDate1">The end Date1</param>
        /// <param name="listAcount">The list Acount</param>
        /// <param name="listAcount1">The list Acount1</param>
        /// <param name="a">The a</param>
        /// <returns>The string</returns>
        public string SoTheoDoi_TSCD(DateTime startDate1, DateTime endDate1, string listAcount, string listAcount1, ArrayList a)
        {
            // Same arguments as TheTaiSanCD, sent to SoTheoDoiTSCD.
            return this.ketoantscd.SoTheoDoiTSCD(startDate1, endDate1, listAcount, listAcount1, a, this.pathTemp);
        }

        #endregion Report
        
        /// <summary>
        /// The Read Fully
        /// </summary>
        /// <param name="input">The input</param>
        /// <returns>The byte[][]</returns>
        public static byte[] ReadFully(Stream input)
        {
            // Reads from the stream's current position to its end and leaves the stream open, so
            // the caller still owns and disposes input. The 16 KB buffer (16384 bytes) only limits
            // the size of each Read.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Read may return fewer bytes than requested, so only read bytes are copied, and a
                // return of 0 ends the loop. For example, a 40,000-byte stream can come back as
                // 16384, 16384 and 7232 bytes, then 0.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

    }
}
