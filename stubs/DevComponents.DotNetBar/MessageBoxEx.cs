/*
 * Stand-in for the commercial control library: shows the text in a plain WinForms message box.
 */
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text);
        }
    }
}
