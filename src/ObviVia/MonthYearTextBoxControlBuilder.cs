using System;
using System.Collections;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Maps the inner tags of MonthYearTextBox: xPopupMonthYearPicker here, xContextMenu as
  /// the time text boxes map it.
  /// </summary>
  public class MonthYearTextBoxControlBuilder : BaseTimeTextBoxControlBuilder
  {
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // the xPopupMonthYearPicker is a PopupMonthYearPickerForMYTextBox control.
      if (pTagName.ToLower() == "xpopupmonthyearpicker")
        return typeof(PopupMonthYearPickerForMYTextBox);
      return base.GetChildControlType(pTagName, pAttribs);
    }
  }
}
