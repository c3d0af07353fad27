/*
 * Builds the name/value attributes a calendar control's client script reads, handles the postbacks
 * that script raises, and keeps the viewed month across requests. SetupControlAttributes writes
 * date formats, colors, CSS classes, the today, special, minimum and maximum dates, command keys
 * and postback hooks into fCustomAttributes. RaisePostBackEvent moves the viewed month or changes
 * the selection, clamps the month to the date bounds and raises the change events.
 * fLastMonthViewed and fLastYearViewed hold the month on display, with -1 meaning none recorded,
 * and travel between requests through SaveViewState and LoadViewState. Months are sent to the
 * client zero-based (0 to 11) but stored on the server as 1 to 12.
 */
namespace GarlaNia.ObviVia {
  using System;
  using System.Web;
  using System.Text;
  using System.ComponentModel.Design;
  using System.Globalization;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using GarlaNia.PopupBaseClasses;

  public partial class CS_Calendar : PopupBasePanel, IPostBackEventHandler {

    #region Functions
    /// <summary>
    /// Each AddCustomAttribute call adds one short-keyed pair to fCustomAttributes. Booleans are
    /// lowercased to "true"/"false" and colors pass through GetWebColor, so the values come out in
    /// a form script can use. Call it after xDateTimeFormatInfo and the viewed month have been
    /// restored.
    /// </summary>
    protected virtual void SetupControlAttributes() {

      // Build the CustomAttributes
      string control;

      // C2UID is always added, even when FindID finds nothing, but the date pattern attributes are
      // added only when a control to update was found.
      control = CommonFunctions.FindID(this, xControlToUpdateID);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "C2UID", control);
      if (control != "") {
        // Specify the date pattern used by the control being updated
        switch (xControlToUpdateDateFormat) {
          // DFC2U codes the format as 0, 1 or 2. Abbreviated and Long both send the pattern from
          // PrepLongDatePattern, so DFC2U is the only value that tells them apart.
          case DateFormat.Short:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DPC2U", this.xDateTimeFormatInfo.ShortDatePattern);
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DFC2U", "0");
            break;
          case DateFormat.Abbreviated:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DPC2U", CommonFunctions.PrepLongDatePattern(this.xDateTimeFormatInfo));
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DFC2U", "1");
            break;
          case DateFormat.Long:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DPC2U", CommonFunctions.PrepLongDatePattern(this.xDateTimeFormatInfo));
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DFC2U", "2");
            break;
        }
      }

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "FC", xFasterClientB.ToString().ToLower());

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WDCSS", xDayCSSClass);

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WEBG", CommonFunctions.GetWebColor(xWeekendBackground));
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WEBGOM", this.xWeekendBackgroundOnOtherMonthsB.ToString().ToLower());
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WEBGSelC", this.xWeekendBackgroundOnSelectedCellB.ToString().ToLower());
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WEBGTC", this.xWeekendBackgroundOnTodayCellB.ToString().ToLower());
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WEBGSpC", this.xWeekendBackgroundOnSpecialCellB.ToString().ToLower());

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SelCSS", xSelectedCSSClass);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "TCSS", xTodayCSSClass);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SelTCSS", xSelectedTodayCSSClass);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WRCSS", xWeekRowsCSSClass);

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "OMCSS", xOtherMonthDayCSSClass);

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SpCSS", xSpecialCSSClass);

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "MOBdrC", CommonFunctions.GetWebColor(this.xMouseOverBorderColor));
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "MOFC", CommonFunctions.GetWebColor(this.xMouseOverFontColor));

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DCBrdC", CommonFunctions.GetWebColor(this.xDayCellBorderColor));

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "OMDCBrdC", CommonFunctions.GetWebColor(this.xOtherMonthDayCellBorderColor));

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "FBrdC", CommonFunctions.GetWebColor(this.xFocusBorderColor));

      // Defaults to "1". It changes only when the week rows have no cell spacing: Horizontal gives
      // "0" and Vertical gives "2". With a spacing of 2, Horizontal still sends "1".
      string cell_border_sides = "1";
      if (this.xWeekRowsCellSpacing == 0) {
        if (this.fDayCellBorderSides == DayCellBorderSides.Horizontal)
          cell_border_sides = "0";
        else if (this.fDayCellBorderSides == DayCellBorderSides.Vertical)
          cell_border_sides = "2";
      }
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DCBrdSd", cell_border_sides);

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "DCFmt", this.xDayCellFormatting);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SpDtTT", this.xSpecialCommandName);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "TodayTT", this.xTodayCommandName);

      // The numeric position comes from GetFirstDayOfWeekPos, so a Default setting defers to the
      // culture.
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "FDOW", Convert.ToString(this.GetFirstDayOfWeekPos()));
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WkNm", Convert.ToString(this.xShowWeekNumbersB).ToLower());
      // The week rule is sent as its enum number, read from fDateTimeFormatInfo rather than
      // xDateTimeFormatInfo.
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "WkNmRl", (Convert.ToInt32(this.fDateTimeFormatInfo.CalendarWeekRule)).ToString());

      // calculate the dates that we need
      DateTime todays_date = DateTime.Today;
      // A set xTodaysDate replaces the server clock for every today-based value below.
      if (this.xTodaysDate != DateTime.MinValue)
        todays_date = xTodaysDate;
      // On a postback with a recorded month, that month wins over InitialMonthViewMode. It is
      // stored as 1 to 12, so March (3) is sent as "2".
      if (this.Page.IsPostBack && fLastMonthViewed != -1) {
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Month", Convert.ToString((fLastMonthViewed - 1)));
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Year", fLastYearViewed.ToString());
      } else {
        // A mode outside these three cases adds no Month or Year attribute.
        switch (this.xInitialMonthViewMode) {
          case InitialMonthViewMode.Today:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Month", Convert.ToString(todays_date.Month - 1));
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Year", (todays_date.Year).ToString());
            break;
          case InitialMonthViewMode.Selected:
            // If empty, the selected date is not defined.
            if (!this.xIsEmpty) {
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Month", Convert.ToString(this.xSelectedDate.Month - 1));
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Year", this.xSelectedDate.Year.ToString());
            } else {
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Month", Convert.ToString(todays_date.Month - 1));
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Year", todays_date.Year.ToString());
            }
            break;
          case InitialMonthViewMode.InitialMonthView:
            if (this.xInitialMonthView != DateTime.MinValue) {
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Month", Convert.ToString(this.xInitialMonthView.Month - 1));
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Year", this.xInitialMonthView.Year.ToString());
            } else {
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Month", Convert.ToString(todays_date.Month - 1));
              CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Year", todays_date.Year.ToString());
            }
            break;
        }
      }
      // The picker's selection change posts back with "_MYP" only when month-view autopostback is
      // on, the picker is enabled and the browser supports both the picker and the calendar.
      if (this.xAutoPostBackOnMonthViewChangeB && this.xEnableMonthYearPickerB && fTrueBrowser.xSupportsMonthYearPickerB && fTrueBrowser.xSupportsCalendarB) {
        xPopupMonthYearPicker.xMonthYearPicker.xOnSelectionChanged = this.Page.GetPostBackClientEvent(this, "_MYP") + ";";
      }
      // Today is always sent, as zero-based month, year and day, whichever month is on display.
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Today_Year", (todays_date.Year).ToString());
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Today_Month", Convert.ToString(todays_date.Month - 1));
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Today_Day", todays_date.Day.ToString());

      // The special, minimum and maximum dates are each sent only when set. When one is unset
      // (MinValue), its three attributes are left out entirely.
      if (xSpecialDate != DateTime.MinValue) {
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Special_Year", (xSpecialDate.Year).ToString());
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Special_Month", Convert.ToString(xSpecialDate.Month - 1));
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Special_Day", xSpecialDate.Day.ToString());
      }

      if (xMinDate != DateTime.MinValue) {
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Min_Year", (xMinDate.Year).ToString());
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Min_Month", Convert.ToString(xMinDate.Month - 1));
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Min_Day", xMinDate.Day.ToString());
      }

      if (xMaxDate != DateTime.MinValue) {
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Max_Year", (xMaxDate.Year).ToString());
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Max_Month", Convert.ToString(xMaxDate.Month - 1));
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Max_Day", xMaxDate.Day.ToString());
      }

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "OMDays", xShowOtherMonthDaysB.ToString().ToLower());
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "OMWks", xShowOtherMonthWeeksB.ToString().ToLower());

      // Days get a leading zero when the short pattern contains "dd". "dd/MM/yyyy" gives true and
      // "M/d/yyyy" gives false.
      bool leading_zero_for_days = xDateTimeFormatInfo.ShortDatePattern.IndexOf("dd") > -1;
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "LZDays", leading_zero_for_days.ToString().ToLower());
      // The arrow key modes are sent as their enum numbers.
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "LRMd", Convert.ToString(Convert.ToInt32(xLeftRightArrowKeyMode)));
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "UDMd", Convert.ToString(Convert.ToInt32(xUpDownArrowKeyMode)));

      // UI Commands
      StringBuilder s = new StringBuilder();

      // Each call appends one command's keys to the shared builder, and all of them are sent
      // together as CmdKeys. The order of the calls decides the order in that string.
      CommonFunctions.AddCommandKeys(s, this.xPrevMonthCommandKeys, (int) ClientCommands.PrevMonth, fTrueBrowser);

      CommonFunctions.AddCommandKeys(s, this.xNextMonthCommandKeys, (int) ClientCommands.NextMonth, fTrueBrowser);

      CommonFunctions.AddCommandKeys(s, this.xJumpBackCommandKeys, (int) ClientCommands.JumpBackMonth, fTrueBrowser);

      CommonFunctions.AddCommandKeys(s, this.xJumpForwardCommandKeys, (int) ClientCommands.JumpForwardMonth, fTrueBrowser);
      
      CommonFunctions.AddCommandKeys(s, this.xTodayCommandKeys, (int) ClientCommands.Today, fTrueBrowser);

      // The Clear keys are registered only when clearing is allowed.
      if (this.xClearCommandAllowedB)
        CommonFunctions.AddCommandKeys(s, this.xClearCommandKeys, (int) ClientCommands.Clear, fTrueBrowser);

      CommonFunctions.AddCommandKeys(s, this.xShowSelectionCommandKeys, (int) ClientCommands.ShowSelection, fTrueBrowser);
      CommonFunctions.AddCommandKeys(s, this.xApplyCommandKeys, (int) ClientCommands.Apply, fTrueBrowser);

      CommonFunctions.AddCommandKeys(s, this.xSpecialCommandKeys, (int) ClientCommands.Special, fTrueBrowser);

      // The Close keys are added only when the calendar sits inside a PopupBase.
      if (this.Parent is PopupBase)
        CommonFunctions.AddCommandKeys(s, this.xCloseCommandKeys, (int) ClientCommands.Close, fTrueBrowser);

      CommonFunctions.AddCommandKeys(s, this.xHelpCommandKeys, (int) ClientCommands.Help, fTrueBrowser);
      // The picker keys use the same support test as the picker postback hook above.
      if (xEnableMonthYearPickerB && fTrueBrowser.xSupportsMonthYearPickerB && fTrueBrowser.xSupportsCalendarB) {
        CommonFunctions.AddCommandKeys(s, this.xMYPCommandKeys, (int) ClientCommands.MonthYearPicker, fTrueBrowser);
      }
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CmdKeys", s.ToString());

      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "JBy", this.xJumpBy.ToString());

      // ApMd is true for any Apply placement except None.
      bool show_apply_button = ! (this.xApplyButtonPlacement == FooterRowPlacement.None);
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "ApMd", show_apply_button.ToString().ToLower());
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "ShowYear", ResolveShowYear().ToString().ToLower());

      // border properties
      if (!xFocusBorderColor.IsEmpty) {
        // The focus and blur scripts swap the table border color. The blur script restores the
        // table's BorderColor as it stands at this moment.
        fWeekRowsTable.Attributes["onfocus"] = "JavaScript: this.style.borderColor='" + CommonFunctions.GetWebColor(xFocusBorderColor) + "'";
        fWeekRowsTable.Attributes["onblur"] = "JavaScript: this.style.borderColor='" + CommonFunctions.GetWebColor(fWeekRowsTable.BorderColor) + "'";
      }

      // The postback for "_SelectDate" is appended after any user script. OnSelChg is added only
      // when the combined script is non-empty.
      string sOnSelectionChanged = fOnSelectionChanged;
      if (xAutoPostBackOnSelectionChangeB)
        sOnSelectionChanged += this.Page.GetPostBackClientEvent(this, "_SelectDate") + ";";

      if (sOnSelectionChanged.Length > 0)
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "OnSelChg", "JavaScript: " + sOnSelectionChanged);

      // Auto notifies on every change only when no Apply button is placed. Otherwise changes wait
      // for the Apply command.
      bool notify_always = true;
      switch (this.xAllChangesNotify) {
        case AllChangesNotify.Always:
          notify_always = true;
          break;
        case AllChangesNotify.ApplyCmd:
          notify_always = false;
          break;
        case AllChangesNotify.Auto:
          notify_always = (this.xApplyButtonPlacement == FooterRowPlacement.None);
          break;
      }
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "AChgN", notify_always.ToString().ToLower());

      // Find the Special Dates Control
      SpecialDates oSD = SpecialDates.GetSpecialDatesControl(this, this.xSpecialDatesControlID);
      // SDId is sent as an empty string when no special dates control is found.
      if (oSD != null)
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SDId", oSD.ClientID);
      else
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SDId", "");

      // Inited always starts as "false" in the rendered attributes.
      CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "Inited", "false");
    }

    /// <summary>Determines the first day of the week.  If Default, uses the FirstDayOfWeek in xDateTimeFormatInfo.</summary>
    protected virtual short GetFirstDayOfWeekPos() {
      // Default reads the culture's DayOfWeek number. Any other value is converted from the
      // WebControls enum's own number.
      if ((this.xFirstDayOfWeek == System.Web.UI.WebControls.FirstDayOfWeek.Default))
        return Convert.ToInt16(xDateTimeFormatInfo.FirstDayOfWeek);
      else
        return Convert.ToInt16(this.xFirstDayOfWeek);
    }
    #region IPostBackEventHandler Members

    /// <summary>
    /// Dispatches on the argument that the client script or the postback hooks above send back. The
    /// result is a new viewed month and, for some arguments, a new selection.
    /// </summary>
    public void RaisePostBackEvent(string pEventArgument) {
        bool selChanged= false;
      // These copies are kept so the MonthViewChanged check can compare the new month with the old
      // one. They may be rebuilt below.
      int prevLastMonthViewed = fLastMonthViewed;
      int prevLastYearViewed= fLastYearViewed;
      // When no month was recorded before, the month on display is rebuilt the same way
      // SetupControlAttributes chose the first month to show. The navigation cases start from it,
      // and the handler receives it as the old month.
      if (prevLastMonthViewed == -1) {
        // Grab the value of the current month.
        DateTime todays_date = DateTime.Today;
        if (xTodaysDate != System.DateTime.MinValue)
          todays_date = xTodaysDate;
        // Unlike the client attributes, these values are 1 to 12.
        prevLastMonthViewed = todays_date.Month;
        prevLastYearViewed = todays_date.Year;
        switch (xInitialMonthViewMode) {
          case InitialMonthViewMode.Today:
            // today's date already set, do nothing
            break;
          case InitialMonthViewMode.Selected:
            // Undefined?
            if (this.xIsEmpty == false) {
              prevLastMonthViewed = xSelectedDate.Month;
              prevLastYearViewed = xSelectedDate.Year;
            }
            break;
          case InitialMonthViewMode.InitialMonthView:
            if (xInitialMonthView != System.DateTime.MinValue) {
              prevLastMonthViewed = xInitialMonthView.Month;
              prevLastYearViewed = xInitialMonthView.Year;
            }
            break;
        }
      }
        // The date is pinned to day 1, so AddMonths never has to shorten a day. One month after
        // January 1 is February 1.
        DateTime newMonthToDisplay = new DateTime(prevLastYearViewed, prevLastMonthViewed, 1);

        switch (pEventArgument) 
        {
          case "_PrevMonth" :
            newMonthToDisplay = newMonthToDisplay.AddMonths(-1);
            break;
          case "_NextMonth" :
            newMonthToDisplay = newMonthToDisplay.AddMonths(1);
            break;
          case "_JumpForward" :
            // The jump steps xJumpBy months across year boundaries. From November, a jump of 3
            // reaches February of the next year.
            newMonthToDisplay = newMonthToDisplay.AddMonths(xJumpBy);
            break;
          case "_JumpBack" :
            newMonthToDisplay = newMonthToDisplay.AddMonths(-xJumpBy);
            break;
          case "_MYP" :
            // The Month Year Picker fired on a postback.
            short lYear = Convert.ToInt16(Page.Request.Form[this.UniqueID + "_MYP_PN_Year"]);
            short lMonth = Convert.ToInt16(Page.Request.Form[this.UniqueID + "_MYP_PN_Month"]);
            newMonthToDisplay = new DateTime(lYear, lMonth, 1);            
            break;
          case "_Special":
            // And to get to a special date...
            if (xSpecialDate != DateTime.MinValue) 
            {
              // This runs only when a special date is set. It both selects that date and shows its
              // month.
              xSelectedDate = xSpecialDate;
              newMonthToDisplay = xSelectedDate;
              selChanged = true;
            }
            break;
          // Today always counts as a selection change, even when that date was already selected.
          case "_Today":
            // And to get to today...
            if (xTodaysDate != DateTime.MinValue) 
            {
              xSelectedDate = xTodaysDate;
            } 
            else 
            {
              xSelectedDate = DateTime.Today;
            }
            newMonthToDisplay = xSelectedDate;
            selChanged = true;
            break;
          case "_Clear":
            // Clearing empties the selection but leaves the viewed month as it was.
            SetEmpty();
            selChanged = true;
            break;
          case "_ShowSelection":
            // change to the selected date
            if (!xIsEmpty) {
              // When the selection is empty, the view stays on the current month.
              newMonthToDisplay = xSelectedDate;
            }
            break;
          // These arguments change nothing, but the clamp and the month-change check below still
          // run.
          case "_Help" :
          case "_Close" :
          case "_Apply" :
            // no change is necessary... just do a postback
            break;
          case "_SelectDate" :
            // The user posted back while selecting a date.
            // If it equals 0, the day cell is blank and does not belong to this      
            // month view so don't change anything.
            if (this.Page.Request.Form[this.UniqueID + "_Day"] != null
              && this.Page.Request.Form[this.UniqueID + "_Day"] != "0") 
            {
              // jscript months values are 0 to 11, and .net's are 1 to 12, so convert.
              newMonthToDisplay = new DateTime(Convert.ToInt32(Page.Request.Form[this.UniqueID + "_Year"]), Convert.ToInt32(Page.Request.Form[this.UniqueID + "_Month"]) + 1, 1);
              // The month and year shown are taken from the posted fields, and the change is
              // flagged. xSelectedDate itself is not assigned in this branch.
              selChanged = true;
            }
            break;
          default :
            // change to the date
            DateTime newDate = Convert.ToDateTime(pEventArgument);
            selChanged = xSelectedDate != newDate;
            xSelectedDate = newDate;
            break;
      }

      // Make sure the viewed date is in range.
      if (xMinDate != DateTime.MinValue && newMonthToDisplay < xMinDate)
        newMonthToDisplay = xMinDate;
      else if (xMaxDate != DateTime.MinValue && newMonthToDisplay > xMaxDate)
        newMonthToDisplay = xMaxDate;

      // The month has already been clamped to the bounds. A clamped value may fall mid-month, but
      // only its month and year are kept. A minimum date on the 15th still leaves its whole month
      // in view.
      fLastMonthViewed = Convert.ToInt16(newMonthToDisplay.Month);
      fLastYearViewed = Convert.ToInt16(newMonthToDisplay.Year);

      // Raise Events
      if (selChanged && fChangedHandler != null) {
        // Once this flag is set, later postbacks on the same instance do not raise the date
        // changed event again.
        if (!fFiredOnDateChangedB) {
          fFiredOnDateChangedB = true;
          fChangedHandler(this, EventArgs.Empty);
        }
      }
      // The month view event fires only when the month or year actually moved. Its arguments list
      // the new pair first and the old pair second.
      if (fMonthViewChangedHandler != null) {
        if (prevLastMonthViewed != fLastMonthViewed || prevLastYearViewed != fLastYearViewed) {
          fMonthViewChangedHandler(this, new MonthViewChangedEventArgs(fLastMonthViewed, fLastYearViewed, prevLastMonthViewed, prevLastYearViewed));
        }
      }

    }
    #endregion
    #region State Persisting
    /// <summary>
    /// The slot order must match SaveViewState: 0 is the base state, then the selected date, month,
    /// year, today, special, minimum and maximum. A null slot leaves its field unchanged.
    /// </summary>
    protected override void LoadViewState(object pSavedState) {
      if (pSavedState != null) {
        object[] savedState;
        savedState = (object[]) pSavedState;
        if (savedState[0] != null)
          base.LoadViewState(savedState[0]);

        // from the properties
        if (savedState[1] != null)
          this.xSelectedDate = (DateTime) savedState[1];
        // The month and year are unboxed as short, so SaveViewState must store them with exactly
        // that type.
        if (savedState[2] != null)
          this.fLastMonthViewed = (short) savedState[2];
        if (savedState[3] != null)
          this.fLastYearViewed = (short) savedState[3];
        if (savedState[4] != null)
          this.xTodaysDate = (DateTime) savedState[4];
        if (savedState[5] != null)
          this.xSpecialDate = (DateTime) savedState[5];
        if (savedState[6] != null)
          this.xMinDate = (DateTime) savedState[6];
        if (savedState[7] != null)
          this.xMaxDate = (DateTime) savedState[7];
      }

    }
    /// <summary>
    /// Always writes eight slots, including fields that are unset, so LoadViewState can index them
    /// by position.
    /// </summary>
    protected override object SaveViewState() {
      object[] state;
      object baseState;

      baseState = base.SaveViewState();
      state = new object[8];
      state[0] = baseState;

      state[1] = this.xSelectedDate;
      state[2] = this.fLastMonthViewed;
      state[3] = this.fLastYearViewed;
      state[4] = this.xTodaysDate;
      state[5] = this.xSpecialDate;
      state[6] = this.xMinDate;
      state[7] = this.xMaxDate;

      return state;
    }
    #endregion

    #endregion

    /// <summary>
    /// Runs the render lifecycle by hand for the designer: child creation, prerender, then filling
    /// in the month. The design mode flag is set for the whole sequence.
    /// </summary>
    public void RenderAtDesignTime() {
      this.fInDesignModeB = true;
      try {
        CreateChildControls();
        // Marking the children as created stops them from being built a second time later.
        ChildControlsCreated = true;
        OnPreRender(EventArgs.Empty);
        FillInMonth(false);
        if (this.xEnableMonthYearPickerB) {
          // The picker's child controls are cleared before its own design-time render builds them
          // again.
          this.fPopupMonthYearPicker.Controls.Clear();
          fPopupMonthYearPicker.RenderAtDesignTime();
        }
      }
      finally {
        // Runs in a finally block, so the flag is reset even when a step above throws.
        this.fInDesignModeB = false;
      }

    }

  }
}
