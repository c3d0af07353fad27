using System.Drawing.Design;

namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines where the year is shown relative to the month name.
  /// </summary>
  public enum ShowYear
  {
    /// <summary>
    /// The year is not shown.
    /// </summary>
    No,    
    /// <summary>
    /// Next to the month name.
    /// </summary>
    NextToMonth,
    /// <summary>
    /// Show the year on the right of Month's name.
    /// </summary>
    RightOfMonth,
    /// <summary>
    /// Show the year on the left of Month's name.
    /// </summary>
    LeftOfMonth,
    /// <summary>
    /// Display underneath the month name.
    /// </summary>
    BelowMonth
  }
}
