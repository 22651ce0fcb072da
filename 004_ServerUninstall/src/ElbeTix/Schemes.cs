/*
 * Declares State, whose five members are numbered 1 to 5, and Schemes, which holds only Xp = 0.
 */
namespace ElbeTix
{
      public enum State
        {
            Normal = 1,
            MouseOver = 2,
            MouseDown = 3,
            Disable = 4,
            Default = 5,
        }


     public enum Schemes
        {
            Xp = 0,
            
        }
     
       

}
