/*
 * Guides the ASP.NET page parser through a time text box's nested markup by choosing the control
 * type for each child tag.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;

namespace GarlaNia.ObviVia
{
  public class BaseTimeTextBoxControlBuilder : ControlBuilder
  {
    public BaseTimeTextBoxControlBuilder()
    {
    }
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // the xContextMenu is a NestedPredefinedContextMenu control.
      if (pTagName.ToLower() == "xcontextmenu")
        return typeof(GarlaNia.CS_MenuControls.NestedPredefinedContextMenu);

      return base.GetChildControlType(pTagName, pAttribs);
    }

    public override bool AllowWhitespaceLiterals()
    {
      // Returning false drops whitespace between nested tags instead of adding it as literal child
      // controls.
      return false;
    }
  }
}
