using System.Drawing.Design;

namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines where the header buttons are placed vertically.
  /// </summary>
  public enum HeaderButtonVertPlacement
  {
    /// <summary>
    /// The buttons are above the month title.
    /// </summary>
    AboveMonth,     
    /// <summary>
    /// The buttons and month title are next to each other.
    /// </summary>
    NextToMonth, 
    /// <summary>
    /// The buttons are below the month title.
    /// </summary>
    BelowMonth
  }
}
