using System;
using System.Collections;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Maps the inner tags of DateTextBox and AnniversaryTextBox: xPopupCalendar here, xContextMenu as
  /// the time text boxes map it.
  /// </summary>
  public class DateTextBoxControlBuilder : BaseTimeTextBoxControlBuilder
  {
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // the xPopupCalendar is a PopupCalendarForDateTextBox control.
      if (pTagName.ToLower() == "xpopupcalendar")
        return typeof(PopupCalendarForDateTextBox);
      return base.GetChildControlType(pTagName, pAttribs);
    }
  }
}
