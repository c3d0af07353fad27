namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Indicates the state of a date.
  /// </summary>
  public enum SelectableState
  {
    /// <summary>
    /// Sets the date as selectable.  This is the default value.
    /// </summary>
    Selectable = 0,

    /// <summary>
    /// Sets the date as "suggested", meaning it can be highlighted.
    /// </summary>
    Suggested = 1,

    /// <summary>
    /// Makes the date "unselectable".
    /// </summary>
    Unselectable = 10
  }

} // namespace
