/*
 * Stand-in for the commercial control library: a plain TextBox whose Border keeps the style class
 * name the dialog assigns.
 */
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
        private ControlBorder border = new ControlBorder();

        public ControlBorder Border
        {
            get { return border; }
        }
    }
}
