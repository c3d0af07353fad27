/*
 * Placement properties popup panels expose: the Positioning scheme deciding what xTop and xLeft
 * are measured from, a stacking order, and whether the panel starts visible.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GarlaNia.CS_MenuControls;

namespace GarlaNia.PopupBaseClasses 
{
  /// <summary>
  /// Properties shared by popup panels.
  /// </summary>
  public interface IPopupBasePanel 
  {
    Positioning xPositioning
    {
      get;
      set;
    }

    Unit xTop
    {
      get;
      set;
    }

    Unit xLeft
    {
      get;
      set;
    }
    int xZOrder
    {
      get;
      set;
    }

    bool xInitiallyVisibleB
    {
      get;
      set;
    }
  }
} // namespace
