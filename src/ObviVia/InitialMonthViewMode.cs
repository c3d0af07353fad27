namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Determines which month the MonthView shows initially.
  /// </summary>
  public enum InitialMonthViewMode
  {
    /// <summary>
    /// Shows the month containing today.
    /// </summary>
    Today,
    /// <summary>
    /// Shows the month containing the selected date.
    /// </summary>
    Selected,
    /// <summary>
    /// Shows the month given by the initial MonthView setting.
    /// </summary>
    InitialMonthView
  }
}
