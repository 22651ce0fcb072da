/*
 * Skin scheme and button state values; the states start at 1.
 */
namespace ElbeTix
{
    public enum Schemes
    {
        Xp
    }

    public enum State
    {
        Normal = 1,
        MouseOver,
        MouseDown,
        Disable,
        Default
    }
}
