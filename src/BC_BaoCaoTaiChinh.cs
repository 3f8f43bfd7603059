using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;



namespace Daldadex.Reporting
{
    internal partial class BC_BaoCaoTaiChinh
    {
        /// <summary>
        /// True when every code of a CONGMASO list already has a row in table (MASO compared
        /// trimmed), so that a total over them can be summed now. A subtracted code ("-02") has
        /// no such row.
        /// </summary>
        private static bool CoDuMaSo(DataTable table, List<string> maSo)
        {
            return maSo.All(m => table.Rows.Cast<DataRow>().Any(r => r["MASO"].ToString().Trim() == m));
        }
    }
}
