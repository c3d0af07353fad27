using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;

using GarlaNia.PopupBaseClasses;

[assembly: TagPrefix("GarlaNia.ObviVia", "GarlaNia")]


namespace GarlaNia.ObviVia
{
  ///<summary> <b>Purpose</b>: Display a calendar that can be embedded directly in your
  /// web page or displayed in a popup. You can customize the the text, images and styles of
  /// just about everything including the header, footer and other areas. The developer can control how a selection is made, specify
  /// which days are disabled or special and can specify which dates are blocked out.
  /// When used as a popup, the control displays and hides the CS_Calendar
  /// control along with an IFRAME for IE to block the view of invisible HTML controls
  /// on the web form.</summary>
  public partial class CS_Calendar : PopupBasePanel, IPostBackEventHandler
  {
    /// <summary>Change the major style names and, optionally, some of the common individual style properties where you can not use style names.</summary>
    /// <param name="pClearStyleNames">When true, clear out all style names defined in the .aspx tag.</param>
    /// <param name="pOuterFontName">Font name to apply to the outer border including the calendar, header, buttons, footer and control border. When the string is empty,
    /// ignore this property.</param>
    /// <param name="pOuterFontSize">Font size to apply to the outer area. When the string is empty,
    /// ignore this property.</param>
    /// <param name="pOuterBorderColor">Color for the control border. When the Color is empty,
    /// ignore this property.</param>
    /// <param name="pWeekRowsFontName">Font name to apply to the cells containing the days of the month. When the string is empty,
    /// ignore this property.</param>
    /// <param name="pWeekRowsFontSize">Font size to apply to the cells containing the days of the month. When the string is empty,
    /// ignore this property.</param>
    /// <param name="pWeekRowsBorderColor">Color for the cell borders. When the Color is empty,
    /// ignore this property.</param>
    /// <param name="pDayHeaderFontName">Font name to apply to the cells showing the name of the day of the week. When the string is empty,
    /// ignore this property.</param>
    /// <param name="pDayHeaderFontSize">Font size to apply to the cells showing the name of the day of the week. When the string is empty,
    /// ignore this property.</param>
    /// <param name="pDayHeaderBackgroundColor">Default color for the cell background of the day of the week cells. When the color is empty, do not change the color.</param>
    public virtual void OverrideStyles (bool pClearStyleNames, string pOuterFontName, string pOuterFontSize, Color pOuterBorderColor, string pWeekRowsFontName, string pWeekRowsFontSize, Color pWeekRowsBorderColor, string pDayHeaderFontName, string pDayHeaderFontSize, Color pDayHeaderBackgroundColor)
    {
      // Child controls must exist before the week-row, day-header and header tables below are
      // touched, or those fields could still be unset.
      EnsureChildControls();

      if (pClearStyleNames)
      {
        CssClass = "";
        xDayCSSClass = "";
        xDayHeaderCellCSSClass = "";
        xDayHeaderCSSClass = "";
        xFooterCSSClass = "";
        xCloseButtonCSSClass= "";
        xCurrentDateCSSClass = "";
        xCloseButtonPressedCSSClass = "";
        xFooterButtonCSSClass = "";
        xHeaderCSSClass = "";
        xHeaderRowsCSSClass = "";
        xHelpButtonCSSClass = "";
        xHelpButtonPressedCSSClass = "";
        xIncrementalButtonCSSClass = "";
        xIncrementalButtonPressedCSSClass = "";
        xJumpButtonCSSClass = "";
        xJumpButtonPressedCSSClass = "";
        xOtherMonthDayCSSClass = "";
        xSelectedCSSClass = "";
        xSelectedTodayCSSClass = "";
        xSpecialCSSClass = "";
        xTodayCSSClass = "";
        xWeekRowsCSSClass = "";

        // This is the traditional way for the calendar control to be shown:
        Color wC = BackColor;
        // A background is forced only when none was set, so a BackColor given in the tag survives
        // clearing the style names.
        if (wC.IsEmpty)
          BackColor = Color.White;
      }

      char[]  wObjectNames;
      // Each override is skipped when its argument is an empty string, so callers can change one
      // setting and leave the rest as they were.
      if ( pOuterFontName != "" )
      {
        wObjectNames = new char[1];
        wObjectNames[0] = ',';
        // A comma-separated list becomes a font fallback list; "Arial,Verdana" gives Names = {
        // "Arial", "Verdana" }.
        Font.Names = pOuterFontName.Split (wObjectNames);
      }
      if ( pOuterFontSize != "" )
        Font.Size = new FontUnit (pOuterFontSize);
      if ( ! pOuterBorderColor.IsEmpty )
      {
        // A border colour alone would not show, so width, style and the HTML Border attribute are
        // set along with it.
        BorderColor = pOuterBorderColor;
        BorderWidth = new Unit ( "1pt" );
        BorderStyle = BorderStyle.Solid;
        Attributes["Border"] = "1";
      }
      if ( pWeekRowsFontName != "" )
      {
        wObjectNames = new char[1];
        wObjectNames[0] = ',';
        fWeekRowsTable.Font.Names = pWeekRowsFontName.Split (wObjectNames);
      }
      if ( pWeekRowsFontSize != "" )
        fWeekRowsTable.Font.Size = new FontUnit (pWeekRowsFontSize);
      if ( ! pWeekRowsBorderColor.IsEmpty )
      {
        fWeekRowsTable.BorderColor = pWeekRowsBorderColor;
        fWeekRowsTable.BorderWidth = new Unit ( "1pt" );
        fWeekRowsTable.BorderStyle = BorderStyle.Solid;
      }
      if ( pDayHeaderFontName != "" )
      {
        wObjectNames = new char[1];
        wObjectNames[0] = ',';
        fDayHeaderTable.Font.Names = pDayHeaderFontName.Split (wObjectNames);
      }
      if ( pDayHeaderFontSize != "" )
        fDayHeaderTable.Font.Size = new FontUnit (pDayHeaderFontSize);
      if ( ! pDayHeaderBackgroundColor.IsEmpty )
        fDayHeader.BackColor = pDayHeaderBackgroundColor;

      // This runs whether or not the style names were cleared, so a day-cell border colour always
      // turns on the week table's HTML border.
      if (!xDayCellBorderColor.IsEmpty)
        fWeekRowsTable.Attributes["Border"] = "1";
    }
    /// <summary>Setup the table containing the week rows</summary>
    protected virtual void SetupWeekRows()
    {

      // set up for checking if its important to mark cells to which week they belong
      // assume the firstDayOfWeek was Sunday
      short wFirstCell = 0;
      short wLastCell = 6;

      // Cell i shows weekday (i + wFirstDayPos) % 7. The two cells marked below are the ones
      // showing weekday 0 and weekday 6. For example, with wFirstDayPos = 1, cell 6 shows weekday
      // 0 and cell 5 shows weekday 6.
      short wFirstDayPos = GetFirstDayOfWeekPos();
      if (wFirstDayPos != 0)
      {
        // Weekday 0 lands where i + pos = 7, so i = 7 - pos. Weekday 6 lands where i + pos = 6, so
        // i = 6 - pos. With pos 0 the defaults 0 and 6 already hold.
        wFirstCell = (short) ( 7 - wFirstDayPos );
        wLastCell = (short) ( 6 - wFirstDayPos );
      }

      bool wHasMouseOver = fTrueBrowser.xSupportsCalendarB && !xMouseOverBorderColor.IsEmpty ||
        !xMouseOverFontColor.IsEmpty;

      // Gives "true" when there is spacing between the cells. The client script receives this as a
      // literal JavaScript boolean, so it must stay lowercase.
      string wDisableHighlight = Convert.ToString (xWeekRowsCellSpacing != 0).ToLower();

      //get the table properties ready for the cells
      fWeekRowsTable.CssClass = xWeekRowsCSSClass;
      fWeekRowsTable.TabIndex = TabIndex;
      if ( xShowGridLinesB )
        fWeekRowsTable.GridLines = GridLines.Both;
      fWeekRowsTable.CellSpacing = xWeekRowsCellSpacing;
      fWeekRowsTable.CellPadding = xWeekRowsCellPadding;
      Unit wWeekRowCellHeight = Unit.Empty;
      if ( fWeekRowCellHeight != "" )
        wWeekRowCellHeight = new Unit (fWeekRowCellHeight);
      Unit wWeekRowCellWidth = Unit.Empty;
      if ( fWeekRowCellWidth != "" )
        wWeekRowCellWidth = new Unit (fWeekRowCellWidth);
      else
        wWeekRowCellWidth = new Unit ( 100 / ( xShowWeekNumbersB ? 8 : 7 ), UnitType.Percentage );
        // use percentages so each cell is the same width

      // Enumerate the rows
      foreach ( TableRow wRow in fWeekRowsTable.Rows )
      {
        // Deal with the left cell that contains week numbers
        if ( xShowWeekNumbersB )
        {
          // Cell 0 of every row is kept for the week number. The day cells therefore start at
          // index 1, even when week numbers are hidden.
          TableCell wCell = wRow.Cells[0];
          wCell.Visible = true;
          wCell.CssClass = xWeekNumberCssClass;
          wCell.HorizontalAlign = xWeekNumberHorizontalAlign;
          wCell.Width = wWeekRowCellWidth;
        }
        //iterate over the 7 days
        for ( short i = 0; i < 7; i++ )
        {
          TableCell wCell = wRow.Cells [ i+1 ];
          wCell.HorizontalAlign = fDayHorizontalAlign;
          wCell.VerticalAlign = fDayVerticalAlign;
          if ( ! wWeekRowCellHeight.IsEmpty )
            wCell.Height = wWeekRowCellHeight;
          if ( ! wWeekRowCellWidth.IsEmpty )
            wCell.Width = wWeekRowCellWidth;

          // Click, hover and focus scripts, and the WkE attribute, are only emitted for browsers
          // with client calendar support and when the faster client mode is on. Otherwise day
          // changes happen without these scripts.
          if ( fTrueBrowser.xSupportsCalendarB && fFasterClientB )
          {
            // Mark whether the cell is the first or the last cell in the week
            CommonFunctions.AddCustomAttribute(wCell, fCustomAttributes, "WkE", Convert.ToString( i == wFirstCell || i == wLastCell ).ToLower());

            // Both the calendar's ClientID and the cell's ClientID are passed so the script can
            // find the cell within its own calendar when several calendars share a page.
            wCell.Attributes["onclick"] = "JavaScript: CSC_ChangeDay('" + ClientID + "','" + wCell.ClientID + "', true);";
            if ( wHasMouseOver )
            {
              wCell.Attributes["onmouseover"] = "JavaScript: CSC_MouseOverEffect('" + ClientID + "', '" + wCell.ClientID + "', " +
                              wDisableHighlight + ");";
              wCell.Attributes["onmouseout"] = "JavaScript: CSC_MouseOutEffect('" + wCell.ClientID + "');";
            }

            // provide a workaround to FireFox not firing onfocus when you navigate to a CSC by tabbing from elsewhere.
            // this can't be solved due to a bug in FireFox - it won't put focus on the control unless click on it.
            wCell.Attributes["onfocus"] = "JavaScript: CSC_FocusOnCalendar('" + ClientID + "');";
          }
        }
      }
    }

