using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Holds the identity of a single HTML element and the type of mouse button that is used to
  /// click on it and then cause the popup. Used to describe an item in a ClickList.
  /// </summary>
  public class ClickItem : Object
  {
    #region Public Properties

    [DefaultValue( "")]
    [Description( "The control ID which will respond to an onmousedown event and popup the menu. Leave '' to use the entire window.")]
    [Category( "Appearance")]
    public string xControlID
    {
      get { return fControlID;}
      // The value is trimmed, and an empty ID means the entire window reacts to the mouse. A null
      // value throws.
      set { fControlID = value.Trim();}
    }

    [DefaultValue( MouseButtonType.Left)]
    [Category( "Appearance")]
    [Description( "The mouse button that causes the popup menu to appear")]
    public MouseButtonType xMouseButtonType
    {
      get { return fMouseButtonType;}
      set { fMouseButtonType = value;}
    }

    #endregion

    #region fields

    protected string fControlID = "";
    protected MouseButtonType fMouseButtonType = MouseButtonType.Left;

    #endregion

    #region Constructors
    /// <summary>
    /// Default constructor sets no properties atall. needed for
    /// serialization
    /// </summary>
    public ClickItem()
      : base ()
    {	}

    /// <summary>
    /// Create ClickItem with values to set
    /// </summary>
    /// <param name="pControlID">The control ID</param>
    /// <param name="pMouseButtonType">the mouse button.</param>
    public ClickItem(
      String pControlID,
      MouseButtonType pMouseButtonType
      )
      : base ()
    {
      // Assignment goes through the setters, so the ID is trimmed and a null ID throws.
      xControlID = pControlID;
      xMouseButtonType = pMouseButtonType;
    }
    #endregion

  }
}
