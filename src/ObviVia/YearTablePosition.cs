using System.Drawing.Design;

namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines where the YearTable is shown relative to the MonthView.
  /// </summary>
  public enum YearTablePosition
  {
    /// <summary>
    /// The position is determined automatically.
    /// </summary>
    Auto,    
    /// <summary>
    /// To the left of the MonthView.
    /// </summary>
    Left,
    /// <summary>
    /// To the right of the MonthView.
    /// </summary>
    Right
  }
}
