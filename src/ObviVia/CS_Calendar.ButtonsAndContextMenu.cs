using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GarlaNia.PopupBaseClasses;
using GarlaNia.CS_MenuControls;

namespace GarlaNia.ObviVia {
  #region "CS_Calendar Control"
  
  /// <summary>
  /// Generates the HTML for a calendar display that's based on the value
  /// passed in. This control works with a table object that's filled in at
  /// runtime.
  /// </summary>
  public partial class CS_Calendar : PopupBasePanel, IPostBackEventHandler
  {
    #region "Methods"
    #region "Rendering"
    /// <summary>
    /// Builds the footer table.
    /// </summary>
    /// <param name="pFooterTable"></param>
    /// <param name="pPlacement"></param>
    /// <returns></returns>
    /// <remarks>each group of buttons have the same placement option. We loop by
    /// placement, creating a table row as needed when in the group.</remarks>
    protected virtual TableRow CreateFooterRow(Table pFooterTable, FooterRowPlacement pPlacement) {
      TableRow lFooterTableRow = null;
      TableCell lBtnCell;

      if (xTodayButtonPlacement == pPlacement) {
        PrepFooterTableRow(pFooterTable, ref lFooterTableRow);
        lBtnCell = AddFooterCmdCell(lFooterTableRow);
        ApplyButtonProperties(lBtnCell,
          xFooterButtonCSSClass, xFooterButtonPressedCSSClass,
          xTodayCommandName, xTodayButtonText, xTodayButtonImageUrl,
          PrepToolTip(xTodayButtonToolTip, xTodayCommandKeys),
          "_Today", HorizontalAlign.Center,
          "JavaScript: CSC_ShowToday('" + ClientID + "', true);CSC_FocusOnCalendar('" + ClientID + "');");
      }
      // The special date button is only produced when a special date is set. DateTime.MinValue
      // stands for "no special date", and the context menu uses the same test to drop command 3.
      if (xSpecialButtonPlacement == pPlacement && xSpecialDate != DateTime.MinValue) {
        PrepFooterTableRow(pFooterTable, ref lFooterTableRow);
        lBtnCell = AddFooterCmdCell(lFooterTableRow);
        ApplyButtonProperties(lBtnCell,
          xFooterButtonCSSClass, xFooterButtonPressedCSSClass,
          xSpecialCommandName, xSpecialButtonText, xSpecialButtonImageUrl,
          PrepToolTip(xSpecialButtonToolTip, xSpecialCommandKeys),
          "_Special", HorizontalAlign.Center,
          "JavaScript: CSC_ShowSpecial('" + ClientID + "', true);CSC_FocusOnCalendar('" + ClientID + "');");
      }

      // Clear is gated by xClearCommandAllowedB before placement. When it is false, neither the
      // footer button nor context menu command 32 appears.
      if (xClearCommandAllowedB && xClearButtonPlacement == pPlacement) {
        PrepFooterTableRow(pFooterTable, ref lFooterTableRow);
        lBtnCell = AddFooterCmdCell(lFooterTableRow);
        ApplyButtonProperties(lBtnCell,
          xFooterButtonCSSClass, xFooterButtonPressedCSSClass,
          xClearCommandName, xClearButtonText, xClearButtonImageUrl,
          PrepToolTip(xClearButtonToolTip, xClearCommandKeys),
          "_Clear", HorizontalAlign.Center,
          "JavaScript: CSC_SetNoSelection('" + ClientID + "', false, true);CSC_FocusOnCalendar('" + ClientID + "');");
      }

      if (xShowSelectionButtonPlacement == pPlacement) {
        PrepFooterTableRow(pFooterTable, ref lFooterTableRow);
        lBtnCell = AddFooterCmdCell(lFooterTableRow);
        ApplyButtonProperties(lBtnCell,
          xFooterButtonCSSClass, xFooterButtonPressedCSSClass,
          xShowSelectionCommandName, xShowSelectionButtonText, xShowSelectionButtonImageUrl,
          PrepToolTip(xShowSelectionButtonToolTip, xShowSelectionCommandKeys),
          "_ShowSelection", HorizontalAlign.Center,
          "JavaScript: CSC_ShowSelection('" + ClientID + "', true);CSC_FocusOnCalendar('" + ClientID + "');");
      }

      if (xCurrentDatePlacement == pPlacement) {
        PrepFooterTableRow(pFooterTable, ref lFooterTableRow);
        // Add an extra cell that's not really a "command cell" to NOT span the
        // entire Footer Table.
        lBtnCell = AddFooterCmdCell(lFooterTableRow);
        lBtnCell.HorizontalAlign = HorizontalAlign.Center;
        fCurrentDateLabel = new Label();
        lBtnCell.Controls.Add(fCurrentDateLabel);
        fCurrentDateLabel.ID = ID + "_CurrentDate";
        fCurrentDateLabel.CssClass = xCurrentDateCSSClass;
        if (xCurrentDateCellWidth != "") {
          lBtnCell.Width = new Unit(xCurrentDateCellWidth);
        }
        lBtnCell.Wrap = true;
        switch (xCurrentDateFormat) {
          case DateFormat.Short:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CurDPat", xDateTimeFormatInfo.ShortDatePattern);
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CurDFmt", "0");
            break;
          case DateFormat.Abbreviated:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CurDPat", CommonFunctions.PrepLongDatePattern(xDateTimeFormatInfo));
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CurDFmt", "1");
            break;
          case DateFormat.Long:
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CurDPat", CommonFunctions.PrepLongDatePattern(xDateTimeFormatInfo));
            CommonFunctions.AddCustomAttribute(this, fCustomAttributes, "CurDFmt", "2");
            break;
          default:
            break;
        }
      }

      // Apply is only rendered for browsers that support the client calendar. Its handler is pure
      // script, with no postback fallback like the other buttons have in their HyperLink path.
      if (fTrueBrowser.xSupportsCalendarB) {
        if (xApplyButtonPlacement == pPlacement) {
          PrepFooterTableRow(pFooterTable, ref lFooterTableRow);
          // Add an extra cell that's not really a "command cell" to NOT span the
          // entire Footer Table.
          lBtnCell = AddFooterCmdCell(lFooterTableRow);
          ApplyButtonProperties(lBtnCell,
            xFooterButtonCSSClass, xFooterButtonPressedCSSClass,
            xApplyCommandName, xApplyButtonText, xApplyButtonImageUrl,
            PrepToolTip(xApplyButtonToolTip, xApplyCommandKeys),
            "_Apply", HorizontalAlign.Center,
            "JavaScript: CSC_Apply('" + ClientID + "');" + "CSC_FocusOnCalendar('" + ClientID + "');");
        }
      }

      // The row layout from PrepFooterTableRow is: a leading gap cell for the first group, then
      // one spacer cell plus one command cell per later group. A row with more than two cells
      // therefore holds at least two groups and gets a trailing gap cell to balance the leading
      // one.
      if (lFooterTableRow != null) {
        // put a gap in the first cell for all footer rows except
        // the row with only the Current Date (2 cells).
        // This presumes no apply but has a current date.
        // If there is an apply, then the gap cell is appended instead.
        if (lFooterTableRow.Cells.Count > 2) {
          AddGapCell(lFooterTableRow, true, xFooterButtonInset);
        } else {
          // Only two cells means a single group (leading gap plus one command cell). Clearing the
          // first cell's width stops the lone current date label from being squeezed into one
          // line. The spacer cell added next keeps that cell from spanning the whole footer.
          lFooterTableRow.Cells[0].Width = new Unit("");     // clear the width so the current date field is not forced into one line
          TableCell lCell = new TableCell();
          lFooterTableRow.Cells.Add(lCell);
          lCell.Controls.Add(new LiteralControl("&nbsp;"));
        }
      }
      if (xFooterRowHeight != "") {
        pFooterTable.Height = new Unit(xFooterRowHeight);
      }
      return lFooterTableRow;
    }
    /// <summary>
    /// For the table row in the footer, it creates the row if this is the first time called
    /// and returns the row (reference).
    /// </summary>
    /// <param name="pFooterTable">Table that contains all the footer rows.</param>
    /// <param name="pTableRow">TableRow reference. If it's null, assume its the first time
    /// called and create the table.</param>
    /// <remarks> pTableRow is a reference type (class) so this function modifies it and
    /// sets its initial value. This allows for the calling function to know the table row
    /// that was created or already assigned. The pTableRow variable is shared with the caller
    /// so it protects the caller when the table row is added by us.</remarks>
    protected virtual void PrepFooterTableRow(Table pFooterTable, ref TableRow pTableRow) {
      TableCell lCell;

      // A null row marks the first group placed in this footer. The row is created once and
      // written back through ref, so later groups in the same call append to it rather than each
      // starting a new row.
      if (pTableRow == null) {
        pTableRow = new TableRow();
        pFooterTable.Rows.Add(pTableRow);
        pFooterTable.Visible = true;
        // The footer table is assumed to sit two levels below a container that starts out hidden.
        // Showing only the table would leave that container invisible, and Parent.Parent must not
        // be null here.
        pFooterTable.Parent.Parent.Visible = true;
        pFooterTable.CssClass = xFooterCSSClass;
        pFooterTable.CellPadding = 1;
        pFooterTable.CellSpacing = 2;
        AddGapCell(pTableRow, true, xFooterButtonInset);
      } else {
        // for all other button groups, we only need a single, empty cell at the beginning
        lCell = new TableCell();
        // Each later group gets a non-breaking space spacer cell ahead of its command cell. Groups
        // are therefore separated by one empty cell, while the first group is preceded by the
        // inset gap cell instead.
        pTableRow.Cells.Add(lCell);
        lCell.Controls.Add(new LiteralControl("&nbsp;"));
      }
    }
    /// <summary>
    /// For the table row in the footer, it appends a new command cell to it.
    /// </summary>
    /// <param name="pTableRow">TableRow to modify.</param>
    protected virtual TableCell AddFooterCmdCell(TableRow pTableRow) {
      TableCell lCell;

      lCell = new TableCell();
      pTableRow.Cells.Add(lCell);
      lCell.Wrap = false;
      lCell.VerticalAlign = xFooterVerticalAlign;

      return lCell;
    }

