namespace GarlaNia.ObviVia {
	using System;
  using System.Web;
  using System.ComponentModel;
  using System.Drawing;
  using System.Globalization;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
  using System.Web.UI.Design.WebControls;
  using GarlaNia.RegisterScriptsClasses;
  using GarlaNia.PopupBaseClasses;

	/// <summary>
  /// MonthYear Picker.
  /// </summary>
  /// <remarks>
  /// Renders a control which displays two grids, the month selection and the year selection.
  /// As the year selection changes, the months that are selectable also change.
  /// </remarks>
	[
	ToolboxData("<{0}:MonthYearPicker runat=server></{0}:MonthYearPicker>"),
  Designer(typeof(MonthYearPickerDesigner))
	]
	public class MonthYearPicker : PopupBasePanel, IPostBackEventHandler {

    //// declare Public Properties

    /// <summary>
    /// The serial number(s) associated with your licenses for this product.
    /// Leave blank for Trial and Development licenses. 
    /// </summary>
    /// <value>String - Default: ""</value>
    [Category("Default"),
    Description("The serial number(s) associated with your licenses for this product. Leave blank for Trial and Development licenses. See instructions for others.")
    ]
    public virtual string xLicensing {
      get { return fLicensing; }
      set { fLicensing = value; }
    }
    /// <summary>Value for The month that is selected on the calendar.</summary>
    /// <value>short - Default: 0</value>
    [
    Category("Data"),
    DefaultValue(typeof(short), "0"),
    MergableProperty(false),
    Description("The value for the month that is selected on the calendar. 0 for no selection.")
    ]
    public short xMonth {
      get {
        // let control make sure the selected month and year are correct.
        EnsureChildControls();
        return fMonth; }
      set { fMonth = value; }
    }
    /// <summary>Value for the Year that is selected on the calendar.</summary>
    /// <value>short - Default: 0</value>
    [
    Category("Data"),
    DefaultValue(typeof(short), "0"),
    MergableProperty(false),
    Description("The value for the Year that is selected on the calendar. 0 for no selection.")
    ]
    public short xYear {
      get {
        // let control make sure the selected month and year are correct.
        EnsureChildControls();
        return fYear; }
      set { fYear = value; }
    }
		/// <summary>Cell number within the years columns which displays the currently
		/// selected year when its first assigned.</summary>
		/// <remarks>Default 5.</remarks>
		[
      Category("Data"),
      DefaultValue(typeof(short), "5"),
      Description("The cell number within the years columns which displays the currently selected year when the year is first assigned.")
		]
		public short xInitialYearOffset {
			get {return fInitialYearOffset;}
			set {fInitialYearOffset = value;}
		}
    /// <summary>The minimum date allowed.</summary>
    [
      Category("Data"),
      DefaultValue(typeof(DateTime), ""),
      Description("The minimum date allowed.")
    ]
    public DateTime xMinDate {
      get { return fMinDate; }
      set { fMinDate = value; }
    }
    /// <summary>The maximum date allowed.</summary>
    [
      Category("Data"),
      DefaultValue(typeof(DateTime), ""),
      Description("The maximum date allowed.")
    ]
    public DateTime xMaxDate {
      get { return fMaxDate; }
      set { fMaxDate = value; }
    }

    [
     Category("Month Selection Table"),
     DefaultValue("MYPMonthCell"),
     NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the cells of the month area.")
    ]
    public string xMonthCellsCSSClass {
      get { return fMonthCellsCSSClass; }
      // Trim throws on null, so assigning null throws a NullReferenceException. Use "" to clear.
      set { fMonthCellsCSSClass = value.Trim(); }
    }
    [
     Category("Month Selection Table"),
     DefaultValue("MYPSelectedMonthCell"),
     NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the selected cell of the month area.")
    ]
    public string xSelectedMonthCellsCSSClass {
      get { return fSelectedMonthCellsCSSClass; }
      set { fSelectedMonthCellsCSSClass = value.Trim(); }
    }
    [
     Category("Month Selection Table"),
     DefaultValue("MYPMonthTable"),
     NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the entire month area.")
    ]
    public string xMonthTableCSSClass {
      get { return fMonthTableCSSClass; }
      set { fMonthTableCSSClass = value.Trim(); }
    }
    [
     Category("Appearance"),
     DefaultValue(typeof(Color), ""),
     NotifyParentProperty(true),
     Description("The color for the cell border when the mouse passes over a month or year cell.")
    ]
    public Color xMouseOverBorderColor {
      get { return fMouseOverBorderColor; }
      set { fMouseOverBorderColor = value; }
    }
    [
     Category("Appearance"),
     DefaultValue(typeof(Color), ""),
     NotifyParentProperty(true),
     Description("The color for the text font when the mouse passes over a month or year cell.")
    ]
    public Color xMouseOverFontColor {
      get { return fMouseOverFontColor; }
      set { fMouseOverFontColor = value; }
    }

    [
      Category("Year Selection Table"),
      DefaultValue("MYPYearCell"),
      NotifyParentProperty(true),
      Description("A Cascading Style Sheet name that is applied to the cells of the Year area.")
    ]
    public string xYearCellsCSSClass {
      get { return fYearCellsCSSClass; }
      set { fYearCellsCSSClass = value.Trim(); }
    }
    [
      Category("Year Selection Table"),
      DefaultValue("MYPSelectedYearCell"),
      NotifyParentProperty(true),
      Description("A Cascading Style Sheet name that is applied to the selected cell in the Year area.")
    ]
    public string xSelectedYearCellsCSSClass {
      get { return fSelectedYearCellsCSSClass; }
      set { fSelectedYearCellsCSSClass = value.Trim(); }
    }
    [
     Category("Year Selection Table"),
     DefaultValue("MYPYearTable"),
     NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the entire Year area.")
    ]
    public string xYearTableCSSClass {
      get { return fYearTableCSSClass; }
      set { fYearTableCSSClass = value.Trim(); }
    }

