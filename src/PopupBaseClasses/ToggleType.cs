namespace GarlaNia.PopupBaseClasses
{
  /// <summary>
  /// Determines the kind of toggle used to open the popup.
  /// </summary>
  public enum ToggleType
  {
    /// <summary>
    /// use in the toggle to specify the toggle is a text link
    /// </summary>    
    Text,
    /// <summary>
    /// use in the toggle to specify the toggle a button
    /// </summary>    
    Button,
    /// <summary>
    /// use in the toggle to specify the toggle an image (using a GIF or other image specified by the properties).
    /// </summary>    
    Image
  }
}
