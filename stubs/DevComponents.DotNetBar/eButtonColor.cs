/*
 * Stand-in for the commercial control library: the colour scheme names a ButtonX can take.
 */
namespace DevComponents.DotNetBar
{
    public enum eButtonColor
    {
        BlueWithBackground
    }
}