    [
     Category("Appearance"),
     DefaultValue("MYPOutOfRangeCell"),
     NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the cells of the month and year areas that are out of range when using xMinDate and xMaxDate.")
    ]
    public string xOutOfRangeCellsCSSClass {
      get { return fOutOfRangeCellsCSSClass; }
      set { fOutOfRangeCellsCSSClass = value.Trim(); }
    }

    [
     Category("Year Selection Table"),
     DefaultValue("/aspnet_client/ObviVia/Appearance/LeftCmdBlue.png"),
     NotifyParentProperty(true),
     Description("A Url to an image for the Previous Years Command. Overrides xPrevYearsButtonText.")
    ]
    public string xPrevYearsButtonImageUrl {
      get { return fPrevYearsButtonImageUrl; }
      set { fPrevYearsButtonImageUrl = value.Trim(); }
    }
    [
     Category("Year Selection Table"),
     DefaultValue("&lt;"),
     NotifyParentProperty(true),
     Description("The text shown for the Previous Years command.")
    ]
    public string xPrevYearsButtonText {
      get { return fPrevYearsButtonText; }
      set { fPrevYearsButtonText = value.Trim(); }
    }
    [
     Category("Year Selection Table"),
     DefaultValue("/aspnet_client/ObviVia/Appearance/RightCmdBlue.png"),
     NotifyParentProperty(true),
     Description("A Url to an image for the Next Years Command. Overrides xNextYearsButtonText.")
    ]
    public string xNextYearsButtonImageUrl {
      get { return fNextYearsButtonImageUrl; }
      set { fNextYearsButtonImageUrl = value.Trim(); }
    }
    [
     Category("Year Selection Table"),
     DefaultValue("&gt;"),
     NotifyParentProperty(true),
     Description("The text shown for the Next Years command.")
    ]
    public string xNextYearsButtonText {
      get { return fNextYearsButtonText; }
      set { fNextYearsButtonText = value.Trim(); }
    }

    [
      Category("Year Selection Table"),
      DefaultValue("MYPMoveYearsButtons"),
      NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the Previous and Next Years commands.")
    ]
    public string xMoveYearsButtonsCSSClass {
      get { return fMoveYearsButtonsCSSClass; }
      set { fMoveYearsButtonsCSSClass = value.Trim(); }
    }

    [
     Category("Year Selection Table"),
     DefaultValue("MYPMoveYearsButtonsPressed"),
     NotifyParentProperty(true),
     Description("A Cascading Style Sheet name that is applied to the Previous and Next Years commands when the mouse is down on them.")
    ]
    public string xMoveYearsButtonsPressedCSSClass {
      get { return fMoveYearsButtonsPressedCSSClass; }
      set { fMoveYearsButtonsPressedCSSClass = value.Trim(); }
    }
    [
     Category("Year Selection Table"),
     DefaultValue(typeof(short), "10"),
     NotifyParentProperty(true),
     Description("The number of years that change when the Previous Years and Next Years commands are used")
    ]
    public short xMoveYearsBy {
      get { return fMoveYearsBy; }
      set { fMoveYearsBy = value; }
    }

    [
      Category("Footer"),
      DefaultValue("OK"),
      NotifyParentProperty(true),
      Description("The label for the OK button shown on the bottom of popup mode.")
    ]
    public string xOKButtonText {
      get { return fOKButtonText; }
      set { fOKButtonText = value.Trim(); }
    }
    [
      Category("Footer"),
      DefaultValue("Cancel"),
      NotifyParentProperty(true),
       Description("The label for the Cancel button shown on the bottom of popup mode.")
    ]
    public string xCancelButtonText {
      get { return fCancelButtonText; }
      set { fCancelButtonText = value.Trim(); }
    }
    [
      Category("Footer"),
      DefaultValue(HorizontalAlign.Right),
      NotifyParentProperty(true),
      Description("Determines how the OK and Cancel buttons are positioned in the footer of the MonthYearPicker when it is in a popup.")
    ]
    public HorizontalAlign xButtonsHorizontalAlign {
      get { return fButtonsHorizontalAlign; }
      set { fButtonsHorizontalAlign = value; }
    }    
    /// <summary>Allows you to override the current culture's used to display the month
    /// and year names.</summary>
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public DateTimeFormatInfo xDateTimeFormatInfo {
      get {
        if ( fDateTimeFormatInfo == null ) {
          // The culture is captured on first read and cached, so changing the thread culture
          // afterwards has no effect.
          fDateTimeFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
        }
        return fDateTimeFormatInfo;
      }
      set { fDateTimeFormatInfo = value; }
    }

    /// <summary>Determines if the year selection table is to the left or right of the
    /// month selection table.</summary>
    [  
    Category("Year Selection Table"),
    DefaultValue(YearTablePosition.Auto),
    Description("Determines if the year table is to the left or right of the month table."),
    NotifyParentProperty(true)
    ]
    public YearTablePosition xYearTablePosition {
      get { return fYearTablePosition; }
      set { fYearTablePosition = value; }
    }

    /// <summary>Determines the javascript that is called when the selection changes. This
    /// is a client side event.</summary>
    [
      Category("Behavior"),
      DefaultValue(""),
      MergableProperty(false),
      NotifyParentProperty(true),
      Description("A string representing client side javascript that is called when the selection changes on the client side.")
    ]
    public string xOnSelectionChanged {
      get { return fOnSelectionChanged; }
      set { fOnSelectionChanged = value.Trim(); }
    }
    /// <summary>Determines when selection changes call the xOnSelectionChange event.</summary>
    [
      Category("Behavior"),
      DefaultValue(false),
      NotifyParentProperty(true),
      Description("Determines when selection changes call the xOnSelectionChange event.")
    ]
    public bool xAllChangesNotifyB {
      get { return fAllChangesNotifyB; }
      set { fAllChangesNotifyB = value; }
    }

    /// <summary>OnDateChanged event fires when a date has been changed.</summary>
    [
     Category("Data"),
     Description("Fires on post back when xMonth or xYear has changed.")
    ]
    public event EventHandler OnDateChanged;

    /// <summary>Indicates whether client scripting is supported.</summary>
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public bool xSupportsClientScriptingB {
      get { return fSupportsClientScriptingB; } }
    
