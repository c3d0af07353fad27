namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Used for the initially blank common feature for the various
  /// DateTimeTextBox components.
  /// </summary>
  public enum InitiallyBlankRule
  {
    /// <summary>
    /// No default is provided.
    /// </summary>
    Blank,
    /// <summary>
    /// The default is relative to Today.
    /// </summary>
    Today,
    /// <summary>
    /// The default is handled specially.
    /// </summary>
    Special
  }
}
