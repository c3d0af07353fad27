namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Determines which sides of a day cell have borders.
  /// </summary>
  public enum DayCellBorderSides
  {
    /// <summary>
    /// top and bottom 
    /// </summary>
    Horizontal = 1,
    /// <summary>
    /// left and right
    /// </summary>
    Vertical = 2,
    /// <summary>
    /// all lines
    /// </summary>
    Both = 0
  }
}
