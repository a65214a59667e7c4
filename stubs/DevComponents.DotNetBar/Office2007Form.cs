/*
 * Stand-in for the commercial WinForms control library that frmVerifyCodeInput is built on. Only
 * what the dialog calls is here, on plain WinForms: this form class is an ordinary Form.
 */
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
    }
}
