namespace GarlaNia.LicensingEngine
{
  /// <summary>
  /// Identifies the kind of license.
  /// </summary>
  public enum LicenseType
  {
    /// <summary>
    /// A trial license.
    /// </summary>
    Trial,
    /// <summary>
    /// A development license.
    /// </summary>
    Development,
    /// <summary>
    /// A license for a single server.
    /// </summary>
    SingleServer,
    /// <summary>
    /// A site license.
    /// </summary>
    Site,
    /// <summary>
    /// A redistribution license.
    /// </summary>
    Redistribution
  }
}
