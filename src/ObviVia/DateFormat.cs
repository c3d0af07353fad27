namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Identifies the type of format to use for display.
  /// LongDatePattern, ShortDatePattern and AbbreviatedDatePattern properties control the specific formatting of dates.
  /// </summary>
  public enum DateFormat 
  {
    /// <summary>
    /// Uses ShortDatePattern for the format string of the date.
    /// </summary>
    Short,
    /// <summary>
    /// Uses AbbreviatedDatePattern for the format string of the date.
    /// </summary>
    Abbreviated,
    /// <summary>
    /// Uses LongDatePattern for the format string of the date.
    /// </summary>
    Long
  }
}
