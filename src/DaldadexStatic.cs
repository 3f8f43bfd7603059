namespace Daldadex.Common.Utils
{
    /// <summary>
    /// The program-wide settings the report builders read; the program sets them at start.
    /// </summary>
    public static class DaldadexStatic
    {
        /// <summary>The company printed in every report header.</summary>
        public static CompanyInfo Company = new CompanyInfo();

        /// <summary>The accounting regime: QD.QD_48 or QD.QD_15.</summary>
        public static int QD;

        /// <summary>The folder of the Reports_*.xlsx templates, ending with a separator.</summary>
        public static string pathTemplate = "";

        /// <summary>The settings XML read by BC_BangKeThue.GetElement.</summary>
        public static string pathInfoForm = "";

        /// <summary>The Firebird database file SQLAssistant opens.</summary>
        public static string pathDatabase = "";
    }

    /// <summary>
    /// The company block of DaldadexStatic.
    /// </summary>
    public class CompanyInfo
    {
        public string TenCongTy = "";
        public string DiaChi = "";
        public string DonViTien = "";
        public string TenCongTyFSC = "";
        public string TenCongTyMIRINIA = "";
        public int TheoDoiKhauHao;
    }

    /// <summary>
    /// The accounting regimes DaldadexStatic.QD takes.
    /// </summary>
    public static class QD
    {
        public const int QD_48 = 48;
        public const int QD_15 = 15;
    }
}
