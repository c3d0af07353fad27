using System;
using System.Web;
using System.Web.UI;
using System.Collections;

namespace GarlaNia.ObviVia
{
  public class DateTextBoxControlBuilder : ControlBuilder
  {
    public DateTextBoxControlBuilder()
    {
    }
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // the xContextMenu is a NestedPredefinedContextMenu control.
      if (pTagName.ToLower() == "xcontextmenu")
        return typeof(GarlaNia.CS_MenuControls.NestedPredefinedContextMenu);
      // the xPopupCalendar is a PopupCalendarForDateTextBox control.
      if (pTagName.ToLower() == "xpopupcalendar")
        return typeof(PopupCalendarForDateTextBox);

      Type vbObj = base.GetChildControlType(pTagName, pAttribs);
      return vbObj;
    }

    public override bool AllowWhitespaceLiterals()
    {
      // Whitespace between child tags is not added as literal controls.
      return false;
    }
  }
}
