namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines where the header buttons are placed horizontally.
  /// </summary>
  public enum HeaderButtonHorzPlacement
  {
    /// <summary>
    /// The header buttons are not shown and ignored.
    /// </summary>
    None,       
    /// <summary>
    /// Displays to the left of the month.
    /// </summary>
    Left,
    /// <summary>
    /// Displays to the right of the month.
    /// </summary>
    Right,
    /// <summary>
    /// Displays on both sides of the month display.
    /// </summary>
    Surround
  }
}
