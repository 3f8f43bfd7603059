namespace Daldadex.Common.Entity
{
    using System;

    /// <summary>A detail object (customer, item, asset, ...).</summary>
    public class DM_ChiTiet
    {
        public string Ma { get; set; }
        public string MaAo { get; set; }
        public string Ten { get; set; }
    }

    /// <summary>A voucher, as handed to ReportFunction.PhieuChungTu.</summary>
    public class TB_ChungTu
    {
        public Guid IDChungTu { get; set; }
    }

    /// <summary>A group of detail objects with the accounts its summary ledger covers.</summary>
    public class DMS_NhomChiTiet
    {
        public Guid ID { get; set; }
        public string Ten { get; set; }
        public string ListTaiKhoanPrintTongHop { get; set; }
    }

    /// <summary>A row of TB_HISTORYBACKUP.</summary>
    public class TB_HistoryBackup
    {
        public Guid ID { get; set; }
        public string UserName { get; set; }
        public string DuongDan { get; set; }
        public string TenFile { get; set; }
        public DateTime ThoiGian { get; set; }
        public bool Loai { get; set; }
    }

    /// <summary>A row of DM_DONVI.</summary>
    public class DM_DonVi
    {
        public Guid ID { get; set; }
        public string Ma { get; set; }
        public string TenDonVi { get; set; }
        public string DiaChi { get; set; }
        public string MaSoThue { get; set; }
    }
}
