/*
 * Declares button visual states, numbered from one, and one colour scheme.
 */
namespace ElbeTix
{
    #region " Enumerations "

    public enum State
    {
        Normal = 1,
        MouseOver,
        MouseDown,
        Disable,
        Default
    }

 
    public enum Schemes
    {
        Xp,
      
    }
    #endregion

}
