namespace GarlaNia.PopupBaseClasses 
{
  /// <summary>
  /// Enumeration used to specify Horizontal positioning relative to another 
  /// object.
  /// </summary>
  public enum HorizPosition 
  {
    /// <summary>
    /// Left sides of both objects align
    /// </summary>
    LeftSidesAlign, 
    /// <summary>
    /// Center each object over each other.
    /// </summary>
    Center, 
    /// <summary>
    /// The right sides of both objects align.
    /// </summary>
    RightSidesAlign, 
    /// <summary>
    /// This object goes immediately to the right with no 
    /// chance for collisions.
    /// </summary>
    PopupToRight
  } // enum HorizPosition

  /// <summary>
  /// Enumeration used to specify Vertical positioning relative to another 
  /// object.  
  /// </summary>
  public enum VertPosition 
  {
    /// <summary>
    /// this object goes below the other with no chance for collisions.
    /// </summary>
    PopupBelow, 
    /// <summary>
    /// Center each object vertically over each other.
    /// </summary>
    Center, 
    /// <summary>
    /// This object goes above the other.
    /// </summary>
    PopupAbove, 
    /// <summary>
    /// Keeps their tops aligned.
    /// </summary>
    TopSidesAlign
  } // enum VertPosition

  /// <summary>
  /// Specifies the positioning scheme used when moving an element.
  /// </summary>
  public enum Positioning 
  {
    /// <summary>
    /// Uses the settings in styles to decide how to position the element.  
    /// </summary>
    Default, 
    /// <summary>
    /// Specifies that the element uses RELATIVE positioning.  Therefore, 0,0 is relative
    /// to the containing element and not the web page
    /// </summary>
    Relative, 
    /// <summary>
    /// Specifies that the element uses ABSOLUTE positioning.  Therefore, 0,0 is the absolute 0
    /// of the web page.
    /// </summary>
    Absolute
  } // enum Positioning
} // namespace
