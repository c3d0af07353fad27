using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Resources;
using GarlaNia.PopupBaseClasses;
using GarlaNia.CS_MenuControls;

namespace GarlaNia.ObviVia {
    public partial class CS_Calendar : PopupBasePanel, System.Web.UI.IPostBackEventHandler {     

    #region Method - FillInMonth
    /// <summary>
    /// FillInMonth populates the Calendar control array accordingly to the
    /// month and year provided.
    /// </summary>
    protected void FillInMonth(bool pForBrowserB) {
    /****************************************************
    *** Declarations
    ****************************************************/
      // Month and year on display
      int currentMonth = 0;
      int currentYear = 0;

      // today's date, taken from xTodaysDate when it is assigned
      DateTime todaysDate = DateTime.Today;

       // for storing the day ticks for speed
      DateTime currentDateTime;

      // Day, month and year of the cell being filled in.
      int calendarDay = 1;
      int calendarMonth;
      int calendarYear;

      // Counts the months passed while moving through the cells
      int calendarMonthIndex = 0;
      // Get the day of week for the 1st day of the month
      short dayOfWeek, firstDayOfWeekPos;
      
      DateTime firstDayOnCalendar;
      
      // Values that must be determined once globally for the entire function

      long ticksSelectedDate = -1, ticksToday;

      long ticksCellDay, ticksMinDate = -1,
        ticksMaxDate, ticksSpecialDay;
      

      bool secondRow = false;
      BaseSpecialDate specialDate = null;

      short weekRowIndex = 0;
      int dayPos;

      string strTempDay;

      bool formatSpecialDistinctB, formatWeekendSpecialB;
      bool unselectableSpecialB, outOfRangeB, twoDigitDaysB;
      short weekendPos, weekendPos2;

      bool showBreakLeftRightBordersB;
      string strOtherMonthDayCellBorderColor, strDayCellBorderColor;
      DayCellBorderSides verticalBorder;

    
      string selectedDateCtlUniqueID = "";
      GregorianCalendar gregorianCalendar;
      System.DayOfWeek dayOfWeekAsEnum;
      int currentWeek;

        System.DateTime currentDateTimeMax = DateTime.MaxValue;
        ticksMaxDate = currentDateTimeMax.Ticks;  
    /****************************************************
    *** Logic
    ****************************************************/        
        // get today.
        if (xTodaysDate != DateTime.MinValue) {
          todaysDate = xTodaysDate;
        }

      // use the month being viewed rather than the current selected date
      // when the user has changed the month on display.
        if (fLastMonthViewed != -1)
        {
          currentMonth = fLastMonthViewed;
          currentYear = fLastYearViewed;
        }
        else {        
          switch (xInitialMonthViewMode) {
            case InitialMonthViewMode.Today:
              currentMonth = todaysDate.Month;
              currentYear = todaysDate.Year;
              break;
            case InitialMonthViewMode.Selected:
              if (!xIsEmpty)
              {
                currentMonth = xSelectedDate.Month;
                currentYear = xSelectedDate.Year;
              }
              else   // empty
              {
                currentMonth = todaysDate.Month;
                currentYear = todaysDate.Year;
              }
              break;
            case InitialMonthViewMode.InitialMonthView:
              if (xInitialMonthView != DateTime.MinValue)
              {
                currentMonth = xInitialMonthView.Month;
                currentYear = xInitialMonthView.Year;
              }
              else   // not set
              {
                currentMonth = todaysDate.Month;
                currentYear = todaysDate.Year;
              }
              break;
          }
        }
        
        // Stored so the same month stays on display at the next pass instead of being recomputed
        // from the initial view mode.
        fLastMonthViewed = Convert.ToInt16 (currentMonth);
        fLastYearViewed = Convert.ToInt16 (currentYear);
        
    	// Get the day of week for the 1st day of the month
        calendarDay = 1;
        calendarMonth = currentMonth;
        calendarYear = currentYear;

        calendarMonthIndex = 0;
	// Get the day of week for the 1st day of the month
        dayOfWeek = 0;
        firstDayOfWeekPos = GetFirstDayOfWeekPos();

      // Find the first day of the week for this month
      firstDayOnCalendar = new DateTime(calendarYear, calendarMonth, calendarDay);
      dayOfWeek = Convert.ToInt16(firstDayOnCalendar.DayOfWeek);
      // Converting DayOfWeek gives Sunday 0 through Saturday 6, the same scale as
      // firstDayOfWeekPos.
      if (dayOfWeek != firstDayOfWeekPos) {
        // Adjust where this first cell of the calendar is located on the grid
        // because of the FirstDayOfWeek property that the user set.
        if (firstDayOfWeekPos > dayOfWeek) {
          // The month starts later in the week than the first column, so step back into the
          // previous week. For example, a month starting on Tuesday (2) with Wednesday (3) as the
          // first day of the week gives 3 - 2 - 7 = -6 days, which lands on the Wednesday before.
          firstDayOnCalendar = firstDayOnCalendar.AddDays(firstDayOfWeekPos - dayOfWeek - 7);
        } else {
          // Otherwise step back just enough. For example, a Tuesday (2) start with Monday (1)
          // first gives -1 day.
          firstDayOnCalendar = firstDayOnCalendar.AddDays(firstDayOfWeekPos - dayOfWeek);
        }
        calendarMonth = firstDayOnCalendar.Month;
        calendarYear = firstDayOnCalendar.Year;
        calendarDay = firstDayOnCalendar.Day;
        // calendarMonthIndex is a relative counter, not a real month number. It is below
        // currentMonth for leading days from the previous month, equal inside the month and above
        // it for trailing days. The day loop below raises it on each day 1, so it also works
        // across a year boundary (January starts at 0).
        calendarMonthIndex = currentMonth - 1;   // calendar month
      } else {
        calendarMonthIndex = currentMonth; // calendar month
      }      

      if (!xIsEmpty) {
        ticksSelectedDate = xSelectedDate.Ticks;
      }
      ticksToday = todaysDate.Ticks;
      // the day of the cell being filled in, starting with the first day of the 1st row
      ticksCellDay = firstDayOnCalendar.Ticks;

      // DateTime.MinValue means "not set" for the minimum, maximum, special date and today's date.
      if (xMinDate != DateTime.MinValue) {
        ticksMinDate = xMinDate.Ticks;
      }
      if (xMaxDate != DateTime.MinValue) {
        ticksMaxDate = xMaxDate.Ticks;
      }
      if (xSpecialDate != DateTime.MinValue) {
        ticksSpecialDay = xSpecialDate.Ticks;
      } else {
        ticksSpecialDay = -1;
      }


      // Special Dates Retrieval
      SpecialDates scSpecialDates = null;
      if (!fInDesignModeB) {
        scSpecialDates = SpecialDates.GetSpecialDatesControl(this, xSpecialDatesControlID);
      }
      if (scSpecialDates != null) {
        scSpecialDates.InitSequentialSearch();
      }

      // days are shown with 2 digits when the short date pattern uses them
      twoDigitDaysB = xDateTimeFormatInfo.ShortDatePattern.IndexOf("dd") > -1;

      // Optimization - some logic in the inner loop can be removed from
      // comparing days of week to improve the speed of the routine.
    

      weekendPos = 0;
      weekendPos2 = 6;
      if (firstDayOfWeekPos != 0) {
        // Columns holding Sunday and Saturday after the grid is shifted by the first day of week.
        // With Monday (1) first, Sunday is column 6 and Saturday column 5; with Saturday (6)
        // first, they are columns 1 and 0.
        weekendPos = Convert.ToInt16 (7 - firstDayOfWeekPos);
        weekendPos2 = Convert.ToInt16 (6 - firstDayOfWeekPos);
      }
      //--- prepare to use css border styles instead of the HTML borders
      showBreakLeftRightBordersB = (xWeekRowsCellSpacing != 0);
      strOtherMonthDayCellBorderColor = CommonFunctions.GetWebColor (fOtherMonthDayCellBorderColor);
      strDayCellBorderColor = CommonFunctions.GetWebColor (fDayCellBorderColor);
      verticalBorder = DayCellBorderSides.Both;
      if (!showBreakLeftRightBordersB) {
        verticalBorder = fDayCellBorderSides;
      }
        selectedDateCtlUniqueID = "";
      gregorianCalendar = new System.Globalization.GregorianCalendar();
      dayOfWeekAsEnum = (DayOfWeek)firstDayOfWeekPos;
      // Always six rows. A 31-day month that starts in the last column spans six weeks.
      for (weekRowIndex = 0; weekRowIndex < 6; weekRowIndex++) {
        TableRow weekRow = fWeekRowsTable.Rows[weekRowIndex];

        weekRow.Visible = true;
              
        // This is checked only at the start of a row, so the row holding the last day of the month
        // stays visible. Once secondRow is set it is never cleared, so every later row is blanked
        // too. Browsers with calendar support get display:none, which keeps the row in the markup;
        // others do not get the row rendered at all.
        if (calendarMonthIndex>currentMonth && !xShowOtherMonthWeeksB) {
          // Past current Month -- this row and all that follow
          // show no days to the user.
          if (pForBrowserB && fTrueBrowser.xSupportsCalendarB) {
            weekRow.Style["display"] = "none";
          } else {
            weekRow.Visible = false;
          }
          secondRow = true;
        }

        if (xShowWeekNumbersB) {
          TableCell weekNumberCell = weekRow.Cells[0];
          currentWeek = gregorianCalendar.GetWeekOfYear (firstDayOnCalendar, fDateTimeFormatInfo.CalendarWeekRule, dayOfWeekAsEnum);
          // With some week rules the last days of a year report week 53 even though they belong to
          // week 1 of the next year. If the following week reports 2, show 1 instead.
          if (currentWeek==53) { // special rule - check for next week to see if its 2.
            int nextWeek = gregorianCalendar.GetWeekOfYear (firstDayOnCalendar.AddDays(7), fDateTimeFormatInfo.CalendarWeekRule, dayOfWeekAsEnum);
            if (nextWeek==2) currentWeek = 1;
          }
          weekNumberCell.Controls.Add(new LiteralControl (currentWeek.ToString()));
        } // show week numbers
        
        for (dayPos = 0; dayPos < 7; dayPos++) {
          TableCell dayCell = weekRow.Cells[dayPos + 1];
          // Set the table cell for day to current iteration of day var
          strTempDay = "";
          // formatting that comes from special cells that uses {0} and {1} to place the day and description
          string strSpecialCellFormatting = fDayCellFormatting;
          bool specialCellFormatWroteTextB=false;
          calendarDay = firstDayOnCalendar.Day;
          if (twoDigitDaysB && calendarDay < 10) {
            strTempDay = "0" + calendarDay.ToString();
          } else {
            strTempDay = calendarDay.ToString();
          }

          formatSpecialDistinctB = true;
          unselectableSpecialB = false;

	  // Set labels for formatting options so UI is
	  // consistent with month and year
          dayCell.BackColor = Color.Empty;
          dayCell.Font.Bold = false;
          dayCell.ForeColor = Color.Empty;
          dayCell.ToolTip="";
          formatWeekendSpecialB = false;
          
          // check if this is outside of
	  // defined min/max dates - this will override
	  // every other setting not also known as an
	  // "exclusion type special day".
          outOfRangeB = ticksCellDay<ticksMinDate || ticksCellDay>ticksMaxDate;
          // The order of these branches sets precedence: hidden row, then out of range, then
          // hidden other-month day, selected, today, special, other month, plain day.
          if (secondRow) {
            dayCell.CssClass="";
            strTempDay = "";
            dayCell.Height = new Unit("0px");
            formatSpecialDistinctB = false;
            specialCellFormatWroteTextB = true;
          } else if (outOfRangeB) {
            dayCell.CssClass="";
            strTempDay = "&nbsp;";
            formatSpecialDistinctB = false;
            specialCellFormatWroteTextB = true;
          } else if (calendarMonth!=currentMonth && !fShowOtherMonthDaysB) {
            dayCell.CssClass=xOtherMonthDayCSSClass;
            formatWeekendSpecialB = false;
            strTempDay = "&nbsp;";
            formatSpecialDistinctB = false;
            specialCellFormatWroteTextB = true;
          } else if (ticksCellDay==ticksSelectedDate) {
            if (ticksSelectedDate == ticksToday) {
              dayCell.CssClass=fSelectedTodayCSSClass;
              if (fSelectedTodayCSSClass == "") {
                dayCell.Font.Bold = true;
              }
            } else {
              dayCell.CssClass=fSelectedCSSClass;
            }
            if (fSelectedCSSClass == "")
              dayCell.BackColor = Color.Gold;              
            // Remains empty when the selected date is not on the grid. It is published below as
            // the SelectedCell attribute.
            selectedDateCtlUniqueID = dayCell.ID;
            formatWeekendSpecialB = xWeekendBackgroundOnSelectedCellB;
          } else if (ticksCellDay==ticksToday) {
            dayCell.CssClass=fTodayCSSClass;
            if (fTodayCSSClass == "") {
              dayCell.Font.Bold = true;
            }
            formatWeekendSpecialB = xWeekendBackgroundOnTodayCellB;
          } else if (fSpecialCSSClass != "" && ticksSpecialDay==ticksCellDay) {
            dayCell.CssClass=fSpecialCSSClass;
            formatWeekendSpecialB = xWeekendBackgroundOnSpecialCellB;
          } else if (calendarMonth!=currentMonth) {
            dayCell.CssClass=fOtherMonthDayCSSClass;
            if (dayCell.CssClass == "") {
              dayCell.ForeColor = Color.Gray;              
            }
            formatWeekendSpecialB = xWeekendBackgroundOnOtherMonthsB;
          } else {
            dayCell.CssClass=fDayCSSClass;
            formatWeekendSpecialB = true;
          }
          if (ticksSpecialDay == ticksCellDay)
            dayCell.ToolTip=xSpecialCommandName;
          else if (ticksCellDay==ticksToday)
            dayCell.ToolTip=xTodayCommandName;

          // When formatting for weekends is enabled,
          // set the background color based on day of
          // week for weekendPos and weekendPos2 which
          // encase the weekend days of Saturday (6) and
          // Sunday (0) depending on the setting of the
          // first day of week.
          if (formatWeekendSpecialB) {
            if (!xWeekendBackground.IsEmpty)
              if (weekendPos == dayPos ||
                weekendPos2 == dayPos)
              dayCell.BackColor =  xWeekendBackground;
          }

          // For special dates handling server-side, code to
          // overwrite the cell color according to the special
          // days array
		    
          string description = "";
          if (scSpecialDates != null && !outOfRangeB && !secondRow) {
            // Cells are visited in ascending date order, starting right after
            // InitSequentialSearch.
            specialDate = scSpecialDates.SequentialSearch(firstDayOnCalendar);
            if (specialDate!=null) {
              dayCell.ToolTip = specialDate.xLabel;
              description = specialDate.xLabel;

              if (specialDate.xSelectable == SelectableState.Unselectable) {
                // This is true only if the cell would otherwise have been clickable. It keeps the
                // cell's borders from being reset as an other-month cell.
                unselectableSpecialB = formatSpecialDistinctB;
                formatSpecialDistinctB = false;
              }
      
              string strDayCellFormatting = scSpecialDates.GetDayCellFormatting(specialDate);
              if (strDayCellFormatting.Length>0)
                strSpecialCellFormatting = strDayCellFormatting;

              // The selected cell keeps its selected class over the special date's class.
              if (ticksCellDay != ticksSelectedDate) {
                string strClass = "";
                if (calendarMonthIndex==currentMonth) {
                  strClass = scSpecialDates.GetCssClass(specialDate);
                } else { 
                  strClass = scSpecialDates.GetOtherMonthCssClass(specialDate);
                }
                if (strClass.Length > 0)
                  dayCell.CssClass=strClass;
              }
            }
          }

          // Blank, hidden and out-of-range cells get no special formatting and no tooltip.
          if (specialCellFormatWroteTextB) {
            strSpecialCellFormatting="";	    
            dayCell.ToolTip = "";
          }

          // Write the day
          LiteralControl dayLiteralControl = (LiteralControl) dayCell.Controls[0];

          // Without client calendar support, each clickable day becomes a postback link. The event
          // argument is "year-month-day" with the day as displayed, so day 7 of month 3 gives
          // "<year>-3-07" when two-digit days are in use.
          if (!fTrueBrowser.xSupportsCalendarB) {
            if (formatSpecialDistinctB) {
              string strForeColor = "";
              if (!dayCell.ForeColor.IsEmpty)
                strForeColor = "color:" +
                  CommonFunctions.GetWebColor (dayCell.ForeColor) + ";";
              string strClientEvent = calendarYear.ToString() + "-" + calendarMonth.ToString() + "-" + strTempDay;
              strTempDay = "<a style='text-decoration:none;" + strForeColor +"' href=\"" +
                Page.GetPostBackClientHyperlink(this, strClientEvent) + "\">" +
                strTempDay + "</a>";

              dayCell.Attributes["onclick"]=Page.GetPostBackEventReference(this, strClientEvent);
            }
          }
          if (strSpecialCellFormatting.Length == 0) {
            dayLiteralControl.Text = strTempDay;
          } else {
            // The special formatting uses {0} for the day and {1} for the description. A malformed
            // format string falls back to the plain day.
            try {
              dayLiteralControl.Text = string.Format(strSpecialCellFormatting, strTempDay, description).Trim();
            } catch (Exception) {
              dayLiteralControl.Text = strTempDay;
            }
          }
          // Roles: 0 plain, 1 weekend, 2 today, 10 previous month, 11 next month, 12 not
          // selectable, 13 hidden row, 14 out of range. The order below makes out of range outrank
          // every other role.
          short cellRole = 0;
          // decide which role is being played in this day cell.
          if (outOfRangeB) {
            cellRole = 14;
          } else if (secondRow) {
            cellRole = 13;
          } else if (!formatSpecialDistinctB) {
            cellRole = 12;
          } else if (ticksCellDay==ticksToday) {
            cellRole = 2;
          } else if (calendarMonthIndex>currentMonth) {
            cellRole = 11;
          } else if (calendarMonthIndex<currentMonth) {
            cellRole = 10;
          } else if (dayPos == weekendPos || dayPos == weekendPos2) {
            cellRole =1;
          }
          // only write roles to modern browsers.
          if (fTrueBrowser.xSupportsCalendarB)
            dayCell.Attributes["CellRole"] = cellRole.ToString();

          // Cells with a role of 10 or more are styled with the other-month border color. Their
          // earlier border and style settings are cleared first.
          if (cellRole>=10 && !unselectableSpecialB) {
            dayCell.BorderColor = Color.Empty;
            dayCell.BorderStyle = BorderStyle.NotSet;
            dayCell.Style.Clear();
            // Cells in hidden rows get no border at all.
            if (cellRole != 13 && strOtherMonthDayCellBorderColor != "") {
              if (!showBreakLeftRightBordersB) {
                if (verticalBorder == DayCellBorderSides.Both ||
                  verticalBorder == DayCellBorderSides.Horizontal) {
                  if (weekRowIndex == 0) {
                    dayCell.Style["border-top"] = "1px solid " + strOtherMonthDayCellBorderColor;
                  }
                  if (verticalBorder == DayCellBorderSides.Horizontal || calendarMonthIndex>currentMonth
                    || outOfRangeB) {
                    dayCell.Style["border-bottom"] = "1px solid " + strOtherMonthDayCellBorderColor;
                  }
                }
                if (verticalBorder == DayCellBorderSides.Both ||
                  verticalBorder == DayCellBorderSides.Vertical) {
                  dayCell.Style["border-left"] = "1px solid " + strOtherMonthDayCellBorderColor;
                  if (dayPos == 6) {
                    dayCell.Style["border-right"] = "1px solid " + strOtherMonthDayCellBorderColor;
                  }
                }
              } else {
                  dayCell.Style["border"] = "1px solid " + strOtherMonthDayCellBorderColor;
              }
            }
          } else if (strDayCellBorderColor == "") {
            dayCell.Style["border"] = "";
          } else {
            switch (verticalBorder)  {
              case DayCellBorderSides.Vertical:
                dayCell.Style["border-left"] = "1px solid " + strDayCellBorderColor;
                if (showBreakLeftRightBordersB || dayPos == 6) {
                  dayCell.Style["border-right"] = "1px solid " + strDayCellBorderColor;
                }
                break;
              case DayCellBorderSides.Horizontal:
                dayCell.Style["border-bottom"] = "1px solid " + strDayCellBorderColor;
                if (showBreakLeftRightBordersB || weekRowIndex == 0)
                  dayCell.Style["border-top"] = "1px solid " + strDayCellBorderColor;
                break;
              case DayCellBorderSides.Both:
                dayCell.Style["border"] = "1px solid " + strDayCellBorderColor;
                break;
            }
          } // handle the border colors

          // loop to the next day
          firstDayOnCalendar = firstDayOnCalendar.AddDays(1);
          // Use only the date so the tick comparisons match whole days.
          currentDateTime = firstDayOnCalendar.Date;
          ticksCellDay = currentDateTime.Ticks;
          calendarMonth = firstDayOnCalendar.Month;
          calendarYear = firstDayOnCalendar.Year;
          calendarDay = firstDayOnCalendar.Day;
          if (calendarDay==1) {
            calendarMonthIndex++;
          }
        }
      }

      // Update the year label
      FillInMonthHeader(currentYear, currentMonth);
      if (!fTrueBrowser.xSupportsCalendarB) {
        // Update current date text for both server and client methods.
        if (fCurrentDateLabel != null) {
          if (xIsEmpty) {
            fCurrentDateLabel.Text = "";
          } else {
            switch (xCurrentDateFormat) {
              case DateFormat.Short: 
                fCurrentDateLabel.Text = xSelectedDate.ToString (xDateTimeFormatInfo.ShortDatePattern, xDateTimeFormatInfo);
                break;
              case DateFormat.Abbreviated:
                string formatString = xDateTimeFormatInfo.LongDatePattern;
                // The abbreviated form shortens the full month and weekday names in the long
                // pattern.
                formatString = formatString.Replace("MMMM", "MMM");
                formatString = formatString.Replace("dddd", "ddd");
                fCurrentDateLabel.Text = xSelectedDate.ToString (formatString, xDateTimeFormatInfo);
                break;
              case DateFormat.Long:
                fCurrentDateLabel.Text = xSelectedDate.ToString (xDateTimeFormatInfo.LongDatePattern, xDateTimeFormatInfo);
                break;
            }
          }
        }
      }
       CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "SelectedCell", selectedDateCtlUniqueID);

