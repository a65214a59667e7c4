/*
 * Stand-in for the commercial control library: a plain Label.
 */
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class LabelX : Label
    {
    }
}