    //// declare Protected Fields
    /// <summary>The serial number(s) of the licenses.</summary>
    protected string fLicensing="";
    protected short fMonth = 0;
    protected short fYear = 0;
		protected short fInitialYearOffset =5;
    protected DateTime fMinDate = DateTime.MinValue;
    /// <summary>
    /// MinValue is the marker for no limit, for both the minimum and the maximum.
    /// </summary>
    protected DateTime fMaxDate = DateTime.MinValue;

 		protected string fMonthCellsCSSClass = "MYPMonthCell";
    protected string fSelectedMonthCellsCSSClass = "MYPSelectedMonthCell";
    protected string fMonthTableCSSClass = "MYPMonthTable";
    protected Color fMouseOverBorderColor = Color.Empty;
    protected Color fMouseOverFontColor = Color.Empty;
    protected string fYearCellsCSSClass = "MYPYearCell";
    protected string fSelectedYearCellsCSSClass = "MYPSelectedYearCell";
    protected string fYearTableCSSClass = "MYPYearTable";
    protected string fOutOfRangeCellsCSSClass = "MYPOutOfRangeCell";
    protected string fPrevYearsButtonImageUrl = "/aspnet_client/ObviVia/Appearance/LeftCmdBlue.png";
    protected string fPrevYearsButtonText = "&lt;";
    protected string fNextYearsButtonImageUrl = "/aspnet_client/ObviVia/Appearance/RightCmdBlue.png";
    protected string fNextYearsButtonText = "&gt;";
    protected string fMoveYearsButtonsCSSClass = "MYPMoveYearsButtons";
    protected string fMoveYearsButtonsPressedCSSClass = "MYPMoveYearsButtonsPressed";
    protected short fMoveYearsBy = 10;
    protected string fOKButtonText = "OK";
    protected string fCancelButtonText = "Cancel";
    protected HorizontalAlign fButtonsHorizontalAlign = HorizontalAlign.Right;
    protected DateTimeFormatInfo fDateTimeFormatInfo = null;
    protected YearTablePosition fYearTablePosition = YearTablePosition.Auto;
    protected string fOnSelectionChanged = "";
    protected bool fAllChangesNotifyB = false;
    private bool fSupportsClientScriptingB = false;

    //// declare Private Internal fields

    protected Table fOuterTable=null;
		protected Table fMonthTable=null;
		protected Table fYearTable=null;

    protected HtmlInputHidden fMonthField = null;
    protected HtmlInputHidden fYearField = null;
    /// <summary>
    /// -1 marks that the year grid's start has not been computed yet.
    /// </summary>
    protected short fLastYearStart = -1;

    /// <summary>Constructor</summary>
    public MonthYearPicker() {
      CssClass = "MYPMonthYearPicker";
      Width = new Unit("115px");
      EnableViewState = true;
    }

    /// <summary>Ensure the control tree is set.</summary>
    protected override void CreateChildControls() {
      base.CreateChildControls();

			//// Instantiate all the tables
			fOuterTable = new Table();
			// The tables are rebuilt on every request in OnPreRender, so they carry no view state.
			// The selection lives in this control's own view state.
			fOuterTable.EnableViewState = false;
			Controls.Add(fOuterTable);

			fOuterTable.CellSpacing = 2;
			// Child IDs are derived from ID, so an ID is required. OnPreRender throws when it is
			// missing.
			fOuterTable.ID = this.ID + "_OuterTable";

      fMonthField = new HtmlInputHidden();
      fMonthField.ID = this.ID +"_Month";
      Controls.Add(fMonthField);
      fMonthField.EnableViewState = false;
      fYearField = new HtmlInputHidden();
      fYearField.ID = this.ID +"_Year";
      Controls.Add(fYearField);
      fYearField.EnableViewState = false;

      // if compiling on the web site, we gathered the selection accurately.
      // But Designers and VS (runtime embedded in source) will process
      // and change the selection. They will have validation in setter properties.
      if (!fInDesignModeB && Context != null &&
         Page.IsPostBack && fTrueBrowser.xSupportsMonthYearPickerB &&
         xInitiallyVisibleB ) {
        GetSelectionOnPostBack();
      }
    }

    /// <summary>If the MonthYearPicker sends back a new selection, we need to
    /// recognize this and report it.
    /// </summary>
    protected virtual void GetSelectionOnPostBack() {
      short wOriginYear = fYear;
      short wOriginMonth = fMonth;

      // read the html form posted fields
      if ( Page.Request.Form[fYearField.UniqueID] != null &&
           Page.Request.Form[fYearField.UniqueID] != "0" ) {
        // Convert.ToInt16 throws on non-numeric or out of range form values.
        xYear = Convert.ToInt16( Page.Request.Form[fYearField.UniqueID] );
      }
      if ( Page.Request.Form[fMonthField.UniqueID] != null &&
           Page.Request.Form[fMonthField.UniqueID] != "0" ) {
        xMonth = Convert.ToInt16( Page.Request.Form[fMonthField.UniqueID] );
      }

      // Fire off the selection change event, only if its changed.
      if ( OnDateChanged != null ) {
        // The event fires once, even if both month and year changed.
        if ( fYear != wOriginYear || fMonth != wOriginMonth)
          OnDateChanged(this, EventArgs.Empty);
      }

    }

