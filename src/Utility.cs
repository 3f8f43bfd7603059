namespace Daldadex.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// String helpers of the report builders: account lists, CONGMASO formulas and amounts in words.
    /// </summary>
    public class Utility
    {
        private static readonly string[] ChuSo = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
        private static readonly string[] HangDonVi = { "", " nghìn", " triệu", " tỷ", " nghìn tỷ", " triệu tỷ" };

        /// <summary>
        /// Splits a CONGMASO formula such as "110,-120" into its trimmed codes; a subtracted code keeps its '-'.
        /// </summary>
        public List<string> List(string congMaSo)
        {
            return Split_String(congMaSo).Select(c => c.Trim()).Where(c => c != "").ToList();
        }

        /// <summary>
        /// Joins the non-empty codes of a "debit,credit" pair with ','.
        /// </summary>
        public string SplitStringLoop(string taiKhoan)
        {
            return string.Join(",", List(taiKhoan));
        }

        /// <summary>
        /// Splits an account list on ','.
        /// </summary>
        public string[] Split_String(string taiKhoan)
        {
            return (taiKhoan ?? "").Split(',');
        }

        /// <summary>
        /// The amount, rounded to whole units, in Vietnamese words: 1250000 gives
        /// "Một triệu hai trăm năm mươi nghìn đồng".
        /// </summary>
        public string So_chu(double soTien)
        {
            long so = (long)Math.Round(Math.Abs(soTien));
            string chu = "";
            for (int hang = 0; so > 0; hang++, so /= 1000)
            {
                int nhom = (int)(so % 1000);
                if (nhom > 0)
                {
                    chu = DocNhom(nhom, so >= 1000) + HangDonVi[hang] + (chu == "" ? "" : " " + chu);
                }
            }
            chu = (chu == "" ? "không" : chu) + " đồng";
            chu = (Math.Round(soTien) < 0 ? "âm " : "") + chu;
            return char.ToUpper(chu[0]) + chu.Substring(1);
        }

        /// <summary>
        /// Reads a group of three digits; a group after a higher one reads its zero hundreds and tens.
        /// </summary>
        private static string DocNhom(int nhom, bool coNhomTruoc)
        {
            int tram = nhom / 100, chuc = nhom / 10 % 10, donVi = nhom % 10;
            List<string> chu = new List<string>();
            if (tram > 0 || coNhomTruoc)
            {
                chu.Add(ChuSo[tram] + " trăm");
            }
            if (chuc == 0 && donVi > 0 && chu.Count > 0)
            {
                chu.Add("linh");
            }
            else if (chuc == 1)
            {
                chu.Add("mười");
            }
            else if (chuc > 1)
            {
                chu.Add(ChuSo[chuc] + " mươi");
            }
            if (donVi == 1 && chuc > 1)
            {
                chu.Add("mốt");
            }
            else if (donVi == 5 && chuc > 0)
            {
                chu.Add("lăm");
            }
            else if (donVi > 0)
            {
                chu.Add(ChuSo[donVi]);
            }
            return string.Join(" ", chu);
        }
    }
}
