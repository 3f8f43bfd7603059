using System.Windows.Forms;


using FlexCel.Core;
using FlexCel.Render;
using FlexCel.XlsAdapter;
using Daldadex.Reporting.Definitions;

namespace Daldadex.Reporting
{
    internal partial class BC_BaoCaoTaiChinh
    {
    }
}
