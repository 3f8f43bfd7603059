// Stand-in for DevExpress's XtraMessageBox (DevExpress can't be had here): shows the
// message in a plain WinForms MessageBox.
namespace DevExpress.XtraEditors
{
    using System.Windows.Forms;

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
