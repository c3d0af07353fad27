namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines whether the control accepts month names, in selections and as input.
  /// Values are used in the DateTextBox and DateRangeTextBox.
  /// </summary>
  public enum AllowMonthNames
  {
    /// <summary>
    /// Used when you are forcing a numeric month and don't support the name of
    /// the month.
    /// </summary>
    No,
    /// <summary>
    /// Enables input of the month name as well as the numbers.
    /// </summary>
    Yes,
    /// <summary>
    /// Includes the valid month names as suggested items in the calendar.
    /// </summary>
    Show,
  }
}