    /// <summary>Setup the hidden fields in Client script - the values that are posted
    /// back and read in the change in the selected date.</summary>
    protected virtual void SetupSelectionValues()
    {
      // An empty selection is posted as 0/0/0. Day 0 never occurs in a real date, so it marks "no
      // date".
      if ( xIsEmpty )
      {
        fDayField.Value = "0";
        fMonthField.Value = "0";
        fYearField.Value = "0";
      }
      else
      {
        fDayField.Value = xSelectedDate.Day.ToString();
        // The month is written zero-based for the client script; January posts as "0" and December
        // as "11". Anything that reads this field back must add 1.
        fMonthField.Value = Convert.ToString( xSelectedDate.Month - 1 ); // set 0-11 for DHTML anyway
        fYearField.Value = xSelectedDate.Year.ToString();
      }
    }
    /// <summary>Setup the rows of day of week labels.</summary>
    protected virtual void SetupDayHeader()
    {
      if ( xShowDayHeaderB )
      {
        Unit wSize = Unit.Empty;
        if ( fWeekRowCellWidth != "" )
          wSize = new Unit (fWeekRowCellWidth);
        else
          wSize = new Unit ( 100 / ( xShowWeekNumbersB ? 8 : 7 ), UnitType.Percentage );
          // use percentages so each cell is the same width

        fDayHeader.Visible = true;
        if ( xShowWeekNumbersB )
        {
          // This is the week-number column title. An empty title becomes a non-breaking space so
          // the cell keeps its height.
          TableCell wCell = fDayHeader.Cells[0];
          wCell.Controls.Add ( new LiteralControl ( xWeekNumberColTitle != "" ?
            xWeekNumberColTitle : "&nbsp;" ) );
          wCell.CssClass = xDayHeaderCellCSSClass;
          wCell.Width = wSize;
          wCell.HorizontalAlign = xWeekNumberHorizontalAlign;
          wCell.Visible = true;
        }

        short wDayOffset = GetFirstDayOfWeekPos();

        for ( int i=0 ; i < 7 ; i++ )
        {
          // This rotates the names to start at the configured first day. With offset 1, i = 0
          // gives DayNames[1] and i = 6 wraps to DayNames[0].
          int wIndex = (i + wDayOffset) % 7;
          string wDayName = "";
          switch ( xDayNameFormat )
          {
            case DayNameFormat.FirstLetter:
              // FirstLetter and FirstTwoLetters cut the full day name, so the culture's day names
              // must be at least that long.
              wDayName = xDateTimeFormatInfo.DayNames[wIndex].Substring(0,1);
              break;
            case DayNameFormat.FirstTwoLetters:
              wDayName = xDateTimeFormatInfo.DayNames[wIndex].Substring(0,2);
              break;
            case DayNameFormat.Full:
              wDayName = xDateTimeFormatInfo.DayNames[wIndex];
              break;
            case DayNameFormat.Short:
              wDayName = xDateTimeFormatInfo.AbbreviatedDayNames[wIndex];
              break;
          }
          TableCell wCell = fDayHeader.Cells[i+1];
          wCell.Controls.Add ( new LiteralControl ( wDayName ) );
          wCell.CssClass = xDayHeaderCellCSSClass;
          wCell.VerticalAlign = xDayHeaderVerticalAlign;
          wCell.HorizontalAlign = xDayHeaderHorizontalAlign;
          if ( ! wSize.IsEmpty )
            wCell.Width = wSize;
          }

        fDayHeaderTable.CssClass = fDayHeaderCSSClass;
        fDayHeaderTable.CellPadding = xDayHeaderCellPadding;
        fDayHeaderTable.CellSpacing = xDayHeaderCellSpacing;
        if ( xDayHeaderHeight != "" )
          fDayHeaderTable.Height = new Unit (xDayHeaderHeight);
      }
    }
    /// <summary> Setup the header area</summary>
    protected virtual void SetupHeader()
    {
      if ( xShowHeaderB )
      {
        // render the header
        fHeaderContainer.Visible = true;

        //sets up the next and prev cells as empty TableCells.
        // next and prev are created by CreateHeaderRow, depending on their placement.
        TableCell wPrevMonthCmd = null;
        TableCell wNextMonthCmd = null;
        TableCell wJumpBackCmd = null;
        TableCell wJumpForwardCmd = null;
        TableCell wCloseCmd = null;
        TableCell wHelpCmd = null;

        HeaderButtonHorzPlacement wHelpButtonHorzPlacement = xHelpButtonHorzPlacement;
        // The help button is dropped on browsers without context-menu support. CreateHeaderRow
        // applies the same test, so the row checks below and the cells it builds agree.
        if ( ! fTrueBrowser.xSupportsContextMenuB )
          wHelpButtonHorzPlacement = HeaderButtonHorzPlacement.None;

        // Run if any TOP header button is "showing".
        // Top is where "Row1" exists (First, Left or Right in horz)
        // XHeaderHorizontalAlignment is not involved in this check because
        // we want empty rows to render with blanks, not... nothing
        if ( xIncrementalButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && xIncrementalButtonHorzPlacement != HeaderButtonHorzPlacement.None ||
          xJumpButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && xJumpButtonHorzPlacement != HeaderButtonHorzPlacement.None ||
          Parent is PopupBase && xCloseButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && xCloseButtonHorzPlacement != HeaderButtonHorzPlacement.None ||
          xHelpButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && wHelpButtonHorzPlacement != HeaderButtonHorzPlacement.None )
        {
          // This is Row #1 -  build with the column for the month-change buttons
          TableCell wAroundMonthButtonRow = CreateHeaderRow (fHeaderTable1, HeaderButtonVertPlacement.AboveMonth,
            ref wPrevMonthCmd, ref wNextMonthCmd, ref wJumpBackCmd, ref wJumpForwardCmd, ref wCloseCmd, ref wHelpCmd);
          // Add "nbsp" to ensure the height works when the buttons are not available
          wAroundMonthButtonRow.Controls.Add ( new LiteralControl ( "&nbsp;" ) );
        }

        // This is Row #2 -  build with the column for the month-change buttons
        TableCell wNextToMonthButtonRow = CreateHeaderRow (fHeaderTable2, HeaderButtonVertPlacement.NextToMonth,
              ref wPrevMonthCmd, ref wNextMonthCmd, ref wJumpBackCmd, ref wJumpForwardCmd, ref wCloseCmd, ref wHelpCmd);
        // The same locals are passed by ref to every row. A button whose cell was already made in
        // an earlier row stays non-null and is not created again.
        AddMonthYearCell (wNextToMonthButtonRow, "_MonthYearLabel" );

        // Run if any BOTTOM header button is "showing".
        // Bottom is where "Row2" exists (First, Left or Right in horz), OR where XShowYear.BelowMonth applies
        if ( xShowYear == ShowYear.BelowMonth || 
          xIncrementalButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && xIncrementalButtonHorzPlacement != HeaderButtonHorzPlacement.None ||
          xJumpButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && xJumpButtonHorzPlacement != HeaderButtonHorzPlacement.None ||
          Parent is PopupBase && xCloseButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && xCloseButtonHorzPlacement != HeaderButtonHorzPlacement.None ||
          xHelpButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && wHelpButtonHorzPlacement != HeaderButtonHorzPlacement.None )
        {
          // This is Row #3 -  build with the column for the month-change buttons
          TableCell wAroundMonthButtonRow = CreateHeaderRow (fHeaderTable3, HeaderButtonVertPlacement.BelowMonth,
            ref wPrevMonthCmd, ref wNextMonthCmd, ref wJumpBackCmd, ref wJumpForwardCmd, ref wCloseCmd, ref wHelpCmd);
          // In row 3 the middle cell holds the year when it is shown below the month; otherwise it
          // holds a spacer.
          if ( xShowYear == ShowYear.BelowMonth )
            AddMonthYearCell (wAroundMonthButtonRow, "_YearLabel" );
          else
            // Add "nbsp" to ensure the height works when the buttons are not available
            wAroundMonthButtonRow.Controls.Add ( new LiteralControl ( "&nbsp;" ) );
        }

        //setup jump back link
        ApplyMonthChangeButtonProperties (wJumpBackCmd, xJumpButtonCSSClass,
          xJumpButtonPressedCSSClass, xJumpBackCommandName, xJumpBackButtonText,
          xJumpBackButtonImageUrl, PrepToolTip(xJumpBackButtonToolTip, xJumpBackCommandKeys), - xJumpBy,
          "_JumpBack", HorizontalAlign.Center );

        //setup jump forward link
        ApplyMonthChangeButtonProperties (wJumpForwardCmd, xJumpButtonCSSClass,
          xJumpButtonPressedCSSClass, xJumpForwardCommandName, xJumpForwardButtonText,
          xJumpForwardButtonImageUrl, PrepToolTip(xJumpForwardButtonToolTip, xJumpForwardCommandKeys), xJumpBy,
          "_JumpForward", HorizontalAlign.Center );

        //setup previous month link
        ApplyMonthChangeButtonProperties (wPrevMonthCmd, xIncrementalButtonCSSClass,
          xIncrementalButtonPressedCSSClass, xPrevMonthCommandName, xPrevMonthButtonText,
          xPrevMonthButtonImageUrl, PrepToolTip(xPrevMonthButtonToolTip, xPrevMonthCommandKeys), -1,
          "_PrevMonth", HorizontalAlign.Center );

        //setup next month link
        ApplyMonthChangeButtonProperties (wNextMonthCmd, xIncrementalButtonCSSClass,
          xIncrementalButtonPressedCSSClass, xNextMonthCommandName, xNextMonthButtonText,
          xNextMonthButtonImageUrl, PrepToolTip(xNextMonthButtonToolTip, xNextMonthCommandKeys), 1,
          "_NextMonth", HorizontalAlign.Center );

        //setup the help link
        ApplyButtonProperties (wHelpCmd, xHelpButtonCSSClass, xHelpButtonPressedCSSClass,
          xHelpCommandName, xHelpButtonText, xHelpButtonImageUrl,
          PrepToolTip(xHelpButtonToolTip, xHelpCommandKeys), "_Help", HorizontalAlign.Center , "");

        //setup the close link
        ApplyButtonProperties (wCloseCmd, xCloseButtonCSSClass, xCloseButtonPressedCSSClass,
          xCloseCommandName, xCloseButtonText, xCloseButtonImageUrl,
          PrepToolTip(xCloseButtonToolTip, xCloseCommandKeys), "_Close", HorizontalAlign.Center , "JavaScript: PDP_ClosePopup();");

        fHeaderContainer.CssClass = xHeaderCSSClass;
        fHeaderTable1.CellPadding = 0;
        fHeaderTable1.CellSpacing = 0;
        // All three header tables share one row height so the rows line up whichever of them are
        // shown.
        fHeaderTable1.Height = new Unit (xHeaderRowHeight);
        fHeaderTable1.CssClass = xHeaderRowsCSSClass;
        fHeaderTable2.CellPadding = 0;
        fHeaderTable2.CellSpacing = 0;
        fHeaderTable2.Height = new Unit (xHeaderRowHeight);
        fHeaderTable2.CssClass = xHeaderRowsCSSClass;
        fHeaderTable3.CellPadding = 0;
        fHeaderTable3.CellSpacing = 0;
        fHeaderTable3.Height = new Unit (xHeaderRowHeight);
        fHeaderTable3.CssClass = xHeaderRowsCSSClass;

        // The client reads this attribute to decide whether to write abbreviated month names when
        // the month changes.
        CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "AbbrevMonthNames", xAbbreviatedMonthsB.ToString().ToLower());
      }
    }
    /// <summary>Create a row in which a column is always exists. This column will receive the "previous month" and "next month" buttons, should
    /// their placement match the current placement value.</summary>
    /// <param name="pTable">The table to add a row to.</param>
    /// <param name="pVertPlacement">The vertical placement associated with the row</param>
    /// <param name="pPrevCmd">In: Null.
    /// Out: null or the instance of the cell for the "previous month" buttons, depending if it created.</param>
    /// <param name="pNextCmd">In: Null.
    /// Out: null or the instance of the cell for the "next month" buttons, depending if it created.</param>
    /// <param name="pJumpBackCmd">In: Null.
    /// Out: null or the instance of the cell for the "jump back" buttons, depending if it created.</param>
    /// <param name="pJumpFwdCmd">In: Null.
    /// Out: null or the instance of the cell for the "jump forward" buttons, depending if it created.</param>
    /// <param name="pCloseCmd">In: Null.
    /// Out: null or the instance of the cell for the "close" button, depending if it created.</param>
    /// <param name="pHelpCmd">In: Null.
    /// Out: null or the instance of the cell for the "help" button, depending if it created.</param>
    /// <returns>The instance of the cell set aside for the month name.</returns>
    protected virtual TableCell CreateHeaderRow (Table pTable, HeaderButtonVertPlacement pVertPlacement,
      ref TableCell pPrevCmd, ref TableCell pNextCmd, ref TableCell pJumpBackCmd, ref TableCell pJumpFwdCmd,
      ref TableCell pCloseCmd, ref TableCell pHelpCmd)
    {

      // Build the row with the column for the "Around" buttons
      TableRow wHeaderRow = new TableRow();
      pTable.Rows.Add(wHeaderRow);
      pTable.Visible = true;
      // The table's grandparent container must also be made visible, or the new row would stay
      // hidden inside it.
      pTable.Parent.Parent.Visible = true;

      // start of header: |   CLOSE   HELP  -<  Mar2002  >-  GAP   "|" GAP |

      // Create "Close" cell if appropriate
      if (Parent is PopupBase)
      {
        // Cells are added in display order, from the outside in: close, help, inset gap, jump
        // back, gap, jump forward, prev, gap, next, then the month cell. The right half mirrors
        // this order.
        AddCmdCell ( wHeaderRow, ref pCloseCmd, xCloseButtonHorzPlacement, HeaderButtonHorzPlacement.Left,
          xCloseButtonVertPlacement, pVertPlacement );
      }

      // Create "Help" cell if appropriate
      if ( fTrueBrowser.xSupportsContextMenuB )
      {
        AddCmdCell ( wHeaderRow, ref pHelpCmd, xHelpButtonHorzPlacement, HeaderButtonHorzPlacement.Left,
          xHelpButtonVertPlacement, pVertPlacement );
      }

      bool wShowLeftInsetGapB = false;
      // The leading inset gap is created now to hold its position and is hidden below if no
      // left-side navigation cell follows it.
      TableCell wLeftInsetGapCell = AddGapCell ( wHeaderRow, true, xHeaderButtonInset);
      // A Surround placement puts jump back on the left of the month and jump forward on the
      // right. Left puts both on the left.
      wShowLeftInsetGapB = AddCmdCell ( wHeaderRow, ref pJumpBackCmd, xJumpButtonHorzPlacement, HeaderButtonHorzPlacement.Surround,
        xJumpButtonVertPlacement, pVertPlacement ) || wShowLeftInsetGapB;
      wShowLeftInsetGapB = AddCmdCell ( wHeaderRow, ref pJumpBackCmd, xJumpButtonHorzPlacement, HeaderButtonHorzPlacement.Left,
        xJumpButtonVertPlacement, pVertPlacement ) || wShowLeftInsetGapB;
      AddGapCell ( wHeaderRow,
        xJumpButtonVertPlacement == pVertPlacement && xJumpButtonHorzPlacement == HeaderButtonHorzPlacement.Left, xHeaderButtonPairGap );
      wShowLeftInsetGapB = AddCmdCell ( wHeaderRow, ref pJumpFwdCmd, xJumpButtonHorzPlacement, HeaderButtonHorzPlacement.Left,
        xJumpButtonVertPlacement, pVertPlacement ) || wShowLeftInsetGapB;

      wShowLeftInsetGapB = AddCmdCell ( wHeaderRow, ref pPrevCmd, xIncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Surround,
        xIncrementalButtonVertPlacement, pVertPlacement ) || wShowLeftInsetGapB;
      wShowLeftInsetGapB = AddCmdCell ( wHeaderRow, ref pPrevCmd, xIncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Left,
        xIncrementalButtonVertPlacement, pVertPlacement ) || wShowLeftInsetGapB;
      AddGapCell ( wHeaderRow, xIncrementalButtonVertPlacement == pVertPlacement &&
        xIncrementalButtonHorzPlacement == HeaderButtonHorzPlacement.Left, xHeaderButtonPairGap  );
      // The next-month cell on the left is not counted toward showing the inset gap.
      AddCmdCell ( wHeaderRow, ref pNextCmd, xIncrementalButtonHorzPlacement,
        HeaderButtonHorzPlacement.Left, xIncrementalButtonVertPlacement, pVertPlacement );

      // The inset gap is only shown when a jump button or the prev cell was placed on the left in
      // this row.
      if (wLeftInsetGapCell != null)
        wLeftInsetGapCell.Visible = wShowLeftInsetGapB;

      // always setup the cell where the body of the header is:
      TableCell wMonthYearCell = new TableCell();
      wHeaderRow.Cells.Add ( wMonthYearCell );
      // End of first half of header

      bool wShowRightInsetGapB = false;
      AddCmdCell ( wHeaderRow, ref pPrevCmd, xIncrementalButtonHorzPlacement,
        HeaderButtonHorzPlacement.Right, xIncrementalButtonVertPlacement, pVertPlacement );
      AddGapCell ( wHeaderRow, xIncrementalButtonVertPlacement == pVertPlacement &&
        xIncrementalButtonHorzPlacement == HeaderButtonHorzPlacement.Right, xHeaderButtonPairGap );
      wShowRightInsetGapB = AddCmdCell ( wHeaderRow, ref pNextCmd, xIncrementalButtonHorzPlacement,
        HeaderButtonHorzPlacement.Right, xIncrementalButtonVertPlacement, pVertPlacement ) || wShowRightInsetGapB;
      wShowRightInsetGapB = AddCmdCell ( wHeaderRow, ref pNextCmd, xIncrementalButtonHorzPlacement,
        HeaderButtonHorzPlacement.Surround, xIncrementalButtonVertPlacement, pVertPlacement ) || wShowRightInsetGapB;

      wShowRightInsetGapB = AddCmdCell ( wHeaderRow, ref pJumpBackCmd, xJumpButtonHorzPlacement,
        HeaderButtonHorzPlacement.Right, xJumpButtonVertPlacement, pVertPlacement ) || wShowRightInsetGapB;
      AddGapCell ( wHeaderRow, xJumpButtonVertPlacement == pVertPlacement &&
        xJumpButtonHorzPlacement == HeaderButtonHorzPlacement.Right, xHeaderButtonPairGap );
      wShowRightInsetGapB = AddCmdCell ( wHeaderRow, ref pJumpFwdCmd, xJumpButtonHorzPlacement,
        HeaderButtonHorzPlacement.Right, xJumpButtonVertPlacement, pVertPlacement ) || wShowRightInsetGapB;
      wShowRightInsetGapB = AddCmdCell ( wHeaderRow, ref pJumpFwdCmd, xJumpButtonHorzPlacement,
        HeaderButtonHorzPlacement.Surround, xJumpButtonVertPlacement, pVertPlacement ) || wShowRightInsetGapB;

      // because it is consistent behavior to show GAP cell, manually activate on browsers that produce "|"
      if (fTrueBrowser.xIEB && fTrueBrowser.xMacB)
        wShowRightInsetGapB = true;

      AddGapCell ( wHeaderRow, wShowRightInsetGapB, xHeaderButtonInset );

      if ( fTrueBrowser.xSupportsContextMenuB )
      {
        AddCmdCell ( wHeaderRow, ref pHelpCmd, xHelpButtonHorzPlacement, HeaderButtonHorzPlacement.Right,
          xHelpButtonVertPlacement, pVertPlacement );
      }

      if ( Parent is PopupBase)
      {
        AddCmdCell ( wHeaderRow, ref pCloseCmd, xCloseButtonHorzPlacement, HeaderButtonHorzPlacement.Right,
          xCloseButtonVertPlacement, pVertPlacement  );
      }
      return wMonthYearCell;
    }

