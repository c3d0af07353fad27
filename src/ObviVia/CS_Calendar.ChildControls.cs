/*
 * Builds the calendar's server-side control tree, holds its many appearance and behaviour settings
 * with their defaults, reads the posted selection back, and prepares everything for rendering. The
 * constructor sets a CSS class and width. AddParsedSubObject captures a nested context menu or
 * month/year picker from markup. CreateChildControls then adds, in render order, a header
 * container of three tables, a day-name table, a six-by-seven grid of day cells with week-number
 * cells, a footer container of three tables, and three hidden fields. On a qualifying postback it
 * reads those fields through GetSelectionOnPostBack, which updates xSelectedDate and raises
 * OnDateChanged at most once per request. OnPreRender checks the license, ID and view state,
 * registers scripts, runs the Setup methods, copies font, colour and width into every inner table,
 * and fills in the month.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GarlaNia.RegisterScriptsClasses;

namespace GarlaNia.ObviVia {
  public partial class CS_Calendar : GarlaNia.PopupBaseClasses.PopupBasePanel, IPostBackEventHandler {
    #region Constructors
    /// <summary>
    /// The default class and width apply to every new instance. OnPreRender copies any non-empty
    /// Width into each inner table, so this 165px value reaches all of them unless a page overrides
    /// it.
    /// </summary>
    public CS_Calendar() {
      CssClass = "CSCCalendar";
      Width = new Unit("165px");    // appearance does not work well until we assign this.
    }
    #endregion

    #region Properties
    /// <summary>
    /// Plain get/set over fAutoPostBackOnMonthViewChangeB. The property is virtual, so a subclass
    /// can intercept reads and writes.
    /// </summary>
    [
    System.ComponentModel.DefaultValueAttribute(false),
    System.ComponentModel.DescriptionAttribute("Determines whether month changes post back."),
    System.ComponentModel.CategoryAttribute("Behavior")
    ]
    public virtual bool xAutoPostBackOnMonthViewChangeB {
      get { return fAutoPostBackOnMonthViewChangeB; }
      set { fAutoPostBackOnMonthViewChangeB = value; }
    }
    /// <summary>
    /// Plain get/set over fAutoPostBackOnSelectionChangeB. As with the month-view flag, it is
    /// virtual so a subclass can override it.
    /// </summary>
    [
    System.ComponentModel.DefaultValueAttribute(false),
    System.ComponentModel.DescriptionAttribute("Determines whether Selection changes post back."),
    System.ComponentModel.CategoryAttribute("Behavior")
    ]
    public virtual bool xAutoPostBackOnSelectionChangeB {
      get { return fAutoPostBackOnSelectionChangeB; }
      set { fAutoPostBackOnSelectionChangeB = value; }
    }
    /// <summary>
    /// Handlers are combined into fChangedHandler. GetSelectionOnPostBack invokes that delegate
    /// only when the posted date differs from xSelectedDate and fFiredOnDateChangedB is still
    /// false, so one request raises it at most once from that path.
    /// </summary>
    [
    System.ComponentModel.DescriptionAttribute("Fires on post back when xSelectedDate has changed."),
    System.ComponentModel.CategoryAttribute("Data")
    ]
    public event EventHandler OnDateChanged {
      add { fChangedHandler += value; }
      remove { fChangedHandler -= value; }
    }
    /// <summary>
    /// Handlers are stored in fMonthViewChangedHandler with the MonthViewChangedEventHandler
    /// delegate type, so subscribers must match that signature rather than plain EventHandler.
    /// </summary>
    [
    System.ComponentModel.DescriptionAttribute("Fires on post back when the month view has changed."),
    System.ComponentModel.CategoryAttribute("Data")
    ]
    public event MonthViewChangedEventHandler OnMonthViewChanged {
      add { fMonthViewChangedHandler += value; }
      remove { fMonthViewChangedHandler -= value; }
    }
    /// <summary>
    /// Markup children of the two recognised types are kept in fields instead of going into
    /// Controls through the base class. Their IDs come from this control's ID at parse time, with
    /// the suffixes _CM and _MYP. Any other child falls through to the base handling.
    /// </summary>
    override protected void AddParsedSubObject(Object pObject) {
      if (pObject is GarlaNia.CS_MenuControls.NestedPredefinedContextMenu) {
        fContextMenu = (GarlaNia.CS_MenuControls.NestedPredefinedContextMenu) pObject;
        fContextMenu.ID = this.ID + "_CM";
      } else if (pObject is PopupMonthYearPickerForCS_Calendar) {
        fPopupMonthYearPicker = (PopupMonthYearPickerForCS_Calendar) pObject;
        // The back-reference lets the picker reach the calendar that declared it. A picker created
        // in CreateChildControls gets the owner through its constructor instead.
        fPopupMonthYearPicker.fOwner = this;
        fPopupMonthYearPicker.ID = this.ID + "_MYP";
      } else
        base.AddParsedSubObject(pObject);
    }
    #endregion

    #region Properties
    #region General Behavior
    protected string fControlToUpdateID = "";
    protected DateFormat fControlToUpdateDateFormat = DateFormat.Short;
    protected string fLicensing = "";
    /// <summary>
    /// DateTime.MinValue serves as the "no date" value. GetSelectionOnPostBack assigns MinValue to
    /// xSelectedDate whenever the posted day is missing or "0".
    /// </summary>
    protected DateTime fSelectedDate=DateTime.MinValue;
    protected DateTime fTodaysDate=DateTime.MinValue;
    protected DateTime fSpecialDate=DateTime.MinValue;
    protected DateTime fMinDate=DateTime.MinValue;
    protected DateTime fMaxDate=DateTime.MinValue;
    protected InitialMonthViewMode fInitialMonthViewMode=InitialMonthViewMode.Selected;
    protected DateTime fInitialMonthView=DateTime.MinValue;
    #endregion

    #region General Appearance
    protected string  fWeekRowsCSSClass="CSCWeekRowsTable";
    protected string  fHeaderCSSClass="CSCHeaderTable";
    protected string  fHeaderRowsCSSClass="CSCHeaderRows";
    protected string  fDayHeaderCSSClass="CSCDayHeader";
    protected string  fDayHeaderCellCSSClass="CSCDayHeaderCell";
    protected string  fDayCSSClass="CSCDay";
    protected Color fWeekendBackground=Color.Empty;
    protected bool fWeekendBackgroundOnOtherMonthsB=true;
    protected bool fWeekendBackgroundOnSelectedCellB=false;
    protected bool fWeekendBackgroundOnTodayCellB=true;
    protected bool fWeekendBackgroundOnSpecialCellB=true;
    protected string  fSelectedCSSClass="CSCSelectedDay";
    protected string  fTodayCSSClass="CSCToday";
    protected string  fSelectedTodayCSSClass="CSCSelectedToday";
    protected string  fOtherMonthDayCSSClass="CSCOtherMonthDays";
    protected string  fSpecialCSSClass="CSCSpecialDay";
    protected Color fFocusBorderColor=Color.Empty;
    protected Color fDayCellBorderColor=Color.Gray;
    protected Color fOtherMonthDayCellBorderColor=Color.Gray;
    protected DayCellBorderSides fDayCellBorderSides=DayCellBorderSides.Both;
    protected Color fMouseOverBorderColor=Color.Blue;
    protected Color fMouseOverFontColor=Color.Blue;
    protected HorizontalAlign fDayHorizontalAlign = HorizontalAlign.Right;
    protected VerticalAlign fDayVerticalAlign=System.Web.UI.WebControls.VerticalAlign.Middle;
    protected bool fShowOtherMonthDaysB=true;
    protected bool fShowOtherMonthWeeksB=true;
    protected bool fShowGridLinesB=false;
    protected int fWeekRowsCellPadding=2;
    protected int fWeekRowsCellSpacing=0;
    protected string fWeekRowCellWidth="";
    protected string fWeekRowCellHeight="";
    protected string fDayCellFormatting="";  // Make sure to use the {0} argument to represent the day inside the cell yourself.
    #endregion

    #region General Behavior
    protected ArrowKeyMode fLeftRightArrowKeyMode=ArrowKeyMode.ChangeAtBorders;
    protected ArrowKeyMode fUpDownArrowKeyMode=ArrowKeyMode.StopAtBorders;
    #endregion

    #region Day Header Appearance
    protected DayNameFormat fDayNameFormat=DayNameFormat.Short;
    protected bool fShowDayHeaderB=true;
    protected int fDayHeaderCellPadding=2;
    protected int fDayHeaderCellSpacing=0;
    protected string fDayHeaderHeight="";
    protected HorizontalAlign fDayHeaderHorizontalAlign=HorizontalAlign.Center;
    protected VerticalAlign fDayHeaderVerticalAlign=VerticalAlign.Middle;
    #endregion

    #region Header Appearance
    protected DateTimeFormatInfo fDateTimeFormatInfo = null;
    /// <summary>
    /// The day of the week that occurs in column 1.
    /// </summary>
    protected FirstDayOfWeek fFirstDayOfWeek = FirstDayOfWeek.Default;
    protected bool fShowHeaderB=true;
    /// <summary>
    /// Turns on the display of months in abbreviated format
    /// </summary>
    protected bool fAbbreviatedMonthsB=false;
    protected ShowYear fShowYear=ShowYear.NextToMonth;
    protected HeaderButtonHorzPlacement fIncrementalButtonHorzPlacement=HeaderButtonHorzPlacement.Surround;
    protected HeaderButtonVertPlacement fIncrementalButtonVertPlacement=HeaderButtonVertPlacement.NextToMonth;
    protected HeaderButtonHorzPlacement fJumpButtonHorzPlacement=HeaderButtonHorzPlacement.None;
    protected HeaderButtonVertPlacement fJumpButtonVertPlacement=HeaderButtonVertPlacement.NextToMonth;
    protected HeaderButtonHorzPlacement fCloseButtonHorzPlacement=HeaderButtonHorzPlacement.None;
    protected HeaderButtonVertPlacement fCloseButtonVertPlacement=HeaderButtonVertPlacement.AboveMonth;
    protected HeaderButtonHorzPlacement fHelpButtonHorzPlacement=HeaderButtonHorzPlacement.None;
    protected HeaderButtonVertPlacement fHelpButtonVertPlacement=HeaderButtonVertPlacement.AboveMonth;
    public short fJumpBy=12;
    protected string fIncrementalButtonCSSClass="CSCIncrementalButtons";
    protected string fJumpButtonCSSClass="CSCJumpButtons";
    protected string fCloseButtonCSSClass="CSCCloseButton";
    protected string fHelpButtonCSSClass="CSCHelpButton";
    protected string fIncrementalButtonPressedCSSClass="CSCIncrementalButtonsPressed";
    protected string fJumpButtonPressedCSSClass="CSCJumpButtonsPressed";
    protected string fCloseButtonPressedCSSClass="CSCCloseButtonPressed";
    protected string fHelpButtonPressedCSSClass="CSCHelpButtonPressed";
    protected string fPrevMonthCommandName="Previous Month";
    protected string fNextMonthCommandName="Next Month";
    protected string fJumpBackCommandName="Back {1} months";
    protected string fJumpForwardCommandName="Forward {1} months";
    protected string fCloseCommandName="Close";
    protected string fHelpCommandName="Help";
    protected string fPrevMonthButtonText="&lt;";  // encoded < character, so if you are using text, it shows
    protected string fNextMonthButtonText="&gt;";
    protected string fJumpBackButtonText="&lt;&lt;";
    protected string fJumpForwardButtonText="&gt;&gt;";
    protected string fCloseButtonText="[x]";
    protected string fHelpButtonText="?";
    protected HorizontalAlign fMonthYearHorizontalAlign=HorizontalAlign.Center;
    protected VerticalAlign fHeaderVerticalAlign=VerticalAlign.Middle;
    protected string fHeaderRowHeight="";
    protected string fHeaderButtonCellWidth="10px";    // for buttons of the Incremental Button Type
    protected string fHeaderButtonPairGap="5px";  // how much gap between the buttons in a pair.
    protected string fHeaderButtonInset="3px";
    protected string fPrevMonthButtonToolTip="{0}";
    protected string fNextMonthButtonToolTip="{0}";
    protected string fJumpBackButtonToolTip="{0}";
    protected string fJumpForwardButtonToolTip="{0}";
    protected string fCloseButtonToolTip="{0} without applying the selection";
    protected string fHelpButtonToolTip="{0} - show commands";
    /// <summary>
    /// These are root-relative URLs, so they resolve from the site root no matter which folder the
    /// page is in. The image files have to exist at those paths.
    /// </summary>
    protected string fPrevMonthButtonImageUrl="/aspnet_client/ObviVia/Appearance/LeftCmdBlue.png";
    protected string fNextMonthButtonImageUrl="/aspnet_client/ObviVia/Appearance/RightCmdBlue.png";
    protected string fJumpBackButtonImageUrl="/aspnet_client/ObviVia/Appearance/LeftCmd2Blue.png";
    protected string fJumpForwardButtonImageUrl="/aspnet_client/ObviVia/Appearance/RightCmd2Blue.png";
    protected string fCloseButtonImageUrl="/aspnet_client/ObviVia/Appearance/CloseCmd.gif";
    protected string fHelpButtonImageUrl="/aspnet_client/ObviVia/Appearance/HelpCmd.gif";
    #endregion

    #region Header Behavior
    protected string fPrevMonthCommandKeys="PAGEDOWN";
    protected string fNextMonthCommandKeys="PAGEUP";
    protected string fJumpBackCommandKeys="END";
    protected string fJumpForwardCommandKeys="HOME";
    protected string fCloseCommandKeys="ESC";
    protected string fHelpCommandKeys="?";
    #endregion

    #region Footer Appearance
    protected FooterRowPlacement fTodayButtonPlacement=FooterRowPlacement.None;
    protected string fTodayCommandName="Today";
    protected string fTodayButtonText="&nbsp;{0}&nbsp;";  // otherwise the text touches the edge of the button.
    protected string fTodayButtonImageUrl="";
    protected string fTodayButtonToolTip="Select today's date";
    protected FooterRowPlacement fSpecialButtonPlacement=FooterRowPlacement.None;
    protected string fSpecialCommandName="Special";
    protected string fSpecialButtonText="&nbsp;{0}&nbsp;";  // otherwise the text touches the edge of the button.
    protected string fSpecialButtonImageUrl="";  // Put a path to an image, and the text will be replaced with it.
    protected string fSpecialButtonToolTip="Select the {0} date";
    protected bool fClearCommandAllowedB=true;
    protected FooterRowPlacement fClearButtonPlacement=FooterRowPlacement.None;
    protected string fClearCommandName="Clear";
    protected string fClearButtonText="&nbsp;{0}&nbsp;";  // otherwise the text touches the edge of the button.
    protected string fClearButtonImageUrl="";
    protected string fClearButtonToolTip="{0} the selection";
    protected FooterRowPlacement fShowSelectionButtonPlacement=FooterRowPlacement.None;
    protected string fShowSelectionCommandName="Show";
    protected string fShowSelectionButtonText="&nbsp;{0}&nbsp;";  // otherwise the text touches the edge of the button.
    protected string fShowSelectionButtonImageUrl="";
    protected string fShowSelectionButtonToolTip="Show the selected date";
    protected FooterRowPlacement fApplyButtonPlacement=FooterRowPlacement.None;
    protected string fApplyCommandName="Apply";
    protected string fApplyButtonText="&nbsp;{0}&nbsp;";  // otherwise the text touches the edge of the button.
    protected string fApplyButtonImageUrl="";
    protected string fApplyButtonToolTip="{0} the selected date";
    protected FooterRowPlacement fCurrentDatePlacement=FooterRowPlacement.None;
    protected string fCurrentDateCellWidth="";
    protected DateFormat fCurrentDateFormat=DateFormat.Abbreviated;
    protected string fFooterButtonCSSClass="CSCFooterButton";
    protected string fFooterButtonPressedCSSClass="CSCFooterButtonPressed";
    protected string fFooterCSSClass="CSCFooterTable";
    protected string fCurrentDateCSSClass="CSCFooterCurrentDate";
    protected string fFooterButtonInset="3px";
    protected string fFooterRowHeight="";  // applies to all rows in the footer
    protected VerticalAlign fFooterVerticalAlign=VerticalAlign.Middle;
    #endregion
    protected string fFooterButtonCellWidth="";    // only applies to the Footer Button Type, do not confuse with the other button cell width values.
    protected string fFooterText="";
    protected string fFooterTextCSSClass="";  // If left blank, uses the same CSS class as the control itself.
    protected HorizontalAlign fFooterTextHorizontalAlign = HorizontalAlign.Center;

    #region Footer Behavior
    protected string fTodayCommandKeys="T";
    protected string fClearCommandKeys="DELETE";
    protected string fShowSelectionCommandKeys="SPACE";
    protected string fApplyCommandKeys="ENTER";
    private string fSpecialCommandKeys="S";
    #endregion

    #region WeekNumbers
    protected bool fShowWeekNumbersB = false;
    protected string fWeekNumberCssClass = "CSCWeekNumberColumn";
    protected string fWeekNumberColTitle = "";
    protected HorizontalAlign fWeekNumberHorizontalAlign = HorizontalAlign.Right;
    #endregion

    #region Context Menu
    protected string fKeyToolTipTemplate="{1}(Keyboard shortcut: {0})";
    #endregion

    protected string fOnSelectionChanged="";

    #region AllChangesNotify
    protected AllChangesNotify fAllChangesNotify = AllChangesNotify.Auto;
    #endregion

    #region MonthYearPicker
    /// <summary>
    ///  Whether the whole thing is enabled, turning it to false allows you to disable this entire feature.
    /// </summary>
    protected bool fEnableMonthYearPickerB = true;
    protected bool fEnableContextMenuB=true;
    protected string fMYPCommandName = "Month Year Picker";
    protected string fMYPButtonToolTip = "{0}";
    protected string fMYPCommandKeys = "M";
    #endregion

    protected bool fFasterClientB = true;
    protected short fTabIndex = 0;

    protected string fSpecialDatesControlID = "";


    /// <summary>
    /// Determines whether month view changes post back.
    /// </summary>
    protected bool fAutoPostBackOnMonthViewChangeB=false;
    /// <summary>
    /// Determines whether the day selection changes the post page. Origiates on a click of a day cell or by Special, Today, Clear, Show/Hide, Apply Commands.
    /// Week number clicks don't trigger a postback, since it applies to the entire week, not one single day.
    /// </summary>
    protected bool fAutoPostBackOnSelectionChangeB=false;
    /// <summary>
    /// Used with AutoPostBackOnSelectionChange and AllChangesNotify. Since more than one of those can fire, we want to make sure we only fire the
    /// event once, if both are true.
    /// </summary>
    protected bool fFiredOnDateChangedB=false;

    #endregion
    #region Data Members
    #region Controls
    /// <summary>
    /// These label fields start null. Nothing in CreateChildControls assigns them.
    /// </summary>
    protected Label fHeaderYearLabel=null;
    protected Label fHeaderMonthLabel=null;
    protected Label fCurrentDateLabel=null;
    protected GarlaNia.CS_MenuControls.CS_Menu fContextMenu=null;

    protected PopupMonthYearPickerForCS_Calendar fPopupMonthYearPicker=null;
    #endregion
    protected bool fFieldChangedB=false;
    /// <summary>
    /// Contains all the attributes & styles wanting to be written into the toplevel element.
    /// </summary>
    protected ArrayList fCustomAttributes=null;
    /// <summary>
    /// -1 means no month or year has been recorded. IgnorePostBack resets both fields to this
    /// value.
    /// </summary>
    protected short fLastMonthViewed=-1;
    protected short fLastYearViewed=-1;
    /// <summary>
    /// Starts as true. It is recomputed at the end of CreateChildControls from the browser
    /// capabilities.
    /// </summary>
    protected bool fSupportsKeyCommandsB=true;  // assume true
    /// <summary>
    /// Read only in CreateChildControls. A call to IgnorePostBack after child controls have been
    /// created does not stop the postback read already done there.
    /// </summary>
    protected bool fIgnorePostBack = false;
    #endregion
    #region Methods
    /// <summary>
    /// Call to prevent it from looking for changes in its hidden fields, which inhibits it from detecting a month change
    /// or day select.
    /// </summary>
    public virtual void IgnorePostBack() {
      // Clearing the last-viewed month and year and setting fIgnorePostBack has to happen before
      // CreateChildControls runs. Otherwise the hidden fields have already been read and
      // OnDateChanged may already have fired.
      fLastMonthViewed=-1;
      fLastYearViewed=-1;
      fIgnorePostBack=true;
    }

    /// <summary>
    /// The order of the Controls.Add calls below fixes the render order: header container, day
    /// header table, week rows table, footer container, and then the hidden fields. The base class
    /// builds its own children first.
    /// </summary>
    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      // The container starts invisible and without view state, so its layout is rebuilt on every
      // request. Setup code must make it visible for it to render.
      fHeaderContainer = new Table();
      fHeaderContainer.ID = this.ID + "_HeaderContainer";
      fHeaderContainer.EnableViewState = false;
      fHeaderContainer.Visible=false;
      fHeaderContainer.CellPadding = 0;
      fHeaderContainer.CellSpacing = 0;
      fHeaderContainer.Width = new Unit("100%");
      this.Controls.Add(fHeaderContainer);
      // Each call adds a hidden row holding a hidden nested table with the given ID suffix. The
      // three returned tables are later filled by the header setup.
      fHeaderTable1 = CreateHeaderOrFooterRow(fHeaderContainer, "_Header1");
      fHeaderTable2 = CreateHeaderOrFooterRow(fHeaderContainer, "_Header2");
      fHeaderTable3 = CreateHeaderOrFooterRow(fHeaderContainer, "_Header3");

      #region Create the Day Header
      fDayHeaderTable = new Table();
      fDayHeaderTable.EnableViewState=false;
      this.Controls.Add(fDayHeaderTable);
      fDayHeaderTable.ID = this.ID + "_DayHeader";
      fDayHeader = new TableRow();
      fDayHeader.Visible=false;
      fDayHeaderTable.Rows.Add(fDayHeader);
      // Column zero of the day header is reserved for the week-number title and starts hidden. The
      // loop then adds seven day-name cells, for i = 0 through 6.
      TableCell wCell = new TableCell();  // extra column for Week numbers  
      wCell.Visible=false;
      fDayHeader.Cells.Add(wCell);
      for (int i=0; i<=6; i++) {
        wCell = new TableCell();
        fDayHeader.Cells.Add(wCell);
      }
      #endregion

      #region Create the Week Rows and Cells
      fWeekRowsTable = new Table();
      fWeekRowsTable.EnableViewState = false;
      this.Controls.Add(fWeekRowsTable);
      fWeekRowsTable.ID = this.ID + "_WeekRows";
      // The grid has 6 rows of 7 cells, so the IDs run from ID_1 to ID_42 in reading order. For
      // example, row 2, cell 3 gets 2*7 + 3 + 1 = 18. Each row's leading week-number cell is
      // ID_WK0 through ID_WK5 and starts hidden.
      int wDayIndex=1;  // 1 thru 42 are the day numbers
      for (int row = 0; row <= 5; row++) {
        TableRow cdrTR = new TableRow();
        fWeekRowsTable.Rows.Add(cdrTR);
        wCell = new TableCell();  // for Week numbers
       cdrTR.Cells.Add(wCell);
        wCell.ID = this.ID + "_WK" + row.ToString();
        wCell.Visible=false;
        for (int cell = 0; cell <= 6; cell++) {
          TableCell cdrTD = new TableCell();
          cdrTR.Cells.Add(cdrTD);
          cdrTD.ID = this.ID +"_" + wDayIndex.ToString();
          cdrTD.Controls.Add (new LiteralControl("99")); // must have a control for it to include it in the iteration.
          wDayIndex++;
        }
      }
      #endregion

      #region Create the Footer Controls
      fFooterContainer = new Table();
      fFooterContainer.ID = this.ID + "_FooterContainer";
      fFooterContainer.EnableViewState = false;
      fFooterContainer.Visible=false;
      fFooterContainer.CellPadding = 0;
      fFooterContainer.CellSpacing = 0;
      fFooterContainer.Width = new Unit("100%");
      this.Controls.Add(fFooterContainer);
      fFooterTable1 = CreateHeaderOrFooterRow(fFooterContainer, "_Footer1");
      fFooterTable2 = CreateHeaderOrFooterRow(fFooterContainer, "_Footer2");
      fFooterTable3 = CreateHeaderOrFooterRow(fFooterContainer, "_Footer3");

      #endregion

      #region Create hidden fields that keep track of the calendar's internal values, independently from the TB.
      // The three hidden fields carry the calendar's own day, month and year, separately from any
      // text box. GetSelectionOnPostBack reads them by UniqueID, and the month is posted
      // zero-based.
      fDayField = new HtmlInputHidden();
      fDayField.ID = this.ID + "_Day";
      this.Controls.Add(fDayField);
      fMonthField = new HtmlInputHidden();
      fMonthField.ID = this.ID + "_Month";
      this.Controls.Add(fMonthField);
      fYearField = new HtmlInputHidden();
      fYearField.ID = this.ID + "_Year";
      this.Controls.Add(fYearField);
      #endregion

      // Context is tested before Page is touched. The posted selection is read only on a postback,
      // from a browser that runs the client calendar, and when IgnorePostBack was not called.
      // Reading here means xSelectedDate is restored before event handlers and OnPreRender run.
      if (Context!=null && Page.IsPostBack && fTrueBrowser.xSupportsCalendarB && !fIgnorePostBack) {
        GetSelectionOnPostBack();
      } 
     
      CreateContextMenu();

      // When markup declared no picker, one is created with the same _MYP ID. This guarantees that
      // OnPreRender can set fPopupMonthYearPicker.xLicensing.
      if (fPopupMonthYearPicker==null) {
        fPopupMonthYearPicker = new PopupMonthYearPickerForCS_Calendar(this);
        fPopupMonthYearPicker.ID = this.ID +"_MYP" ;
      }
      
      // Keyboard commands need client calendar support and event attachment. They also need either
      // tables that can take focus or a parent that is a PopupCalendar.
      fSupportsKeyCommandsB =   fTrueBrowser.xSupportsCalendarB && fTrueBrowser.xSupportsAttachEventOrAddEventListenerB &&
        (fTrueBrowser.xSupportsFocusOnTableB || this.Parent is PopupCalendar);
    }
    /// <summary>
    /// A missing day field or a day of "0" means no selection, which gives MinValue. Otherwise the
    /// three form strings become a date. The posted month is zero-based, so "0" becomes month 1 and
    /// "11" becomes month 12. Non-numeric text makes Convert.ToInt32 throw FormatException, and an
    /// impossible combination makes the DateTime constructor throw ArgumentOutOfRangeException.
    /// </summary>
    protected virtual void GetSelectionOnPostBack(){
      DateTime wPostDate;
      string wDay=Page.Request.Form [fDayField.UniqueID];
      if (wDay!=null && wDay!="0") {
        string wYearS=Page.Request.Form [fYearField.UniqueID];
        string wMonthS=Page.Request.Form [fMonthField.UniqueID];
        wPostDate=new DateTime ( Convert.ToInt32(wYearS),
          Convert.ToInt32(wMonthS)+1, 
          Convert.ToInt32(wDay));
      } else {
        wPostDate=DateTime.MinValue;
      }
      // Nothing happens when the posted date equals the current selection. On a change, the setter
      // receives the new value. The event fires only if it has handlers and fFiredOnDateChangedB
      // has not been set in this request, and the flag is set before the call.
      if (wPostDate!=xSelectedDate) {
        xSelectedDate=wPostDate;  // it will track any changes done to the control there
        if (fChangedHandler!=null && !fFiredOnDateChangedB) {
          fFiredOnDateChangedB=true;
          fChangedHandler(this, EventArgs.Empty);
        }
      }
    }
    /// <summary>
    /// Creates a table row with an embedded table used for header or footer rows.
    /// </summary>
    /// <param name="pContainer">the outer table that will contain the row</param>
    /// <param name="pIDName">the suffix for the ID that appends it to the end of this control's ID.</param>
    /// <returns></returns>
    protected virtual Table CreateHeaderOrFooterRow (Table pContainer, string pIDName) {
      // Builds a row, then a cell, then a table, and returns the inner table so the caller can
      // fill it. The row and the table both start invisible, so the setup code must show both. The
      // table's ID is this control's ID plus pIDName, and it has no view state.
      TableRow wTR = new TableRow();
      wTR.Visible=false;
      pContainer.Rows.Add(wTR);
      TableCell wCell = new TableCell();
      wTR.Cells.Add(wCell);
      Table wTable = new Table();
      wTable.EnableViewState = false;
      wCell.Controls.Add(wTable);
      wTable.Visible=false;
      wTable.ID = this.ID + pIDName;
      wTable.Width = new Unit("100%");
      return wTable;
    }

    /// <summary>
    /// Outside design mode, the license is checked first and its value is copied to the context
    /// menu and the picker. Both are dereferenced here, so CreateChildControls, which creates the
    /// picker and calls CreateContextMenu, must have run.
    /// </summary>
    override protected void OnPreRender(EventArgs e) {
      if (!fInDesignModeB) {
        ControlLicensing.CheckLicense (fLicensing, this);
        fContextMenu.xLicensing = this.xLicensing;
        fPopupMonthYearPicker.xLicensing = this.xLicensing;
      }
      // The ID check comes after licensing. Child IDs such as ID_1 or ID_Day are built from this
      // ID.
      if (!fInDesignModeB && ID==null)
        throw new Exception("Please assign the ID property to this CS_Calendar control.");
   
      base.OnPreRender (e);
      
      if (!fInDesignModeB) {
        // The control throws here when view state is turned off. Script registration follows only
        // after that check passes.
        if (!EnableViewState) throw new InvalidOperationException("CS_Calendar requires EnableViewState = true on itself and controls that own it.");
        SetupClientSideScripting();

        // The alignment chosen depends on whether the detected browser handles a DIV as a good
        // container: centred if so, left otherwise.
        if (fTrueBrowser.xDIVGoodContainerB) {
          HorizontalAlign = HorizontalAlign.Center;
        } else {
          HorizontalAlign = HorizontalAlign.Left;
        }
      }

      // The header, day header, week rows, footer and context menu are set up in this order. The
      // font, colour and width pass-through below runs after all of them.
      SetupHeader();

      SetupDayHeader();

      SetupWeekRows();

      SetupFooter();

      SetupContextMenu();

      // FontInfo.MergeWith copies only the font properties a table has not set itself. Any font a
      // setup step placed on an inner table therefore wins over the control's font.
      fWeekRowsTable.Font.MergeWith(this.Font);
      fDayHeaderTable.Font.MergeWith(this.Font);
      fHeaderTable1.Font.MergeWith(this.Font);
      fHeaderTable2.Font.MergeWith(this.Font);
      fHeaderTable3.Font.MergeWith(this.Font);
      fFooterTable1.Font.MergeWith(this.Font);
      fFooterTable2.Font.MergeWith(this.Font);
      fFooterTable3.Font.MergeWith(this.Font);
      fHeaderContainer.Font.MergeWith(this.Font);
      fFooterContainer.Font.MergeWith(this.Font);

      // Unlike the font, ForeColor is assigned outright, and only when the control has one. This
      // replaces whatever colour the setup steps gave the inner tables.
      if (!(this.ForeColor.IsEmpty)) {
        fWeekRowsTable.ForeColor=this.ForeColor;
        fDayHeaderTable.ForeColor=this.ForeColor;
        fHeaderTable1.ForeColor=this.ForeColor;
        fHeaderTable2.ForeColor=this.ForeColor;
        fHeaderTable3.ForeColor=this.ForeColor;
        fFooterTable1.ForeColor=this.ForeColor;
        fFooterTable2.ForeColor=this.ForeColor;
        fFooterTable3.ForeColor=this.ForeColor;
        fHeaderContainer.ForeColor=this.ForeColor;
        fFooterContainer.ForeColor=this.ForeColor;
      }
      // The control's width is passed to the inner tables. Browsers that ignore a style width on
      // tables also get a Width HTML attribute.
      if (!Width.IsEmpty) { // pass it thru to the tables
        fWeekRowsTable.Width = Width;
        fDayHeaderTable.Width = Width;
        fHeaderTable1.Width = Width;
        fHeaderTable2.Width = Width;
        fHeaderTable3.Width = Width;
        fFooterTable1.Width = Width;
        fFooterTable2.Width = Width;
        fFooterTable3.Width = Width;
        fHeaderContainer.Width = Width;
        fFooterContainer.Width = Width;
        // For example, the default width produces the string "165px". That string is written as a
        // Width attribute on the control and on all ten inner tables.
        if (!fTrueBrowser.xTABLESupportsStyleWidthB) {
          string wWidth = Width.ToString();
          this.Attributes["Width"] = wWidth;
          fWeekRowsTable.Attributes["Width"] = wWidth;
          fDayHeaderTable.Attributes["Width"] = wWidth;
          fHeaderTable1.Attributes["Width"] = wWidth;
          fHeaderTable2.Attributes["Width"] = wWidth;
          fHeaderTable3.Attributes["Width"] = wWidth;
          fFooterTable1.Attributes["Width"] = wWidth;
          fFooterTable2.Attributes["Width"] = wWidth;
          fFooterTable3.Attributes["Width"] = wWidth;
          fHeaderContainer.Attributes["Width"] = wWidth;
          fFooterContainer.Attributes["Width"] = wWidth;
        }
      } 
  
      // Runs after the width pass-through and before the month is filled in.
      SetupSelectionValues();

      if (!fInDesignModeB) {
        // The month grid is filled only when the calendar starts visible. The true argument is
        // passed on to FillInMonth unchanged.
        if (xInitiallyVisibleB) {
          FillInMonth(true);
        }
        // Control attributes are set up only for browsers that run the client calendar. Custom
        // attributes are written last, after all other rendering changes.
        if (fTrueBrowser.xSupportsCalendarB) {
          SetupControlAttributes();
        }
        CommonFunctions.WriteCustomAttributes(this, fCustomAttributes);
      }
    } // end OnPreRender

    /// <summary>
    /// The script framework and global script are registered for every browser. The calendar
    /// script, its startup call and the month and weekday name arrays are registered only when the
    /// browser supports the client calendar.
    /// </summary>
    protected virtual void SetupClientSideScripting(){
      // Make sure the framework is in place
      GarlaNia.RegisterScriptsClasses.RegisterScripts.PrepareControl(this);
      CommonFunctions.RegisterGlobalScriptFile(this.Page);
      if (fTrueBrowser.xSupportsCalendarB) {
        CommonFunctions.RegisterScriptFile(this.Page, "CSCalendar.js", "PBC_CSC_Scripts");
        if (xInitiallyVisibleB) {
          // The key "CSC_" plus ClientID allows one initialisation script per calendar instance.
          // The second argument of CSC_Initialize mirrors xInitiallyVisibleB.
          RegisterScripts.RegisterStartupScript (this.Page, "CSC_" + this.ClientID, 
            "CSC_Initialize('" + this.ClientID + "', true);", true);
        } else {
          RegisterScripts.RegisterStartupScript (this.Page, "CSC_" + this.ClientID, 
            "CSC_Initialize('" + this.ClientID + "', false);", true);
        }
      // The month and weekday names come from xDateTimeFormatInfo, so the client names follow the
      // same culture settings as the server.
      CommonFunctions.SetupMonthArrays(this.Page, xDateTimeFormatInfo);
      CommonFunctions.SetupWeekDayArrays(this.Page, xDateTimeFormatInfo);
      }
    }
    #endregion
  }
  
}
