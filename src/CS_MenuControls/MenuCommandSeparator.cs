namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Use this class to identify a speparator line.
  /// </summary>
  public class MenuCommandSeparator
	{
    /// <summary>
    /// This marker carries no data; its type alone marks where a separator goes in the list.
    /// </summary>
    public MenuCommandSeparator()
    {	}
	}
}
