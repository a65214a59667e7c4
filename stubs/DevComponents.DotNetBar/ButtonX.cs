/*
 * Stand-in for the commercial control library: a plain Button that also keeps the colour scheme
 * the dialog assigns. PerformClick comes from Button.
 */
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        private eButtonColor colorTable;

        public eButtonColor ColorTable
        {
            get { return colorTable; }
            set { colorTable = value; }
        }
    }
}
