/*
 * Stand-in for the commercial control library: the border style of a TextBoxX, named by class.
 */
namespace DevComponents.DotNetBar.Controls
{
    public class ControlBorder
    {
        private string borderClass = string.Empty;

        public string Class
        {
            get { return borderClass; }
            set { borderClass = value; }
        }
    }
}