        Unit PercentTable = new Unit("100%");
        fWeekRowsTable.Width = PercentTable;
				fDayHeaderTable.Width = PercentTable;
        fHeaderTable1.Width = PercentTable;
        fHeaderTable2.Width = PercentTable;
        fHeaderTable3.Width = PercentTable;
        fFooterTable1.Width = PercentTable;
        fFooterTable2.Width = PercentTable;
        fFooterTable3.Width = PercentTable;
        fHeaderContainer.Width = PercentTable;
        fFooterContainer.Width = PercentTable;
    } // FillInMonth
    #endregion
    #region Method - FillInMonthHeader
    /// <summary>
    /// pMonth runs from 1 to 12; the month name arrays are zero-based.
    /// </summary>
    protected void FillInMonthHeader (int pYear, int pMonth) {
      string monthString = "";
      if (fAbbreviatedMonthsB)
        monthString = xDateTimeFormatInfo.AbbreviatedMonthNames[pMonth - 1];
        else
        monthString = xDateTimeFormatInfo.MonthNames[pMonth-1];
      
      switch (ResolveShowYear()) {
        case ShowYear.RightOfMonth:
          monthString +=  " " + pYear.ToString();
          break;
        case ShowYear.LeftOfMonth:
          monthString = pYear.ToString() + " " + monthString;
          break;
        case ShowYear.BelowMonth:
          if (fHeaderYearLabel != null) {
            fHeaderYearLabel.Text = pYear.ToString();
          }
        break;
      }

      if (fHeaderMonthLabel != null) {
        fHeaderMonthLabel.Text = monthString;
      }

    } // FillInMonthHeader
    #endregion

  }



  public class CS_CalendarDesigner : ControlDesigner {
    public override string GetDesignTimeHtml() {
      // Rendering errors are returned as the design-time HTML text.
      CS_Calendar cs = (CS_Calendar) Component;
      try {
        // This is required because the sub components are created during
        // RenderAtDesignTime, but graphically can't be displayed.
        // If we don't do this the component is rendered twice - the extra
        // components are blank.
        if (cs.HasControls()) {
        // clear the control's child collection - the one below doesn't do this
          cs.Controls.Clear();
        }
        cs.RenderAtDesignTime ();
        string couldBeEmpty = base.GetDesignTimeHtml();
        if (cs.xContextMenu != null) {
          cs.xContextMenu.xItems.Clear();
          cs.xContextMenu.xClickList.Clear();
        }
        // get rid of design time garbage, because we've rendered it directly and
        // we don't want it included.
        cs.Controls.Clear();
        cs.xPopupMonthYearPicker.Controls.Clear();
        return couldBeEmpty;
      } catch (Exception ex) {
        return ex.Message;
      }
    }
    public override bool AllowResize {get {return (false);}}
    public override bool DesignTimeHtmlRequiresLoadComplete {get {return (true);}}

  }

  public class CS_CalendarControlBuilder: ControlBuilder {
    // Maps the nested <xContextMenu> and <xPopupMonthYearPicker> tags to their control types.
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs) {
      // Tag names are compared case-insensitively.
      if (pTagName.ToLower() == "xcontextmenu")
        return (typeof (NestedPredefinedContextMenu));
      if (pTagName.ToLower() == "xpopupmonthyearpicker")
        return (typeof (PopupMonthYearPickerForCS_Calendar));
  
      return base.GetChildControlType(pTagName, pAttribs);
    }

    // Required - we want just < > brackets around the text pretty much
    public override bool AllowWhitespaceLiterals() {return(false);}

  }
}
