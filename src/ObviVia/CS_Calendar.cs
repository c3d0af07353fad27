/*
 * Holds the configuration of a calendar web control that derives from a popup panel base class and
 * implements IPostBackEventHandler: the dates it works with, the control it updates, its CSS class
 * names, colors, alignment, spacing, arrow key modes and header layout. Nearly every property is a
 * get/set pair over a backing field. String setters other than xLicensing trim their input, and
 * xDayCellFormatting also turns double quotes into single quotes. DateTime.MinValue marks an empty
 * date: SetEmpty stores it, xIsEmpty tests for it, and xInitialMonthView switches
 * xInitialMonthViewMode only for other values. Reading xSelectedDate, and so xIsEmpty, first
 * forces child control creation. xDateTimeFormatInfo lazily falls back to the current culture and
 * is the format source that NormalizeDate passes on.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;


namespace GarlaNia.ObviVia {
	[ToolboxData("<{0}:CS_Calendar runat=server></{0}:CS_Calendar>")]
    [ParseChildren(false)]
    [PersistChildren(false)]
    [Designer(typeof(CS_CalendarDesigner))]
    [ControlBuilder(typeof(CS_CalendarControlBuilder))]
	public partial class CS_Calendar : GarlaNia.PopupBaseClasses.PopupBasePanel, IPostBackEventHandler {
		private EventHandler fChangedHandler;
		private MonthViewChangedEventHandler fMonthViewChangedHandler;
		protected Table fWeekRowsTable;
		/// <summary>
		/// HtmlInputHidden renders as an input of type hidden, so the value each of these holds is
		/// posted with the form and can be read back on the next request.
		/// </summary>
		protected HtmlInputHidden fDayField;
		protected HtmlInputHidden fMonthField;
		protected HtmlInputHidden fYearField;
		protected TableRow fDayHeader;
		protected Table fDayHeaderTable;
		protected Table fHeaderTable1;
		protected Table fHeaderTable2;
		protected Table fHeaderTable3;
		protected Table fHeaderContainer;
		protected Table fFooterContainer;
		protected Table fFooterTable1;
		protected Table fFooterTable2;
		protected Table fFooterTable3;

		#region "attribute: xLicensing"
		/// <summary>
		/// Unlike the other string properties here, the setter stores the text untouched, so
		/// surrounding whitespace and null are kept as given. Being virtual, both accessors can be
		/// replaced by a subclass.
		/// </summary>
		[Category("Default")]
        [Description("The serial number(s) associated with your licenses for this product. Leave blank for Trial licenses. See instructions for others.")]
        public virtual string xLicensing {
			get {
				return fLicensing;
			}
			set {
				fLicensing = value;
			}
		}
		#endregion

		#region "Attribute: xControlToUpdateID"
		/// <summary>
		/// MergableProperty(false) keeps this property out of the designer's property grid when
		/// several controls are selected at once; NotifyParentProperty(true) reports edits to the
		/// parent property in the designer.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		[Category("Behavior")]
		[Description("A Control ID to a TextBox or Label that will be updated when the selection changes.")]
        [MergableProperty(false)]
		public string xControlToUpdateID {
			get {
				return fControlToUpdateID;
			}
			set {
                // Trim strips only surrounding whitespace, so " Label1 " is stored as "Label1". A
                // null assignment throws NullReferenceException from the Trim call rather than
                // clearing the ID.
                fControlToUpdateID = value.Trim();
			}
		}
		#endregion

		#region "Attribute: xControlToUpdateDateFormat"
		/// <summary>
		/// DefaultValue only guides the designer and markup serialization; it does not assign the
		/// field, so what an unset property returns comes from the backing field's own initial
		/// value. The same holds for every DefaultValue in this class.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(DateFormat.Short)]
		[Category("Behavior")]
		[Description("The format of the date assigned to xControlToUpdateID")]
		public DateFormat xControlToUpdateDateFormat {
			get {
				return fControlToUpdateDateFormat;
			}
			set {
				fControlToUpdateDateFormat = value;
			}
		}
		#endregion

		#region "Attribute: xSelectedDate"
		/// <summary>
		/// Specifies the highlighted date.
		/// </summary>
		/// <remarks>
		/// EnsureChildControls() is called before the value is returned.
		/// </remarks>
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(DateTime), "")]
        [Category("Data")]
        [Description("The selected date.")]
        [MergableProperty(false)]
        [Bindable(true)]
		public DateTime xSelectedDate {
			get {
				// EnsureChildControls runs CreateChildControls only while ChildControlsCreated is
				// false, so the first read builds the child controls and later reads just return
				// the field. The setter does not make this call, so assigning a date never
				// triggers child creation.
				EnsureChildControls();
				return fSelectedDate;
			}
			set {
				fSelectedDate = value;
			}
		}
		#endregion
		#region "method: SetEmpty"
		/// <summary>
		/// Makes the contol empty
		/// </summary>
		public void SetEmpty() {
			// Writes the field directly rather than through xSelectedDate, so emptying the control
			// does not force child creation. DateTime.MinValue is the one value xIsEmpty treats as
			// empty.
			fSelectedDate = DateTime.MinValue;
		}
		#endregion

		#region "attribute: xIsEmpty"
		/// <summary>
		/// Determines if the value to the control is empty
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool xIsEmpty {
			get {
				// Goes through the xSelectedDate getter, so checking emptiness also runs
				// EnsureChildControls. Only the exact MinValue counts: after SetEmpty this returns
				// true, while any other stored value, even a later time on that same first day,
				// returns false.
				return (xSelectedDate == DateTime.MinValue);
			}
		}
		#endregion

		#region "method: NormalizeDate"
		/// <summary>
		/// Normalizes a date using xDateTimeFormatInfo.
		/// </summary>
		/// <param name="pDate"></param>
		/// <returns>NormalizeDate DateTime</returns>
		public DateTime NormalizeDate(object pDate) {
			// Passes pDate unchanged together with xDateTimeFormatInfo, so when no format info was
			// assigned the current culture's DateTimeFormat is used. The conversion itself is done
			// by CommonFunctions.NormalizeDate.
			return CommonFunctions.NormalizeDate(pDate, xDateTimeFormatInfo);
		}
		#endregion

		#region "attribute: xInitialMonthViewMode"
		/// <summary>
		/// Determines what month is shown initially.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(InitialMonthViewMode.Selected)]
		[Category("Behavior")]
		[Description("Determines what month is shown initially.")]
		public InitialMonthViewMode xInitialMonthViewMode {
			get {
				// Returns whichever mode was assigned last, either directly here or implicitly by
				// the xInitialMonthView setter.
				return fInitialMonthViewMode;
			}
			set {
				// Assigning the mode after xInitialMonthView overrides the InitialMonthView mode
				// that setter chose, so whichever of the two is assigned last decides the mode.
				fInitialMonthViewMode = value;
			}
		}
		#endregion

		#region "attribute: xTodaysDate"
		/// <summary>
		/// Specifies a date for today if different than the system date.
		/// </summary>
		[DefaultValue(typeof(DateTime), ""), Category("Data")]
		[Description("The date for today. The user can use the Today command to instantly assign this value.")]
		public DateTime xTodaysDate {
			get {
				return fTodaysDate;
			}
			set {
				fTodaysDate = value;
			}
		}
		#endregion
        #region "Attribute: xInitialMonthView"
        [DefaultValue(typeof(DateTime), ""), Category("Behavior")]
        [Description(
            "Provides a date whose month and year are displayed initially. See also xInitialMonthViewMode."
        )]
        public DateTime xInitialMonthView {
            get {
                // Returns the stored date even when the mode was later changed away from
                // InitialMonthView, so a non-empty value here does not prove that this date drives
                // the initial month.
                return fInitialMonthView;
            }
            set {
                fInitialMonthView = value;
                // Any date other than DateTime.MinValue also sets the mode to InitialMonthView.
                // Assigning MinValue stores it but leaves the mode alone, so clearing this
                // property after a date was set keeps the mode at InitialMonthView.
                if (value != DateTime.MinValue) fInitialMonthViewMode = InitialMonthViewMode.InitialMonthView;
            }
        }
        #endregion

		#region "attribute: xSpecialDate"
		/// <summary>
		/// When assigned, this date is highlighted in the calendar.
		/// </summary>
		[DefaultValue(typeof(DateTime), ""), Category("Data")]
		[Description("A date for an event on the calendar. The user can use the Special command to instantly assign this value.")]
		public DateTime xSpecialDate {
			get {
				return fSpecialDate;
			}
			set {
				// Only one special date is held, so each assignment replaces the previous one.
				fSpecialDate = value;
			}
		}
		#endregion
		#region "attribute: xMinDate"
		/// <summary>
		/// Determines the lowest value the user can select.
		/// </summary>
		[DefaultValue(typeof(DateTime), ""), Category("Data")]
		[Description("Determines a minimum date allowed in the text box.")]
		public DateTime xMinDate {
			get {
				return fMinDate;
			}
			set {
				// Stored as given; this setter does not compare the value with xMaxDate or
				// xSelectedDate, so any ordering between them is not enforced here.
				fMinDate = value;
			}
		}
		#endregion
		#region "attribute: xMaxDate"
		/// <summary>
		/// Determines the Highest value the user can select.
		/// </summary>
		[DefaultValue(typeof(DateTime), ""), Category("Data")]
		[Description("Determines a maximum date allowed in the text box.")]
		public DateTime xMaxDate {
			get {
				return fMaxDate;
			}
			set {
				// Like xMinDate, stored without comparison to the other limits.
				fMaxDate = value;
			}
		}
		#endregion

		#region "attribute: xWeekRowsCSSClass"
        /// <summary>
        /// The setter trims, so " CSCWeekRowsTable " is stored without the spaces, and null throws
        /// from Trim. Every CSS class property below follows the same pattern.
        /// </summary>
        [DefaultValue("CSCWeekRowsTable")]
        [Description("A Cascading Style Sheet name that is applied to the rows that show the Day Header row and each week. ")]
        [NotifyParentProperty(true)]
        [Category("Week rows")]
		public string xWeekRowsCSSClass {
			get {
				return fWeekRowsCSSClass;
			}
			set {
                fWeekRowsCSSClass = value.Trim();
			}
		}
		#endregion
        #region "attribute: xHeaderCSSClass"
        [DefaultValue("CSCHeaderTable")]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied the header area which shows the month, year and movement commands.")]
        public string xHeaderCSSClass {
			get {
				return fHeaderCSSClass;
			}
			set {
                fHeaderCSSClass = value.Trim();
			}
		}
		#endregion
        #region "attribute: xHeaderRowsCSSClass"
        [DefaultValue("CSCHeaderRows")]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the rows contained within the header.")]
        public string xHeaderRowsCSSClass {
			get {
				return fHeaderRowsCSSClass;
			}
			set {
                fHeaderRowsCSSClass = value.Trim();
			}
		}
		#endregion
        #region "attribute: xDayHeaderCSSClass"
        /// <summary>
        /// This class applies to the Day Header as a whole, while xDayHeaderCellCSSClass below
        /// targets its individual cells.
        /// </summary>
        [DefaultValue("CSCDayHeader")]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to Day Header.")]
        public string xDayHeaderCSSClass {
			get {
				return fDayHeaderCSSClass;
			}
			set {
                fDayHeaderCSSClass = value.Trim();
			}
		}
		#endregion
        #region "attribute: xDayHeaderCellCSSClass"
        [DefaultValue("CSCDayHeaderCell")]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the cells of the Day Header.")]
        public string xDayHeaderCellCSSClass {
			get {
				return fDayHeaderCellCSSClass;
			}
			set {
                fDayHeaderCellCSSClass = value.Trim();
			}
		}
		#endregion
        #region "attribute: xDayCSSClass"
        [DefaultValue("CSCDay")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the cell for each day in the calendar. There are other style sheet properties which can override this.")]
        public string xDayCSSClass {
			get {
				return fDayCSSClass;
			}
			set {
                fDayCSSClass = value.Trim();
			}
		}
        #endregion
        #region "attribute: xWeekendBackground"
        /// <summary>
        /// Color is a struct, so this property has no null state; Color.Empty is the usual way to
        /// express no color, and its IsEmpty property tests for it.
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("The background color for weekend cells.")]
        public Color xWeekendBackground {
			get {
				return fWeekendBackground;
			}
			set {
				fWeekendBackground = value;
			}
		}
        #endregion
        #region "attribute: xWeekendBackgroundOnOtherMonthsB"
        /// <summary>
        /// These four flags narrow where xWeekendBackground is used. Their declared defaults
        /// differ: the selected-cell flag is the only one of the four that defaults to false.
        /// </summary>
        [DefaultValue(true)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if xWeekendBackground is applied to weekend cells that are in the Other Months.")]
        public bool xWeekendBackgroundOnOtherMonthsB {
			get {
				return fWeekendBackgroundOnOtherMonthsB;
			}
			set {
				fWeekendBackgroundOnOtherMonthsB = value;
			}
		}
        #endregion
        #region "attribute: xWeekendBackgroundOnSelectedCellB"
        [DefaultValue(false)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if xWeekendBackground is applied to the selected cell when it is on a weekend.")]
        public bool xWeekendBackgroundOnSelectedCellB {
			get {
				return fWeekendBackgroundOnSelectedCellB;
			}
			set {
				fWeekendBackgroundOnSelectedCellB = value;
			}
		}
        #endregion
        #region "attribute: xWeekendBackgroundOnTodayCellB"
        [DefaultValue(true)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if xWeekendBackground is applied to the Today cell when it is on a weekend.")]
        public bool xWeekendBackgroundOnTodayCellB {
			get {
				return fWeekendBackgroundOnTodayCellB;
			}
			set {
				fWeekendBackgroundOnTodayCellB = value;
			}
		}
        #endregion
        #region "attribute: xWeekendBackgroundOnSpecialCellB"
        [DefaultValue(true)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if xWeekendBackground is applied to the SpecialDate cell when it is on a weekend.")]
        public bool xWeekendBackgroundOnSpecialCellB {
			get {
				return fWeekendBackgroundOnSpecialCellB;
			}
			set {
				fWeekendBackgroundOnSpecialCellB = value;
			}
		}
        #endregion
        #region "attribute: xSelectedCSSClass"
        /// <summary>
        /// Trim removes only outer whitespace, so a value holding two class names such as
        /// "CSCSelectedDay Bold" keeps its inner space and both names survive.
        /// </summary>
        [DefaultValue("CSCSelectedDay")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the Day cell with the current selection. It overrides xDayCSSClass.")]
        public string xSelectedCSSClass {
			get {
				return fSelectedCSSClass;
			}
			set {
				fSelectedCSSClass = value.Trim();
			}
		}
		#endregion
		#region "attribute: xTodayCSSClass"
        [DefaultValue("CSCToday")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the Day cell for today's date. It overrides xDayCSSClass.")]
        public string xTodayCSSClass {
			get {
				return fTodayCSSClass;
			}
			set {
                fTodayCSSClass = value.Trim();
			}
		}
		#endregion
		#region "attribute: xSelectedTodayCSSClass"
        [DefaultValue("CSCSelectedToday")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the Day cell for today's date when it is also selected. It overrides xDayCSSClass and xTodayCSSClass.")]
        public string xSelectedTodayCSSClass {
			get {
				return fSelectedTodayCSSClass;
			}
			set {
				fSelectedTodayCSSClass = value.Trim();
			}
		}
		#endregion
		#region "attribute: xOtherMonthDayCSSClass"
        [DefaultValue("CSCOtherMonthDays")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the Day cell when it is not in the current month. It overrides xDayCSSClass and xTodayCSSClass.")]
        public string xOtherMonthDayCSSClass {
			get {
				return fOtherMonthDayCSSClass;
			}
			set {
				fOtherMonthDayCSSClass = value.Trim();
			}
		}
		#endregion
		#region "attribute: xSpecialCSSClass"
        [DefaultValue("CSCSpecialDay")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("A Cascading Style Sheet name that is applied to the Day cell for xSpecialDate. It overrides xDayCSSClass.")]
        public string xSpecialCSSClass {
			get {
				return fSpecialCSSClass;
			}
			set {
				fSpecialCSSClass = value.Trim();
			}
		}
		#endregion

        #region "attribute: xFocusBorderColor"
        [DefaultValue(typeof(Color), "")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("The color of a border around the WeeksRows area when the area has focus. (IE browsers only.)")]
        public Color xFocusBorderColor {
            get {
                return fFocusBorderColor;
            }
            set {
                fFocusBorderColor = value;
            }
        }
        #endregion
        #region "attribute: xDayCellBorderColor"
        /// <summary>
        /// The Color type converter turns the DefaultValue text "Gray" into the named color Gray
        /// for designer comparison and serialization.
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("The color of a border around each date cell in the current month")]
        public Color xDayCellBorderColor {
            get {
                return fDayCellBorderColor;
            }
            set {
                fDayCellBorderColor = value;
            }
        }
        #endregion
        #region "attribute: xOtherMonthDayCellBorderColor"
        /// <summary>
        /// Also defaults to Gray, so by default current-month and other-month cells share one
        /// border color until either property is changed.
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("The color of a border around each date cell in the previous or next month.")]
        public Color xOtherMonthDayCellBorderColor {
            get {
                return fOtherMonthDayCellBorderColor;
            }
            set {
                fOtherMonthDayCellBorderColor = value;
            }
        }
        #endregion
        #region "attribute: xDayCellBorderSides"
        /// <summary>
        /// Virtual, so a subclass may override how the border sides are stored or reported.
        /// </summary>
        [DefaultValue(DayCellBorderSides.Both)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if borders appear on the horizontal, vertical or both directions. Borders are only shown when xDayCellBorderColor or xOtherMonthDayCellBorderColor is used.")]
        public virtual DayCellBorderSides xDayCellBorderSides {
            get {
                return fDayCellBorderSides;
            }
            set {
                fDayCellBorderSides = value;
            }
        }
        #endregion

        #region "attribute: xMouseOverBorderColor"
        [DefaultValue(typeof(Color), "Blue")]
        [Category("Week rows"), NotifyParentProperty(true)]
        [Description("The color for the cell border when the mouse passes over a date cell.")]
        public Color xMouseOverBorderColor {
            get {
                return fMouseOverBorderColor;
            }
            set {
                fMouseOverBorderColor = value;
            }
        }
        #endregion
        #region "attribute: xMouseOverFontColor"
        [DefaultValue(typeof(Color), "Blue")]
        [Category("Week rows"), NotifyParentProperty(true)]
        [Description("The color for the text font when the mouse passes over a date cell.")]
        public Color xMouseOverFontColor {
            get {
                return fMouseOverFontColor;
            }
            set {
                fMouseOverFontColor = value;
            }
        }

        #endregion

        #region "attribute: xDayHorizontalAlign"
        [DefaultValue(HorizontalAlign.Right)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("The horizontal alignment for text within a day cell.")]
        public System.Web.UI.WebControls.HorizontalAlign xDayHorizontalAlign {
			get {
				return fDayHorizontalAlign;
			}
			set {
				fDayHorizontalAlign = value;
			}
		}
		#endregion
		#region "attribute: xDayVerticalAlign"
        [DefaultValue(VerticalAlign.Middle)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("The vertical alignment for text within a day cell.")]
        public System.Web.UI.WebControls.VerticalAlign xDayVerticalAlign {
			get {
				return fDayVerticalAlign;
			}
			set {
				fDayVerticalAlign = value;
			}
		}
		#endregion
		#region "attribute: xShowOtherMonthDaysB"
        [DefaultValue(true)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if days that are not in the current month are shown.")]
        public bool xShowOtherMonthDaysB {
			get {
				return fShowOtherMonthDaysB;
			}
			set {
				fShowOtherMonthDaysB = value;
			}
		}
		#endregion
		#region "attribute: xShowOtherMonthWeeksB"
        [DefaultValue(true)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines if a row that entirely contains the next months dates is shown.")]
        public bool xShowOtherMonthWeeksB {
			get {
				return fShowOtherMonthWeeksB;
			}
			set {
				fShowOtherMonthWeeksB = value;
			}
		}
        #endregion
        #region "attribute: xShowGridLinesB"
        /// <summary>
        /// Browsable(false) hides this from the designer's property grid, yet it stays a public
        /// property that markup and code can still set.
        /// </summary>
        [DefaultValue(false)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Adds the grid lines between cells of the calendar.")]
        [Browsable(false)]
        public bool xShowGridLinesB {
            get {
                return fShowGridLinesB;
            }
            set {
                fShowGridLinesB = value;
            }
        }
        #endregion
        #region "attribute: xWeekRowsCellPadding"
        /// <summary>
        /// A plain int with no range check, so a negative value is stored as given.
        /// </summary>
        [DefaultValue(2)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Assigns the cell padding to cells of the table that makes up the calendar.")]
        public int xWeekRowsCellPadding {
			get {
				return fWeekRowsCellPadding;
			}
			set {
				fWeekRowsCellPadding = value;
			}
		}
		#endregion
		#region "attribute: xWeekRowsCellSpacing"
        [DefaultValue(0)]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Assigns the cell spacing to cells of the table that makes up the calendar.")]
        public int xWeekRowsCellSpacing {
			get {
				return fWeekRowsCellSpacing;
			}
			set {
				fWeekRowsCellSpacing = value;
			}
		}
		#endregion
		#region "attribute: xWeekRowCellHeight"
        /// <summary>
        /// A string rather than a Unit, so text such as "20px" is stored after trimming without
        /// being parsed or validated here; null throws from Trim.
        /// </summary>
        [DefaultValue("")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Determines a minimum Height of any cell within a week row.")]
        public string xWeekRowCellHeight {
			get {
				return fWeekRowCellHeight;
			}
			set {
                fWeekRowCellHeight = value.Trim();
			}
		}
		#endregion
		#region "attribute: xDayCellFormatting"
		/// <summary>
		/// The content used to create the cells in the calendar
		/// </summary>
        [DefaultValue("")]
        [Category("Week rows")]
        [NotifyParentProperty(true)]
        [Description("Supply HTML to each day cell. If blank, only the date is shown. When assigned, the date is inserted in to the token {0}. This must contain valid HTML.")]
        public string xDayCellFormatting {
			get {
				return fDayCellFormatting;
			}
			set {
                // Trims first, then replaces every double quote with a single quote, so <span
                // class="x">{0}</span> is stored as <span class='x'>{0}</span>. A null assignment
                // throws from Trim before Replace runs.
                fDayCellFormatting = value.Trim().Replace("\"", "'");
			}
		}
		#endregion
		#region "attribute: xLeftRightArrowKeyMode"
        /// <summary>
        /// Left/right defaults to ChangeAtBorders while up/down defaults to StopAtBorders, so the
        /// two key axes start with different modes unless both are set explicitly.
        /// </summary>
        [DefaultValue(ArrowKeyMode.ChangeAtBorders)]
        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [Description("Determines if and how the left and right arrow keys operate when the calendar has focus.")]
        public ArrowKeyMode xLeftRightArrowKeyMode {
			get {
				return fLeftRightArrowKeyMode;
			}
			set {
				fLeftRightArrowKeyMode = value;
			}
		}
		#endregion
		#region "attribute: xUpDownArrowKeyMode"
        [DefaultValue(ArrowKeyMode.StopAtBorders)]
        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [Description("Determines if and how the up and down arrow keys operate when the calendar has focus.")]
        public ArrowKeyMode xUpDownArrowKeyMode {
            get {
                return fUpDownArrowKeyMode;
            }
            set {
                fUpDownArrowKeyMode = value;
            }
        }
        #endregion

        #region "attribute: xDayNameFormat"
        [DefaultValue(DayNameFormat.Short)]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("Determines the format of days of weeks shown in the Day Header.")]
        public DayNameFormat xDayNameFormat {
			get {
				return fDayNameFormat;
			}
			set {
				fDayNameFormat = value;
			}
		}
        #endregion
        #region "attribute: xShowDayHeaderB"
        [DefaultValue(true)]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("Determines whether the Day header, with days of weeks, is shown.")]
        public bool xShowDayHeaderB {
			get {
				return fShowDayHeaderB;
			}
			set {
				fShowDayHeaderB = value;
			}
		}
		#endregion
		#region "attribute: xDayHeaderCellPadding"
        /// <summary>
        /// Padding and spacing for the Day Header are kept apart from xWeekRowsCellPadding and
        /// xWeekRowsCellSpacing, and are likewise ints with no range check.
        /// </summary>
        [DefaultValue(2)]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("Assigns the cell padding to cells of the Day Header table.")]
        public int xDayHeaderCellPadding {
			get {
				return fDayHeaderCellPadding;
			}
			set {
				fDayHeaderCellPadding = value;
			}
		}
		#endregion
		#region "attribute: xDayHeaderCellSpacing"
        [DefaultValue(0)]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("Assigns the cell spacing to cells of the Day Header table.")]
        public int xDayHeaderCellSpacing {
			get {
				return fDayHeaderCellSpacing;
			}
			set {
				fDayHeaderCellSpacing = value;
			}
		}
		#endregion
		#region "attribute: xDayHeaderHeight"
        /// <summary>
        /// Free text like xWeekRowCellHeight: trimmed, stored as a string, never parsed here.
        /// </summary>
        [DefaultValue("")]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("Determines a minimum height of the Day Header.")]
        public string xDayHeaderHeight {
			get {
				return fDayHeaderHeight;
			}
			set {
                fDayHeaderHeight = value.Trim();
			}
		}
		#endregion
		#region "attribute: xDayHeaderHorizontalAlign"
        [DefaultValue(HorizontalAlign.Center)]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("The horizontal alignment for text within a cell of the Day Header.")]
        public System.Web.UI.WebControls.HorizontalAlign xDayHeaderHorizontalAlign {
			get {
				return fDayHeaderHorizontalAlign;
			}
			set {
				fDayHeaderHorizontalAlign = value;
			}
		}
		#endregion
		#region "attribute: xDayHeaderVerticalAlign"
        [DefaultValue(VerticalAlign.Middle)]
        [Category("Day header")]
        [NotifyParentProperty(true)]
        [Description("The vertical alignment for text within a cell of the Day Header.")]
        public System.Web.UI.WebControls.VerticalAlign xDayHeaderVerticalAlign {
			get {
				return fDayHeaderVerticalAlign;
			}
			set {
				fDayHeaderVerticalAlign = value;
			}
		}
		#endregion

		#region "attribute: xDateTimeFormatInfo"
		/// <summary>
		/// Hidden from the property grid and from designer serialization, so it is not persisted in
		/// markup and can only be assigned from code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Globalization.DateTimeFormatInfo xDateTimeFormatInfo {
			get {
				// Caches the current culture's DateTimeFormat on first read. If the thread culture
				// changes after that read, this still returns the first culture's format;
				// assigning null clears the cache, so the next read fetches CurrentCulture again.
				if (fDateTimeFormatInfo == null) {
					fDateTimeFormatInfo = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
				}
				return fDateTimeFormatInfo;
			}
			set {
				fDateTimeFormatInfo = value;
			}
		}
		#endregion

		#region "attribute: xFirstDayOfWeek"
        [DefaultValue(FirstDayOfWeek.Default)]
        [Category("Appearance")]
        [Description("Determines the day to display for the first day of the week.")]
        public FirstDayOfWeek xFirstDayOfWeek {
			get {
				return fFirstDayOfWeek;
			}
			set {
				fFirstDayOfWeek = value;
			}
		}
		#endregion

		#region "attribute: xShowHeaderB"
        [DefaultValue(true)]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("Determines if a header is shown. The header includes the month, year, and movement Buttons.")]
        public bool xShowHeaderB {
			get {
				return fShowHeaderB;
			}
			set {
				fShowHeaderB = value;
			}
		}
		#endregion
		#region "attribute: xAbbreviatedMonthsB"
        [DefaultValue(false)]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("Determines if the month is shown abbreviated or complete.")]
        public bool xAbbreviatedMonthsB {
			get {
				return fAbbreviatedMonthsB;
			}
			set {
				fAbbreviatedMonthsB = value;
			}
		}
		#endregion
		#region "attribute: xShowYear"
        [DefaultValue(ShowYear.NextToMonth)]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("Determines how the Year appears in the header of the calendar.")]
        public ShowYear xShowYear {
			get {
				return fShowYear;
			}
			set {
				fShowYear = value;
			}
		}
		#endregion
		#region "attribute: xIncrementalButtonHorzPlacement"
        /// <summary>
        /// The month buttons and the jump buttons share the HeaderButtonHorzPlacement type but not
        /// the default: Surround here, None for xJumpButtonHorzPlacement below.
        /// </summary>
        [DefaultValue(HeaderButtonHorzPlacement.Surround)]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("Adds and positions the Next Month and Previous Month Buttons in the header.")]
        public HeaderButtonHorzPlacement xIncrementalButtonHorzPlacement {
			get {
				return fIncrementalButtonHorzPlacement;
			}
			set {
				fIncrementalButtonHorzPlacement = value;
			}
		}
		#endregion

		#region "attribute: xIncrementalButtonVertPlacement"
        /// <summary>
        /// Vertical placement is held separately from the horizontal placement above, so changing
        /// one leaves the other as it was.
        /// </summary>
        [DefaultValue(HeaderButtonVertPlacement.NextToMonth)]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("Positions the Previous Month and Next Month Buttons in the header.")]
        public HeaderButtonVertPlacement xIncrementalButtonVertPlacement {
            get {
                return fIncrementalButtonVertPlacement;
            }
            set {
                fIncrementalButtonVertPlacement = value;
            }
        }
        #endregion
        #region "attribute: xJumpButtonHorzPlacement"
        [DefaultValue(HeaderButtonHorzPlacement.None)]
        [Category("Header")]
        [NotifyParentProperty(true)]
        [Description("Adds and positions the Jump Back and Jump Forward Buttons in the header. ")]
        public HeaderButtonHorzPlacement xJumpButtonHorzPlacement {
            get {
                return fJumpButtonHorzPlacement;
            }
            set {
                fJumpButtonHorzPlacement = value;
            }
        }
        #endregion
    }
}
