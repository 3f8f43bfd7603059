using System.Windows.Forms;



namespace Daldadex.Reporting
{
    internal partial class BC_BaoCaoTaiChinh
    {
    }
}
