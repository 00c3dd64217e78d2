/*
 * Two screen orientations, horizontal and vertical, for the Percent views.
 */
namespace Percent.View
{
    public enum ScreenOrientation { HORIZONTAL, VERTICAL }
}