    /// <summary>Prepares the content of the control for rendering.</summary>
    protected override void OnPreRender(EventArgs e) {
      if ( !fInDesignModeB )
        ControlLicensing.CheckLicense(fLicensing, this);

      // confirm this component has a valid ID assigned to it.
      if (!fInDesignModeB && ID == null)
        throw new Exception( "Please assign the ID property to this MonthYearPicker control.");

      base.OnPreRender(e);
			if (!fInDesignModeB) {
				RegisterScripts.PrepareControl(this);
				CommonFunctions.RegisterGlobalScriptFile( Page );
        if (fTrueBrowser.xSupportsMonthYearPickerB) {
          CommonFunctions.RegisterScriptFile( Page, "CSMonthPicker.js", "PBC_MP_Scripts");
          RegisterScripts.RegisterStartupScript(Page, "MYP_" + ClientID,
           "MYP_Initialize('" + ClientID + "');",
           true);
        }
			}

			//// Set the outer table up
			fOuterTable.BackColor = BackColor;
			fOuterTable.Font.MergeWith(Font);
			fOuterTable.ForeColor = ForeColor;

			// add the one row
			var wOuterTableRow = new TableRow();
			fOuterTable.Rows.Add(wOuterTableRow);

			// add the left cell, which holds the month table unless the years go on the left
			var wLeftCell = new TableCell();
			wOuterTableRow.Cells.Add(wLeftCell);
			fMonthTable = new Table();
			fMonthTable.CellSpacing = 1;
			wLeftCell.VerticalAlign = VerticalAlign.Top;
			fMonthTable.ID = this.ID + "_MonthTable";

			// add the right cell
			var wRightCell = new TableCell();
			wOuterTableRow.Cells.Add(wRightCell);
			fYearTable = new Table();
			fYearTable.CellSpacing = 1;
			fYearTable.ID = this.ID + "_YearTable";
			wRightCell.VerticalAlign = VerticalAlign.Top;

			// switch order of the cells, based on position
			YearTablePosition wPosition = xYearTablePosition;
			// Auto follows the culture: if 'M' comes before 'y' in LongDatePattern, years go to
			// the right. IndexOf returns -1 when a letter is missing, which changes the
			// comparison.
			if ( wPosition == YearTablePosition.Auto ) {
				// if the xDateTimeFormatInfo.LongDatePattern has Y first, we put
				// the Year on the left.
				int wYearPos = xDateTimeFormatInfo.LongDatePattern.IndexOf("y");
				int wMonthPos = xDateTimeFormatInfo.LongDatePattern.IndexOf("M");
				if (wMonthPos < wYearPos )
					wPosition = YearTablePosition.Right;
				else
					wPosition = YearTablePosition.Left;
			}
			if ( wPosition == YearTablePosition.Right) {
				wLeftCell.Controls.Add(fMonthTable);
				wRightCell.Controls.Add(fYearTable);
			} else {
				wLeftCell.Controls.Add(fYearTable);
				wRightCell.Controls.Add(fMonthTable);
			}

			fMonthTable.Font.MergeWith(Font);
			fMonthTable.BackColor = BackColor;
			fMonthTable.ForeColor = ForeColor;
			fMonthTable.CssClass = xMonthTableCSSClass;

      // The selected cell IDs returned here are needed later by SetupControlAttributes, so the
      // tables must be built first.
      string wID = SetupMonthTable();

      string wYearID = SetupYearTable();

      // This runs after SetupYearTable because it reads fLastYearStart, which that method sets,
      // and appends a row to the year table.
      SetupMovementCommands();

      // add a row to hold the ok and cancel buttons when the control is
      // used as a popup
      if (!xInitiallyVisibleB && fTrueBrowser.xSupportsMonthYearPickerB ) {
        TableRow wOuterTableRow2 = new TableRow();
        fOuterTable.Rows.Add(wOuterTableRow2);
        TableCell wButtonsCell = new TableCell();
        wButtonsCell.ColumnSpan = 2;
        wOuterTableRow2.Cells.Add(wButtonsCell);
        wButtonsCell.HorizontalAlign = xButtonsHorizontalAlign;

        SetupOKCancelCommands( wButtonsCell, "JavaScript: MYP_Apply('" +
                               ClientID  + "');",
                               "JavaScript: PDP_ClosePopup();");
      }
      

      // The hidden fields are refreshed with the server values on every render, so the client
      // script starts from the current selection.
      fMonthField.Value = fMonth.ToString();
      fYearField.Value = fYear.ToString();

      if (!fInDesignModeB)
        SetupControlAttributes(wID, wYearID);
    }

