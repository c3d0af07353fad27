namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Provides access to the TrueBrowser object.
  /// </summary>
  public interface ITrueBrowser 
  {
    /// <summary>
    /// Retrieves TrueBrowser.
    /// </summary>
    TrueBrowser xTrueBrowser
    {
      // Read-only; implementers supply the browser-capability object.
      get;
    }
  }
}
