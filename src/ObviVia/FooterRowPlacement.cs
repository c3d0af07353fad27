namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Identifies where the footer row is displayed within the MonthView rows.
  /// </summary>
  public enum FooterRowPlacement 
  {
    /// <summary>
    /// There is no footer.
    /// </summary>
    None,
    /// <summary>
    /// The first footer row position.
    /// </summary>
    FirstRow,
    /// <summary>
    /// The second footer row position.
    /// </summary>
    SecondRow,
    /// <summary>
    /// The third footer row position.
    /// </summary>
    ThirdRow
  }
}
