namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Determines how the XXTextBox or XXDropDownList reacts to Arrow Up/Down when
  /// it reaches the limits of the list.
  /// </summary>
  public enum ArrowKeyMode 
  {
    /// <summary>
    /// Ignore it, do nothing. This is the default.
    /// </summary>
    None,
    /// <summary>
    /// The value stops at the limits. Pushing the Arrow Up again after the bottom list value is selected, or vice versa, will have no affect.
    /// </summary>
    StopAtBorders,
    /// <summary>
    /// The value changes from the ends. Pushing the Arrow Up ends up at the top
    /// then moving to the bottom value.
    /// </summary>
    ChangeAtBorders    
  }
}