		/// <summary>Builds the cells with the month names for the grid.</summary>
    /// <returns>Client side ID of the selected cell</returns>
		protected virtual string SetupMonthTable() {
			string wID = "";
      string wMouseOverFontColor = CommonFunctions.GetWebColor( xMouseOverFontColor );
      string wMouseOverBorderColor = CommonFunctions.GetWebColor( xMouseOverBorderColor );
			// build 2 columns for 6 rows. Number the cells from 0..11 left to right.
			// then use modulus to match months.
			for (int wRowIndex = 0; wRowIndex < 6; wRowIndex++) {
				var wRow = new TableRow();
				fMonthTable.Rows.Add(wRow);
				for (int wColIndex = 0; wColIndex < 2; wColIndex++) {
					var wCell = new TableCell();
					wRow.Cells.Add(wCell);
					// Cells are numbered down the first column and then down the second: row 0
					// holds 0 and 6, row 5 holds 5 and 11. wMonthNum is zero based and indexes
					// AbbreviatedMonthNames directly, so the stored month (1..12) is wMonthNum +
					// 1.
					int wMonthNum = wRowIndex + wColIndex * 6; // February is #1
					wCell.ID = this.ID + "_MC_" + wMonthNum;

          bool wInRangeB = true;
          // Range checks only run once a year is chosen; with fYear at 0 every month stays in
          // range.
          if ( fYear > 0 ) {
            if ( fMinDate != DateTime.MinValue ) {
              // With a minimum date, a month is selectable when the year is past the minimum year,
              // or it is the same year and the month is at or after the minimum month. Example:
              // min 2010-03, year 2010, wMonthNum 1 gives month 2, which is out of range.
              wInRangeB = fYear > fMinDate.Year || 
                          (fYear == fMinDate.Year && (wMonthNum +1 >= fMinDate.Month));
            }
            if (wInRangeB && fMaxDate != DateTime.MinValue ) {
              wInRangeB = fYear < fMaxDate.Year ||
                          (fYear == fMaxDate.Year && (wMonthNum + 1 <= fMaxDate.Month));
            }
          }
          // Script-capable browsers get plain text, and the client script handles clicks. Older
          // browsers get a postback hyperlink carrying "M" plus the zero-based number, and out of
          // range cells get no link at all.
          if (fTrueBrowser.xSupportsMonthYearPickerB || !wInRangeB ) {
						var wLC = new LiteralControl(xDateTimeFormatInfo.AbbreviatedMonthNames[wMonthNum]);
						wCell.Controls.Add(wLC);
					} else {
						var wHC = new HyperLink();
						wHC.Text = xDateTimeFormatInfo.AbbreviatedMonthNames[wMonthNum];
						wHC.NavigateUrl = Page.GetPostBackClientHyperlink(this, "M" + wMonthNum);
						wHC.Style["text-decoration"] = "none";
						wCell.Controls.Add(wHC);
					}
          if ( !wInRangeB ) {
            wCell.CssClass = fOutOfRangeCellsCSSClass;
            // An empty CSS class falls back to an inline gray font so out of range cells still
            // look different.
            if ( wCell.CssClass == "" )
              wCell.ForeColor = Color.Gray;
          } else if (fMonth > 0 && (wMonthNum + 1) == fMonth ) {
						wCell.CssClass = fSelectedMonthCellsCSSClass;
						if (wCell.CssClass == "")
              wCell.BackColor = Color.Gold;
						// Only the cell matching fMonth is reported back. It becomes the MSelCId
						// attribute, which tells the client script where the current selection is.
						wID = wCell.ClientID; // return to the caller.
					} else
						wCell.CssClass = fMonthCellsCSSClass;
          if ( !fInDesignModeB && fTrueBrowser.xSupportsMonthYearPickerB ) {
            wCell.Attributes["onmouseover"] = "JavaScript: MYP_OnMouseOver('" +
                                              wCell.ClientID + "','" +
                                              wMouseOverFontColor + "','" +
                                              wMouseOverBorderColor + "')";
            wCell.Attributes["onmouseout"] = "JavaScript: MYP_OnMouseOut('" +
                                             wCell.ClientID + "');";
            wCell.Attributes["onclick"] = "JavaScript: MYP_MonthOnClick('" +
                                             this.ClientID + "','" +
                                             wCell.ClientID + "');";
            // The client script reads the 1-based month and the lower-case "true" or "false" range
            // flag from these attributes.
            wCell.Attributes["MonthNumber"] = Convert.ToString(wMonthNum + 1);
            wCell.Attributes["InRange"] =  wInRangeB.ToString().ToLower();
          }
				}
			}
			return wID;
		}
		/// <summary>Builds the cells with the years for the grid.</summary>
    /// <returns>Client side ID of the selected cell</returns>
		protected virtual string SetupYearTable() {
      bool wIE51PlusMacB = fTrueBrowser.xIEB && fTrueBrowser.xMacB && fTrueBrowser.xVersion.CompareTo(new System.Version(5,1)) >= 0;
			string wID = "";
      string wMouseOverFontColor = CommonFunctions.GetWebColor( xMouseOverFontColor );
      string wMouseOverBorderColor = CommonFunctions.GetWebColor( xMouseOverBorderColor );

      fYearTable.Font.MergeWith(Font);
      fYearTable.BackColor = BackColor;
      fYearTable.ForeColor = ForeColor;
      fYearTable.CssClass = xYearTableCSSClass;
      // determine top left year
      short wYear = 0;
      // Script-capable browsers always recompute the top-left year. Postback-only browsers keep
      // fLastYearStart from view state so paging survives postbacks, and compute it fresh only on
      // first use (-1). Example: fYear 2020 with offset 5 gives 2015 in the first cell.
      if (fTrueBrowser.xSupportsMonthYearPickerB || fLastYearStart == -1 ) {
        if ( fYear != 0 ) {
				  wYear = (short) ( fYear - xInitialYearOffset);
        } else {
				  wYear = (short) ( System.DateTime.Today.Year - xInitialYearOffset);
        }

        fLastYearStart = wYear;
      } else {
        wYear = fLastYearStart;
      }

			for (int wRowIndex = 0; wRowIndex < 5; wRowIndex++) {
				var wRow = new TableRow();
				fYearTable.Rows.Add(wRow);
				for (int wColIndex = 0; wColIndex < 2; wColIndex ++) {
					var wCell = new TableCell();
					wRow.Cells.Add(wCell);
					// Ten cells in two columns of five: row 0 holds offsets 0 and 5, so years run
					// down the first column, then down the second.
					int wNum = wRowIndex + wColIndex * 5;
					int wLabelNum = wYear + wNum;
					wCell.ID= this.ID + "_YC_" + wNum;
          // This needs no MinValue test, because DateTime.MinValue has year 1 and every year shown
          // passes. The maximum does need the test, since MinValue means no limit.
          bool wInRangeB = wLabelNum >= fMinDate.Year;
          if ( wInRangeB && fMaxDate != DateTime.MinValue ) {
            wInRangeB = wLabelNum <= fMaxDate.Year;
          }

					if (fTrueBrowser.xSupportsMonthYearPickerB || !wInRangeB) {
						var wLC = new LiteralControl(wLabelNum.ToString());
						wCell.Controls.Add(wLC);
					} else {
						var wHC = new HyperLink();
						wHC.Text = wLabelNum.ToString();
						// The postback argument is "Y" plus the full year, and RaisePostBackEvent
						// parses it back.
						wHC.NavigateUrl = Page.GetPostBackClientHyperlink(this, "Y" + wLabelNum.ToString());
						wHC.Style["text-decoration"] = "none";
						wCell.Controls.Add(wHC);
          }
          if (!wInRangeB ) {
            wCell.CssClass = fOutOfRangeCellsCSSClass;
            if (wCell.CssClass == "")
              wCell.ForeColor = Color.Gray;
          } else if (fYear > 0 && wLabelNum == fYear) {
						wCell.CssClass = fSelectedYearCellsCSSClass;
						if (wCell.CssClass == "")
              wCell.BackColor = Color.Gold;
						wID = wCell.ClientID; // return to the caller.
					} else
						wCell.CssClass = fYearCellsCSSClass;

          if ( !fInDesignModeB && fTrueBrowser.xSupportsMonthYearPickerB) {
            wCell.Attributes["onmouseover"] = "JavaScript: MYP_OnMouseOver('" +
                                              wCell.ClientID + "','" +
                                              wMouseOverFontColor + "','" +
                                              wMouseOverBorderColor + "')";
            wCell.Attributes["onmouseout"] = "JavaScript: MYP_OnMouseOut('" +
                                              wCell.ClientID + "');";
            wCell.Attributes["onclick"] = "JavaScript: MYP_YearOnClick('" +
                                             this.ClientID + "','" +
                                             wCell.ClientID + "');";
            wCell.Attributes["InRange"] = wInRangeB.ToString().ToLower();
            wCell.Attributes["Year"] = wLabelNum.ToString();
          }
				}
        // For IE 5.1 and later on Mac, an extra empty cell is added to every row.
        if ( wIE51PlusMacB ) {
          TableCell wCell3 = new TableCell();
          wRow.Cells.Add(wCell3);
        }
			}
			return wID;
    }

