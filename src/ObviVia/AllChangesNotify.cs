namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines when a change is applied.
  /// </summary>
  public enum AllChangesNotify
  {
    /// <summary>
    /// Changes are applied by the Apply command.
    /// </summary>
    ApplyCmd,
    /// <summary>
    /// Notification happens immediatly.
    /// </summary>
    Always,
    /// <summary>
    /// Notification happens in certain cases.
    /// </summary>
    Auto,
  }
}
