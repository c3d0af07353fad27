namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Determines whether changing the selection closes the popup.
  /// </summary>
  public enum SelectionChangeCloses
  {
    /// <summary>
    /// Changing the selection does not close it.
    /// </summary>
    No,
    /// <summary>
    /// Changing the selection closes it.
    /// </summary>
    Yes,
    /// <summary>
    /// Changing the selection does not close it; the Apply command does.
    /// </summary>
    NoApplyCmd
  }
}
