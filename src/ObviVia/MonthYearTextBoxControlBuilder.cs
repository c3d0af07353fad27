using System;
using System.Web;
using System.Web.UI;
using System.Collections;

namespace GarlaNia.ObviVia
{
  public class MonthYearTextBoxControlBuilder : ControlBuilder
  {
    public MonthYearTextBoxControlBuilder()
    {
    }
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // the xContextMenu is a NestedPredefinedContextMenu control.
      if (pTagName.ToLower() == "xcontextmenu")
        return typeof(GarlaNia.CS_MenuControls.NestedPredefinedContextMenu);
      // the xPopupMonthYearPicker is a PopupMonthYearPickerForMYTextBox control.
      if (pTagName.ToLower() == "xpopupmonthyearpicker")
        return typeof(PopupMonthYearPickerForMYTextBox);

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