    /// <summary>Add a command cell for one of the command buttons, if the placement values are met.</summary>
    /// <param name="pTableRow">The row to add the cell to.</param>
    /// <param name="pCell">On input, null; if null after exiting, a cell was not created.</param>
    /// <param name="pHorzValue">The horizontal placement to test and use when adding.</param>
    /// <param name="pHorzLookingFor">The horizontal placement being testing for in this test.</param>
    /// <param name="pVertValue">The vertical placement to test and use when adding.</param>
    /// <param name="pVertLookingFor">The vertical placement being testing for in this test.</param>
    /// <returns>True, if the cell was added for this specific test.</returns>
    protected virtual bool AddCmdCell (TableRow pTableRow, ref TableCell pCell,
      HeaderButtonHorzPlacement pHorzValue, HeaderButtonHorzPlacement pHorzLookingFor,
      HeaderButtonVertPlacement pVertValue, HeaderButtonVertPlacement pVertLookingFor )
    {
      // A cell is created only once per button, and only when both placements match this slot. The
      // true result means "added by this call", not "exists".
      if ( pCell == null && pHorzValue == pHorzLookingFor && pVertValue == pVertLookingFor )
      {
        pCell = new TableCell();
        pTableRow.Cells.Add(pCell);
        // Various tests confirms that making the width of the cell the same as the icon is
        // necessary for IE5/Win
        pCell.Width = new Unit(xHeaderButtonCellWidth);
        pCell.Wrap = false;
        pCell.VerticalAlign = xHeaderVerticalAlign;
        return true;
      }
      return false;
    }