    /// <summary>Builds up command buttons for moving the years</summary>
    protected virtual void SetupMovementCommands() {
      TableRow wOuterRow = new TableRow();
      fYearTable.Rows.Add(wOuterRow);

      TableCell wCell = new TableCell();
      wOuterRow.Cells.Add(wCell);
      this.ApplyCommandProperties ( wCell, xMoveYearsButtonsCSSClass, 
                                    xMoveYearsButtonsPressedCSSClass, "",
                                    xPrevYearsButtonText, 
                                    xPrevYearsButtonImageUrl, "",
                                    "_PrevYears", HorizontalAlign.Center,
                                    "JavaScript: MYP_FillInYearTable('" + 
                                    this.ClientID + "', -" + xMoveYearsBy.ToString() + ");");
      if (!fTrueBrowser.xSupportsMonthYearPickerB && xMinDate != DateTime.MinValue ) {
        // Hides the Previous link once the minimum year is at or before the first year shown, so
        // paging back would only show out of range years. Controls[0] is the HyperLink that
        // ApplyCommandProperties adds.
        if (xMinDate.Year >= fLastYearStart) {
          wCell.Controls[0].Visible = false;
        }
      }

      wCell = new TableCell();
      wOuterRow.Cells.Add(wCell);
      this.ApplyCommandProperties ( wCell, xMoveYearsButtonsCSSClass, 
                                    xMoveYearsButtonsPressedCSSClass, "",
                                    xNextYearsButtonText, 
                                    xNextYearsButtonImageUrl, "",
                                    "_NextYears", HorizontalAlign.Center,
                                    "JavaScript: MYP_FillInYearTable('" + 
                                    this.ClientID + "', " + xMoveYearsBy.ToString() + ");");
      
      if (!fTrueBrowser.xSupportsMonthYearPickerB && xMaxDate != DateTime.MinValue ) {
        // The grid shows fLastYearStart through fLastYearStart + 9, so this hides Next when the
        // maximum year falls within the visible block.
        if (xMaxDate.Year < (fLastYearStart + 10)) {
          wCell.Controls[0].Visible = false;
        }
      }
    }

    /// <summary>Builds up command buttons for ok and cancel</summary>
    /// <param name="pCell">The cell to include the OK and Cancel inside. </param>
    /// <param name="pOnOKScript">Javascript code for OK button</param>
    /// <param name="pOnCancelScript">Javascript code for Cancel button</param>
    protected virtual void SetupOKCancelCommands ( TableCell pCell, string pOnOKScript, string pOnCancelScript ) {
      HtmlInputButton wOK = new HtmlInputButton("button");
      wOK.Value = xOKButtonText;
      wOK.Attributes["onclick"] = pOnOKScript;
      wOK.Style["font-size"] = "8pt";
      wOK.Style["height"] = "20px";
      wOK.ID = this.ID + "_OK";
      pCell.Controls.Add(wOK);
      pCell.Controls.Add ( new LiteralControl("&nbsp;"));

      HtmlInputButton wCancel = new HtmlInputButton("button");
      wCancel.Value = xCancelButtonText;
      wCancel.Attributes["onclick"] = pOnCancelScript;
      wCancel.Style["font-size"] = "8pt";
      wCancel.Style["height"] = "20px";
      wCancel.ID = this.ID + "_Cancel";
      pCell.Controls.Add(wCancel);
    }

