namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Identifies which mouse button is used.
  /// </summary>
  public enum MouseButtonType
  {
    /// <summary>
    /// The left mouse button.
    /// </summary>
    Left,
    /// <summary>
    /// The right mouse button.
    /// </summary>
    Right,
    /// <summary>
    /// Either mouse button.
    /// </summary>
    Both
  }
}