    /// <summary>
    /// Turns the given <see cref="TableCell"/> into a button that changes the month shown.
    /// </summary>
    /// <param name="pCmdCell">Command cell to modify or null to skip this method.</param>
    /// <param name="pCSSClass">Name of the CSS Class.</param>
    /// <param name="pPressedCSSClass">Name of the CSS Class to use for the pressed state.</param>
    /// <param name="pCommandName">Name of the command. Must accept a single replacement token.</param>
    /// <param name="pButtonText">Button text. Not applicable when an image url is provided.</param>
    /// <param name="pImageUrl">url for an button image.</param>
    /// <param name="pToolTip">Associated button tool tip. This is the final tool tip after
    ///  building with PrepToolTip().</param>
    /// <param name="pMonthCount">Number of months to navigate forward/backward</param>
    /// <param name="pIDName">An ID Name for the command.</param>
    /// <param name="pHorizontalAlign">Horizontal alignment</param>
    /// <remarks>Called once for each clickable button </remarks>
    protected virtual void ApplyMonthChangeButtonProperties(TableCell pCmdCell, string pCSSClass, string pPressedCSSClass,
      string pCommandName, string pButtonText, string pImageUrl, string pToolTip, int pMonthCount,
      string pIDName, HorizontalAlign pHorizontalAlign) {
      if (pCmdCell != null) {
        // The month count is shown without its sign, because the command name itself carries the
        // direction. For example, -3 and 3 both format as "3", and the name's {1} token receives
        // it while {0} receives an empty string.
        string lMonthCount = Convert.ToString(Math.Abs(pMonthCount));
        // pCommandName is reused after this formatting as the single token for the button text and
        // tooltip. Any {1} in the original name must be consumed here.
        pCommandName = string.Format(pCommandName, "", lMonthCount);

        String lClientImageID = "";
        pCmdCell.ID = ID + pIDName;
        pCmdCell.CssClass = pCSSClass;
        pCmdCell.HorizontalAlign = pHorizontalAlign;
        pImageUrl = CommonFunctions.ValidateImageUrl(pImageUrl, fTrueBrowser);
        if (!fTrueBrowser.xSupportsCalendarB) {
          // prepare the action this way so that it can be supported on older
          // downlevel browsers.
          HyperLink lAction = new HyperLink();
          // In the downlevel path an image link has no visible text, so the formatted tooltip
          // becomes the link's Text. Without an image, the button text is HTML-decoded first,
          // because a HyperLink's Text would otherwise show entities such as "&nbsp;" literally.
          if (pImageUrl == "") {
            lAction.Text = String.Format(Page.Server.HtmlDecode(pButtonText), pCommandName);
          } else {
            lAction.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pImageUrl);
            lAction.Text = String.Format(pToolTip, pCommandName);
          }
          pCmdCell.Controls.Add(lAction);
          lAction.NavigateUrl = Page.GetPostBackClientHyperlink(this, pIDName);
          lAction.Style["text-decoration"] = "none";
          pCmdCell.CssClass = pCSSClass;
          pCmdCell.Attributes["onclick"] = Page.GetPostBackEventReference(this, pIDName);
          if (fTrueBrowser.xSupportsGetElementByIdB) {
            CommonFunctions.SetupButtonPress(pCmdCell.Attributes, "", pCSSClass, pPressedCSSClass, pImageUrl);
          }
        } else {
          if (pImageUrl != "") {
            Image lImage = new Image();
            lImage.EnableViewState = false;
            lImage.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pImageUrl);
            pCmdCell.Controls.Add(lImage);
            // The image's ID is set from its UniqueID so that its ClientID is stable. That
            // ClientID is then passed to SetupButtonPress as the element whose pressed state is
            // swapped.
            lImage.ID = lImage.UniqueID;
            lClientImageID = lImage.ClientID;
          } else {
            // An empty label would collapse the cell, so a non-breaking space keeps the button
            // clickable.
            if (pButtonText == "")
              pButtonText = "&nbsp;";
            pCmdCell.Controls.Add(new LiteralControl(String.Format(pButtonText, pCommandName)));
          }
          pCmdCell.ToolTip = String.Format(pToolTip, pCommandName);
          if (!fInDesignModeB) {
            // A zero month count leaves onclick unassigned, so the cell still gets the press
            // styling but navigates nowhere.
            if(pMonthCount != 0){
              if (xAutoPostBackOnMonthViewChangeB) {
                // With auto postback the server handles the month change, using pIDName as the
                // event argument. Otherwise the change happens in client script, which receives
                // the signed count.
                pCmdCell.Attributes["onclick"] = "JavaScript:" + Page.GetPostBackClientEvent(this, pIDName);
              } else {
                pCmdCell.Attributes["onclick"] = "JavaScript: CSC_OnClickMonthChangeCommands('" + ClientID + "','" + pCmdCell.ClientID + "', " + pMonthCount + ");";
              }
            }
            CommonFunctions.SetupButtonPress(pCmdCell.Attributes, lClientImageID, pCSSClass, pPressedCSSClass, pImageUrl);
          }
        }
      }
    }
    /// <summary>
    /// Turns the given <see cref="TableCell"/> into a button for invoking an action in the component.
    /// </summary>
    /// <param name="pCmdCell">Command cell to modify.</param>
    /// <param name="pCSSClass">Name of the CSS Class.</param>
    /// <param name="pPressedCSSClass">Name of the CSS Class to use for the pressed state.</param>
    /// <param name="pCommandName">Name of the command. Must accept a single replacement token.</param>
    /// <param name="pButtonText">Button text. Not applicable when an image url is provided.</param>
    /// <param name="pImageUrl">url for an button image.</param>
    /// <param name="pToolTip">Associated button tool tip. This is the final tool tip after
    ///  building with PrepToolTip().</param>
    /// <param name="pIDName">An ID Name for the command.</param>
    /// <param name="pHorizontalAlign">Horizontal alignment</param>
    /// <param name="pOnClickScript">Passed when the button is pressed in the browser, but not if using the HyperLink Control
   ///   when browser doesn't support Calendars. Contains the JavaScript function(s) to invoke.</param>
    /// <remarks>Called once for each clickable button </remarks>
    protected virtual void ApplyButtonProperties(TableCell pCmdCell, string pCSSClass, string pPressedCSSClass,
      string pCommandName, string pButtonText, string pImageUrl, string pToolTip, 
      string pIDName, HorizontalAlign pHorizontalAlign, string pOnClickScript) {
      if (pCmdCell != null) {
        Image lImage = null;
        pCmdCell.HorizontalAlign = pHorizontalAlign;
        if (xFooterButtonCellWidth != "") {
          pCmdCell.Width = new Unit(xFooterButtonCellWidth);
        }
        pImageUrl = CommonFunctions.ValidateImageUrl(pImageUrl, fTrueBrowser);
        if (!fTrueBrowser.xSupportsCalendarB) {
          // prepare the action this way so that it can be supported on older
          // downlevel browsers.
          HyperLink lAction = new HyperLink();
          lAction.ID = ID + pIDName;
          if (pImageUrl == "") {
            lAction.Text = String.Format(Page.Server.HtmlDecode(pButtonText), pCommandName);
          } else {
            lAction.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pImageUrl);
            lAction.Text = String.Format(pToolTip, pCommandName);
          }
          pCmdCell.Controls.Add(lAction);
          lAction.NavigateUrl = Page.GetPostBackClientHyperlink(this, pIDName);
          pCmdCell.CssClass = pCSSClass;
          pCmdCell.Attributes["onclick"] = Page.GetPostBackEventReference(this, pIDName);
          if (fTrueBrowser.xSupportsGetElementByIdB) {
            CommonFunctions.SetupButtonPress(pCmdCell.Attributes, "", pCSSClass, pPressedCSSClass, pImageUrl);
          }
        } else {
          if (pImageUrl != "") {
            lImage = new Image();
            lImage.EnableViewState = false;
            lImage.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pImageUrl);
            pCmdCell.ToolTip = String.Format(pToolTip, pCommandName);
            lImage.CssClass = pCSSClass;
            pCmdCell.Controls.Add(lImage);
            // In the image path the image carries the ID and onclick, not the cell. The cell keeps
            // the tooltip, and the CSS class goes on the image.
            lImage.ID = ID + pIDName;
            if (!fInDesignModeB) {
              // The click script is attached only outside design mode, so a designer surface
              // renders the button without script.
              lImage.Attributes["onclick"] = pOnClickScript;
              CommonFunctions.SetupButtonPress(lImage.Attributes, lImage.ClientID, pCSSClass, pPressedCSSClass, pImageUrl);
            }
          } else {
            pCmdCell.Controls.Add(new LiteralControl(String.Format(pButtonText, pCommandName)));
            pCmdCell.CssClass = pCSSClass;
            pCmdCell.ToolTip = String.Format(pToolTip, pCommandName);
            pCmdCell.ID = ID + pIDName;
            pCmdCell.Wrap = false;
            if (!fInDesignModeB) {
              pCmdCell.Attributes["onclick"] = pOnClickScript;
              CommonFunctions.SetupButtonPress(pCmdCell.Attributes, "", pCSSClass, pPressedCSSClass, pImageUrl);
            }
          }
        }
      }
    }
    /// <summary>
    /// Appends the command keys to the tooltip.
    /// </summary>
    /// <param name="pToolTip">Original tooltip.</param>
    /// <param name="pCommandKeys">Command Keys.</param>
    /// <returns>Return the new tooltip.</returns>
    protected virtual string PrepToolTip(string pToolTip, string pCommandKeys) {
      string lKey;
      string lReturn;
      string lTemplate;
      string lCRFmt;

      // Key hints are added only when keyboard commands are supported and keys are given.
      // Otherwise the tooltip is returned unchanged, including when it is empty.
      if (fSupportsKeyCommandsB && pCommandKeys != "") {
        lTemplate = xKeyToolTipTemplate;

        if (pToolTip == "") {
          // An empty char array passed to TrimStart trims leading whitespace. With no tooltip
          // text, the template's separator is not left dangling at the front.
          lTemplate = lTemplate.TrimStart(new char[] {});
        }
        // Browsers that show multiline tooltips get a carriage return before the key hint, and
        // others get a space. This value fills token {1} of the template, and the key fills {0}.
        lCRFmt = fTrueBrowser.xSupportsMultilineTooltipB ? "\r" : " ";
        lKey = CommonFunctions.GetFirstLegalCommandKey(pCommandKeys, fTrueBrowser);
        // If none of the listed keys is usable on this browser, no hint is appended at all.
        if (lKey != "") {
          lReturn = String.Format(lTemplate, lKey, lCRFmt);
          pToolTip = pToolTip + lReturn;
        }
      }
      return pToolTip;
    }
    /// <summary>
    /// Create the context menu using the standard rules. This will wipe out its original
    /// settings and prepare it.
    /// </summary>
    /// <remarks>Called as part of building the control. SetupContextMenu handles the
    /// remaining setup.</remarks>
    protected virtual void CreateContextMenu() {
      ArrayList lOldItems = null;

      if (!fInDesignModeB) {
        if (fContextMenu == null) {
          fContextMenu = new NestedPredefinedContextMenu();
        } else {
          // save the commands we already assigned.
          lOldItems = (ArrayList)fContextMenu.xItems.Clone();
          fContextMenu.xItems.Clear();
        }
        fContextMenu.ID = ID + "_CM";
        Controls.Add(fContextMenu);
        // The items are created with "{0}" placeholders only. Their order here fixes their menu
        // positions, and SetupContextMenu later fills in names, keys and scripts by ID or removes
        // the items.
        fContextMenu.xItems.AddCommand((short)ClientCommands.Apply, "{0}", "{0}", "{0}");
        if (Parent is PopupCalendar) {
          // Close command is only applicable for the PopupCalendar. It
          // has no effect on the CS_Calendar.
          fContextMenu.xItems.AddCommand((short)ClientCommands.Close, "{0}", "{0}", "{0}");
        }
        fContextMenu.xItems.AddSeparator();
        fContextMenu.xItems.AddCommand((short)ClientCommands.Today, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddCommand((short)ClientCommands.Clear, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddCommand((short)ClientCommands.Special, "{0}", "{0}", "{0}");
        // Item 100 is only a position marker. SetupContextMenu reads its position, removes it, and
        // lets the SpecialDates control insert its own date items at that spot.
        fContextMenu.xItems.AddCommand(100, "{0}", "{0}", "{0}");   // from SpecialDates control
        fContextMenu.xItems.AddCommand((short)ClientCommands.ShowSelection, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddSeparator();
        fContextMenu.xItems.AddCommand((short)ClientCommands.PrevMonth, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddCommand((short)ClientCommands.NextMonth, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddCommand((short)ClientCommands.JumpBackMonth, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddCommand((short)ClientCommands.JumpForwardMonth, "{0}", "{0}", "{0}");
        fContextMenu.xItems.AddCommand((short)ClientCommands.MonthYearPicker, "{0}", "{0}", "{0}");
        if (lOldItems != null) {
          // append original commands not handled by this component.
          foreach (object lItem in lOldItems) {
            // SmartAdd is used for the saved items rather than a plain add, so the old items are
            // handed back through the menu's own merge logic.
            fContextMenu.SmartAdd(lItem);
          }
        }
      }
    }
    /// <summary>
    /// Set up the CS_MenuControls' Context Menu property and the menu control properties.
    /// </summary>
    /// <remarks> Called as part of building the control. Before it happens, the
    /// CreateContextMenu() method is called first.
    /// <p>The CSS Menu must already exist when this is called. </p>
    /// </remarks>
    protected virtual void SetupContextMenu() {
      if (!fInDesignModeB) {
        if (fTrueBrowser.xSupportsCalendarB) {
          // The menu is needed either for right-click on the calendar or for the help button,
          // which opens the same menu on left-click. If neither applies, the menu is hidden.
          if (xEnableContextMenuB || xHelpButtonHorzPlacement != HeaderButtonHorzPlacement.None) {
            // configure the context menu
             fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.Apply,
              xApplyCommandName,
              PrepCMKeys(xApplyCommandKeys),
             "CSC_Apply('" + ClientID + "');");
            if (Parent is PopupCalendar) {
              // Close commad only supported by the PopupCalendar container:
              fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.Close,
                  xCloseCommandName,
                  PrepCMKeys(xCloseCommandKeys),
                  "PDP_ClosePopup();");
            } else {
              fContextMenu.xItems.RemoveByID((short)ClientCommands.Close);
            }
            fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.Today,
              xTodayCommandName,
              PrepCMKeys(xTodayCommandKeys),
              "CSC_ShowToday('" + ClientID + "', true);");
            if (xClearCommandAllowedB) {
              fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.Clear,
                xClearCommandName,
                PrepCMKeys(xClearCommandKeys),
                "CSC_SetNoSelection('" + ClientID + "', false, true);");
            } else {
              fContextMenu.xItems.RemoveByID((short)ClientCommands.Clear);
            }
            if (xSpecialDate != DateTime.MinValue) {
              fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.Special,
                xSpecialCommandName,
                PrepCMKeys(xSpecialCommandKeys),
                "CSC_ShowSpecial('" + ClientID + "', true);");
            } else {
              fContextMenu.xItems.RemoveByID((short)ClientCommands.Special);
            }
            // The marker's position must be read before it is removed. A position of -1, or a
            // missing SpecialDates control, means no date items are inserted.
            int lDatesPos = fContextMenu.xItems.FindPosByID(100);
            fContextMenu.xItems.RemoveByID(100);
            SpecialDates lSpecialDatesCtrl = SpecialDates.GetSpecialDatesControl(this, xSpecialDatesControlID);
            if (lDatesPos > -1 && lSpecialDatesCtrl != null) {
              lSpecialDatesCtrl.UpdateContextMenu(fContextMenu, lDatesPos, "CSC_SetDate('" + ClientID + "', {0},{1},{2},true,false)", -1);
            }
            fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.ShowSelection,
              xShowSelectionCommandName,
              PrepCMKeys(xShowSelectionCommandKeys),
              "CSC_ShowSelection('" + ClientID + "', true);");
            fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.PrevMonth,
              xPrevMonthCommandName,
              PrepCMKeys(xPrevMonthCommandKeys),
              "CSC_ViewMonthByCount('" + ClientID + "',-1);");
            fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.NextMonth,
              xNextMonthCommandName,
              PrepCMKeys(xNextMonthCommandKeys),
              "CSC_ViewMonthByCount('" + ClientID + "',1);");
            // The jump names show the unsigned count, while the scripts pass a signed count. For
            // example, xJumpBy = 6 yields -6 for jump back and 6 for jump forward.
            string lJumpBy = Convert.ToString(Math.Abs(xJumpBy));
            fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.JumpBackMonth,
              String.Format(xJumpBackCommandName, "", lJumpBy),
              PrepCMKeys(xJumpBackCommandKeys),
              "CSC_ViewMonthByCount('" + ClientID + "', " + Convert.ToString(-xJumpBy) + ");");
            fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.JumpForwardMonth,
              String.Format(xJumpForwardCommandName, "", lJumpBy),
              PrepCMKeys(xJumpForwardCommandKeys),
              "CSC_ViewMonthByCount('" + ClientID + "'," + xJumpBy + ");");
            // The MonthYearPicker command references fPopupMonthYearPicker, so it is only filled in
            // when the picker is enabled and supported; otherwise the item is removed.
            if (xEnableMonthYearPickerB && fTrueBrowser.xSupportsMonthYearPickerB && fTrueBrowser.xSupportsCalendarB) {
              fContextMenu.xItems.UpdateMenuCommandTokens((short)ClientCommands.MonthYearPicker,
                  xMYPCommandName,
                  PrepCMKeys(xMYPCommandKeys),
                   "CSC_OnPopupMonthYearPicker('" + ClientID + "','" + fPopupMonthYearPicker.xMonthYearPicker.ClientID + "');" +
                    "PDP_OpenPopup('" + fPopupMonthYearPicker.ClientID + "_TG','" + 
                     fPopupMonthYearPicker.xMonthYearPicker.ClientID + "',false);");
            } else {
              fContextMenu.xItems.RemoveByID((short)ClientCommands.MonthYearPicker);
            }
            fContextMenu.Visible = true;
            // A default width is applied only when none is set, so a width configured on the menu
            // is kept.
            if (fContextMenu.Width.IsEmpty)
              fContextMenu.Width = new Unit("180px");

            if (xEnableContextMenuB) {
              // Alter the Context Menu Clicklist to apply to the current instance.
              fContextMenu.xClickList.Add(ID, MouseButtonType.Right);
            }
            if (xHelpButtonHorzPlacement != HeaderButtonHorzPlacement.None) {
              fContextMenu.xClickList.Add(ID + "_Help", MouseButtonType.Left);
            }
          } else
            fContextMenu.Visible = false;
        } else
          fContextMenu.Visible = false;
      }
    }
    /// <summary>
    /// Removes the command keys if this browser does not support keyboard commands.
    /// </summary>
    /// <param name="pKeys">Command keys. Returned as is unless keyboard support was disabled.</param>
    /// <returns>string - the command keys or an empty string.</returns>
		/// <remarks>Called as part of building the control.</remarks>
		protected virtual string PrepCMKeys(string pKeys) {
      // When keyboard commands are unavailable, the keys are blanked so the menu does not list
      // shortcuts that would not work.
      if (fSupportsKeyCommandsB)
        return pKeys;
      else
        return "";
    }

    /// <summary>
    /// Only for internal use.
    /// </summary>
    /// <returns></returns>
    protected virtual ShowYear ResolveShowYear() {
      ShowYear oShowYear;

      oShowYear = xShowYear;
      if (oShowYear == ShowYear.NextToMonth) {
        // The order of the first "M" and the first "y" in the long date pattern decides the side.
        // For example, "dddd, MMMM d, yyyy" puts M first, which gives RightOfMonth. If either
        // letter is missing, IndexOf returns -1 and that letter counts as first.
        int yIdx = xDateTimeFormatInfo.LongDatePattern.IndexOf("y");
        int mIdx = xDateTimeFormatInfo.LongDatePattern.IndexOf("M");
        if (mIdx < yIdx) {
          oShowYear = ShowYear.RightOfMonth;
        } else {
          oShowYear = ShowYear.LeftOfMonth;
        }
      }
      return oShowYear;
    }
		#endregion
    #endregion
  }


#endregion
}