    /// <summary>Builds up Text and Image commands. Used for Year Move commands.</summary>
    /// <param name="pCSSClass">When not using an Image, the CSSClass to apply to the control .</param>
    /// <param name="pPressedCSSClass">When using an Image, the CSSClass to apply when an Image Pressed event is captured.</param>
    /// <param name="pCommandName">CommandName property.</param>
    /// <param name="pButtonText">The text to display"..</param>
    /// <param name="pImageUrl">The URL to the image to use.</param>
    /// <param name="pToolTip">The text to use for a tooltip. Use {0} to replace with the value of pCommandName.</param>
		/// <param name="pIDName">Suffix for the ID of the control, appended to the MonthYearPicker ID.</param>
		/// <param name="pOnClickScript">On a Client Side click event, this is the Javascript that is executed.</param>
		/// <param name="pHorizontalAlign">Determines how the control in the cell is justified.</param>
    /// <param name="pCmdCell">The cell to add this command to.</param>
    protected virtual void ApplyCommandProperties(TableCell pCmdCell, string pCSSClass, 
			                                            string pPressedCSSClass,
                                                  string pCommandName, string pButtonText,
                                                  string pImageUrl, string pToolTip,
                                                  string pIDName, HorizontalAlign pHorizontalAlign, string pOnClickScript) {
			if (pCmdCell != null) {
				System.Web.UI.WebControls.Image wCmd = null;
				pCmdCell.HorizontalAlign = pHorizontalAlign;
        pImageUrl = CommonFunctions.ValidateImageUrl(pImageUrl, fTrueBrowser);
        if (!fTrueBrowser.xSupportsMonthYearPickerB) {
					var wLC = new HyperLink();
					wLC.ID = this.ID + pIDName;
					// For postback-only browsers, text is HTML-decoded before use, so the default
					// "&lt;" shows as "<". The script path uses it without decoding. Both are
					// passed through string.Format, so a literal brace in the text would throw.
					if (pImageUrl == "") {
						wLC.Text = string.Format(Page.Server.HtmlDecode(pButtonText), pCommandName);
					} else {
						wLC.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pImageUrl);
						wLC.Text = string.Format(pToolTip, pCommandName);
					}
					pCmdCell.Controls.Add(wLC);
					wLC.NavigateUrl = Page.GetPostBackClientHyperlink(this, pIDName);
					wLC.Style["text-decoration"] = "none";
					pCmdCell.CssClass = pCSSClass;
					// The whole cell posts back, not just the link, so clicking its padding also
					// pages.
					pCmdCell.Attributes["onclick"] = Page.GetPostBackEventReference(this, pIDName);
          if ( fTrueBrowser.xSupportsGetElementByIdB )
            CommonFunctions.SetupButtonPress( pCmdCell.Attributes, "", pCSSClass, pPressedCSSClass, pImageUrl );
					// This returns early, so the script-based image and text branches below only
					// serve script-capable browsers.
					return;
				}

				if (pImageUrl != "") {
					wCmd = new System.Web.UI.WebControls.Image();
					wCmd.EnableViewState = false;
					// Image Events
					// Keyboarding is not supported by graphic IMG because it does not
					// have a tabIndex property nor an href property. Also, we are rendering
					// it as an IMG tag instead of input tag with a type of image.
					wCmd.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pImageUrl);
					pCmdCell.ToolTip = string.Format(pToolTip, pCommandName);
					wCmd.CssClass = pCSSClass;
					pCmdCell.Controls.Add(wCmd);
					wCmd.ID = this.ID + pIDName;
					if (!fInDesignModeB) {
						wCmd.Attributes["onclick"] = pOnClickScript;
            CommonFunctions.SetupButtonPress( wCmd.Attributes, wCmd.ClientID, pCSSClass, pPressedCSSClass, pImageUrl );
          }
				} else {
					// Button Events
					pCmdCell.Controls.Add( new LiteralControl( 
                                  string.Format(pButtonText, pCommandName)));
					pCmdCell.CssClass = pCSSClass;
					pCmdCell.ToolTip = string.Format(pToolTip, pCommandName);
					pCmdCell.ID = this.ID + pIDName;
					if (!fInDesignModeB) {
            pCmdCell.Attributes["onclick"] = pOnClickScript;
            CommonFunctions.SetupButtonPress( pCmdCell.Attributes, "", pCSSClass, pPressedCSSClass, pImageUrl );
          }
        }
			}
		}

    /// <summary>Used for non-JavaScript environments. When hyperlinks are used for the commands</summary>
    public void RaisePostBackEvent(string pEventArgument) {
      bool wPostedB = false;
			switch (pEventArgument) {
				case "_NextYears":
          // fLastYearStart moves 10 more years, but check against range so it doesn't go off the end.
          fLastYearStart = (short) (fLastYearStart + 10);
          if ( xMaxDate != DateTime.MinValue) {
            short wMonth = fMonth;
            if (wMonth == 0) wMonth = 1;
            // When no month is chosen, January stands in so a date can be built for comparison
            // with the limit. If the result passes xMaxDate, the block is clamped to start at the
            // maximum year.
            DateTime wMax = new DateTime(fLastYearStart, wMonth,1 );
            if ( wMax > xMaxDate ) {
              fLastYearStart = (short) xMaxDate.Year;
            }
          }
          // Paging always counts as a change, so OnDateChanged fires even when the year is the
          // same.
          fYear = fLastYearStart; 
          wPostedB = true;
          break;
				case "_PrevYears":
          // fLastyearStart moves back 10 more years, but check against range so it doesn't go off the beginning
          fLastYearStart = (short) (fLastYearStart - 10);
          if ( xMinDate != DateTime.MinValue) {
            short wMonth = fMonth;
            if (wMonth == 0) wMonth = 1;
            // Mirrors the Next case: if paging back goes before xMinDate, the block start is
            // clamped to the minimum year.
            DateTime wMin = new DateTime(fLastYearStart, wMonth,1 );
            if ( wMin < xMinDate ) {
              fLastYearStart = (short) xMinDate.Year;
            }
          }
          fYear = fLastYearStart; 
          wPostedB = true;
          break;
				default:
          if (pEventArgument.StartsWith("Y") ) {
            short wOrigin = fYear;
            fYear = Convert.ToInt16(pEventArgument.Substring(1, pEventArgument.Length -1));
            // Clicking the already selected year or month raises no event.
            wPostedB = fYear != wOrigin;
          } else if (pEventArgument.StartsWith("M") ) {
            short wOrigin = fMonth;
            // Convert.ToInt16 throws FormatException on a non-numeric argument.
            fMonth = Convert.ToInt16(pEventArgument.Substring(1, pEventArgument.Length -1));
            // the posted value is zero based while we store 1..12, so add 1.
            fMonth ++; 
            wPostedB = fMonth != wOrigin;
          }
          break;
			}

      if ( wPostedB && OnDateChanged != null )
        OnDateChanged(this, EventArgs.Empty);
    }

    #region Default Properties

    /// <summary>Change default CssClass.</summary>
    [DefaultValue("MYPMonthYearPicker")]
    public override string CssClass {
      get { return base.CssClass; }
      set { base.CssClass = value; }
    }

    /// <summary>Change default Width.</summary>
    [DefaultValue(typeof(Unit), "115px"),
    NotifyParentProperty(true)]
    public override Unit Width {
      get { return base.Width; }
      set { 
        base.Width = value; }
    }
    /// <summary>EnableViewState must be true for the control to work.</summary>
    [DefaultValue(true),
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool EnableViewState {
      get { return base.EnableViewState; }
      set { 
        // View state holds the month, year, paging start and date limits. Turning it off would
        // lose them across postbacks, so false is rejected.
        if (!value) throw new ArgumentException("MonthYearPicker requires EnableViewState to be true.");
        base.EnableViewState = true;
      }
    }
    #endregion

    #region MonthYear State

    /// <summary>Enables loading of ViewState, which restores all Month and Year property values 
    /// to the control. </summary>
    /// <param name="savedState">Saved viewstate info</param>
    protected override void LoadViewState(object savedState) {
      if (savedState != null) {
        // Load State from the array of objects that was saved 
        // with SaveViewState.
        object[] myState = (object[])savedState;
        // Slot order must match SaveViewState: 0 base, 1 month, 2 year, 3 paging start, 4 min
        // date, 5 max date.
        if (myState[0] != null) 
          base.LoadViewState(myState[0]);
        if (myState[1] != null) 
          fMonth = (Int16) myState[1];
        if (myState[2] != null) 
          fYear = (Int16) myState[2];
        if (myState[3] != null) 
          fLastYearStart = (Int16) myState[3];
        if (myState[4] != null) 
          xMinDate = (DateTime) myState[4];
        if (myState[5] != null) 
          xMaxDate = (DateTime) myState[5];
      }    
    }

    /// <summary>Saves any state that was modified after the TrackViewState event occurred.</summary>
    /// <returns>Object which contains information of current state.</returns>
    protected override object SaveViewState() {
      // First load state from the base class and save the result 
      // into an object.
      object baseState = base.SaveViewState();

      const int stateArraySize = 6;
      object[] myState = new object[stateArraySize];
      myState[0] = baseState;
      myState[1] = fMonth;
      myState[2] = fYear;
      myState[3] = fLastYearStart;
      // DateTime.MinValue is saved as is and still means no limit after reload.
      myState[4] = xMinDate;
      myState[5] = xMaxDate;

      // Return the state array.
      return myState;
    }


    #endregion

    #region Override Styles

    /// <summary>Overwrites styles to have the general look of the passed values.</summary>
    /// <param name="pClearStyleNames">Clear out any existing style class names in controls</param>
    /// <param name="pOuterFontName">Override font name for the outer control table</param>
    /// <param name="pOuterFontSize">Override font size for the outer control table</param>
    /// <param name="pOuterBorderColor">Set outer border color with 1pt width and Solid style.</param>
    public virtual void OverrideStyles(bool pClearStyleNames,
                               string pOuterFontName, 
                               string pOuterFontSize,
                               Color pOuterBorderColor ) {
      EnsureChildControls();
      if (pClearStyleNames) {
        this.CssClass = "";
        xMonthCellsCSSClass = "";
        xMonthTableCSSClass = "";
	      xMoveYearsButtonsCSSClass = "";
	      xMoveYearsButtonsPressedCSSClass = "";
        xOutOfRangeCellsCSSClass ="";
        xSelectedMonthCellsCSSClass ="";
        xSelectedYearCellsCSSClass="";
        xYearCellsCSSClass = "";
        xYearTableCSSClass = "";
				// Once the class names are cleared, the inline fallbacks take over, such as gray
				// for out of range and gold for the selection. A white background keeps them
				// readable.
				if (BackColor.IsEmpty) BackColor = Color.White;
     }

      if (pOuterFontName != "")
        Font.Names = pOuterFontName.Split(',');
      if (pOuterFontSize != "")
        Font.Size = new FontUnit(pOuterFontSize);
      if (!pOuterBorderColor.IsEmpty) {
        BorderColor = pOuterBorderColor;
        BorderWidth = new Unit("1pt");
        BorderStyle = BorderStyle.Solid;
        // This also sets the HTML border attribute for browsers that ignore the CSS border.
        Attributes["Border"] = "1";
      }

    }

    #endregion

    #region SetupControlAttributes

    /// <summary>
    /// Only used for script compiling version.
    /// Instructs the control to render the design time html.
    /// </summary>
    public void RenderAtDesignTime() {
      // Both calls must see design mode, so the flag is reset in finally even if rendering throws.
      fInDesignModeB = true;
      try {
        CreateChildControls ();
        // need to simulate OnPreRender
        OnPreRender(EventArgs.Empty);
      } finally {
        fInDesignModeB = false;
      }
    }
    /// <summary>Called in OnPreRender for all compile modes. Assigns parameters to
    /// the control's Attributes collection.</summary>
    /// <param name="pSelectedMonthId">ClientID of the cell for the selected month</param>
    /// <param name="pSelectedYearId">ClientID of the cell for the selected year</param>
    protected virtual void SetupControlAttributes(string pSelectedMonthId, string pSelectedYearId ) {
      Attributes["MCSS"] = xMonthCellsCSSClass;
      Attributes["SelMCSS"] = xSelectedMonthCellsCSSClass;
      Attributes["YCSS"] = xYearCellsCSSClass;
      Attributes["SelYCSS"] = xSelectedYearCellsCSSClass;
      Attributes["InitYO"] = xInitialYearOffset.ToString();

      Attributes["OORCSS"] = xOutOfRangeCellsCSSClass;
      Attributes["MSelCId"] = pSelectedMonthId;
      Attributes["YSelCId"] = pSelectedYearId;
      Attributes["MYBy"] = xMoveYearsBy.ToString();
      if ( fOnSelectionChanged != "" )
        Attributes["OnSelChg"] = "JavaScript: " + fOnSelectionChanged;
      // The client script expects lower-case "true" or "false", not .NET's "True".
      Attributes["AChgN"] = xAllChangesNotifyB.ToString().ToLower();

      // Create Min and Max date strings (no time)
      if ( xMinDate != DateTime.MinValue ) {
        Attributes["MinMonth"] = xMinDate.Month.ToString();
        Attributes["MinYear"] = xMinDate.Year.ToString();
      } else {
        // "0" tells the client script there is no limit, matching MinValue on the server.
        Attributes["MinMonth"] = "0";
        Attributes["MinYear"] = "0";
      }
      if ( xMaxDate != DateTime.MinValue ) {
        Attributes["MaxMonth"] = xMaxDate.Month.ToString();
        Attributes["MaxYear"] = xMaxDate.Year.ToString();
      } else {
        Attributes["MaxMonth"] = "0";
        Attributes["MaxYear"] = "0";
      }
    }
    #endregion
  }

}