    /// <summary>Adds a cell that contains an empty space, like an area between the command cells.</summary>
    /// <param name="pTableRow">The TableRow to add the cell to.</param>
    /// <param name="pAddItB">True to create the cell.</param>
    /// <param name="pWidth">The width attribute to apply. If empty, don't render a cell.</param>
    /// <returns>Reference to the created cell. Null, if not created.</returns>
    protected virtual TableCell AddGapCell (TableRow pTableRow, bool pAddItB, string pWidth )
    {
      // An empty width string suppresses the gap even when pAddItB is true, and null is then
      // returned.
      if ( pAddItB && pWidth != "")
      {
        TableCell wNewCell = new TableCell();
        pTableRow.Cells.Add(wNewCell);
        wNewCell.Width = new Unit(pWidth);
        wNewCell.Controls.Add ( new LiteralControl ( "&nbsp;" ) );
        return wNewCell;
      }
      return null;
    }
    /// <summary>Add a cell that shows the Month and Year, as well as the associated arrow if available.</summary>
    /// <param name="pTableCell">The TableCell to add the month and year to.</param>
    /// <param name="pIDName">Should be either &quot;_MonthYearLabel&quot; or &quot;_YearLabel&quot;</param>
    protected virtual void AddMonthYearCell ( TableCell pTableCell, string pIDName )
    {

      // Put in the month and year name
      pTableCell.Wrap = false;

      pTableCell.HorizontalAlign = xMonthYearHorizontalAlign;
      pTableCell.VerticalAlign = xHeaderVerticalAlign;

      Label wControl = new Label();
      // The label ID is built from the control ID. For example, ID "Cal1" gives
      // "Cal1_MonthYearLabel".
      wControl.ID = ID + pIDName;
      wControl.Text = "&nbsp;";
      pTableCell.Controls.Add ( wControl );

      // Any name other than "_MonthYearLabel" is stored as the year label.
      if ( pIDName == "_MonthYearLabel" )
        fHeaderMonthLabel = wControl;
      else
        fHeaderYearLabel = wControl;

      // Months Year Editing support - embedded into this table
      if ( xEnableMonthYearPickerB && fTrueBrowser.xSupportsMonthYearPickerB
        && fTrueBrowser.xSupportsCalendarB && pIDName == "_MonthYearLabel" )
      {
        // The month/year picker is attached only to the month label cell, and only when it is
        // enabled and the browser supports both the picker and the client calendar.
        pTableCell.Controls.Add(fPopupMonthYearPicker);
        fPopupMonthYearPicker.ID = ID + "_MYP";

        // Patch the Label onclick
        wControl.Attributes["onclick"] = fPopupMonthYearPicker.GetOnClickScript();
        if ( ! fInDesignModeB )
          fPopupMonthYearPicker.ToolTip = String.Format( PrepToolTip ( xMYPButtonToolTip, xMYPCommandKeys ), xMYPCommandName );
      }
    }
    /// <summary>Setup the footer row.</summary>
    protected virtual void SetupFooter()
    {
      // This will return null if the row isn't needed.
      TableRow wTopFooterRow = CreateFooterRow(fFooterTable1, FooterRowPlacement.FirstRow);
      TableRow wMiddleFooterRow = CreateFooterRow(fFooterTable2, FooterRowPlacement.SecondRow);
      TableRow wBottomFooterRow = CreateFooterRow(fFooterTable3, FooterRowPlacement.ThirdRow);

      // If EnableMonthYearPickerB =false, the button doesn't exist, and no buttons are defined,
      // it is possible that this row doesn't show.

      fFooterContainer.Visible = wTopFooterRow != null || wMiddleFooterRow != null || wBottomFooterRow != null;
      fFooterContainer.CssClass = xFooterCSSClass;
      // setup the display of the footer
      if ( fFooterText.Length > 0 )
      {
        fFooterContainer.Visible = true;
        Table wFooterRow = CreateHeaderOrFooterRow(fFooterContainer, "_FooterMsg");
        wFooterRow.Visible = true;
        // As with the header rows, the new table's grandparent container must be made visible too.
        wFooterRow.Parent.Parent.Visible = true;

        TableRow wRow = new TableRow();
        wFooterRow.Rows.Add(wRow);
        TableCell wFooterCell = new TableCell();
        wFooterCell.HorizontalAlign = fFooterTextHorizontalAlign;
        wFooterCell.CssClass = fFooterTextCSSClass;
        wRow.Cells.Add(wFooterCell);
        wFooterCell.Controls.Add(new LiteralControl(fFooterText));
      }
    }
  }
}
