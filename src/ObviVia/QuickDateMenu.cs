//============================================================
//  Feature Summary
//     Popup a list of date ranges
//============================================================
using System;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.PopupBaseClasses;
using GarlaNia.RegisterScriptsClasses;
using GarlaNia.CS_MenuControls;

namespace GarlaNia.ObviVia {
    // EXAMPLE: A Control that works with the QuickDateMenu::
    // DISCUSSION: This shows how to create a control that sets up a Context Menu with
    // auto postback, the DateTextBox and prepare the menu's appearance.
	/// <summary>
	/// Renders a menu that allows the user to quickly change the date with the DateTextBox that it is assigned to.
	/// </summary>
    [ToolboxBitmap(typeof(CommonFunctions), "QuickDateMenu.bmp")]
    [DefaultProperty("xDateTextBoxControlID")] 
    [ToolboxData("<{0}:QuickDateMenu runat=server></{0}:QuickDateMenu>")]
    [ControlBuilderAttribute(typeof(QuickDateMenuControlBuilder))]
    [ParseChildren(false)]
    [PersistChildren(false)]
    public class QuickDateMenu : PopupBase, IPostBackEventHandler {
        //========================================================
        // PROPERTIES

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string xLicensing {
          get { return fLicensing; }
          set { fLicensing = value; }
        }

        protected override bool xSupportsLicensesB {
          get { return false; }
        }

        /// <summary>
        /// The list of date ranges to display in the menu.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Popup Menu")]
        [MergableProperty(false)]
        [Description("Holds a list of QuickDateItems. These are added to the menu in the order of this list.")]
        public virtual QuickDateList xItems { get { return fItems; } }
        protected QuickDateList fItems = new QuickDateList();

        ///<summary>Determines how to fill in the DateTextBoxes when the date is either DateTime.MinValue or
        /// DateTime.MaxValue</summary>
        [Category("Popup Menu")]
        [DefaultValue(true)]
        [Description("Determines how to fill in the DateTextBoxes when the date is either DateTime.MinValue or DateTime.MaxValue")]
        public bool xMinMaxDatesAreBlankB {
          get{ return fMinMaxDatesAreBlankB; }
          set{ fMinMaxDatesAreBlankB = value; }
        }
        protected bool fMinMaxDatesAreBlankB = true;

        /// <summary>
        /// The width of the context menu.
        /// </summary>
        [Category("Popup Menu")]
        [DefaultValue("150px")]
        public string xMenuWidth {
          get{ return fMenuWidth; }
          set{ fMenuWidth = value; }
        }
        protected string fMenuWidth = "150px";

        /// <summary>
        /// The background color of the context menu.
        /// </summary>
        [Category("Popup Menu")]
        [DefaultValue(typeof(Color), "White")]
        [Description("The background color of the context menu.")]
        public virtual Color xMenuBackColor {
          get { return fMenuBackColor; }
          set { fMenuBackColor = value; }
        }
        protected Color fMenuBackColor = Color.White;

        /// <summary>
        /// The border color of a context menu.
        /// </summary>
        [Category("Popup Menu")]
        [DefaultValue(typeof(Color), "LightGray")]
        [Description("The border color of a context menu.")]
        public virtual Color xMenuBorderColor {
          get { return fMenuBorderColor; }
          set { fMenuBorderColor = value; }
        }
        protected Color fMenuBorderColor = Color.LightGray;

        /// <summary>
        /// The background color of a context menu row that has the mouse over it.
        /// </summary>
        [Category("Popup Menu")]
        [DefaultValue(typeof(Color), "MediumBlue")]
        [Description("The background color of a context menu row that has the mouse over it.")]
        public virtual Color xMenuSelectedBackColor {
          get { return fMenuSelectedBackColor; }
          set { fMenuSelectedBackColor = value; }
        }
        protected Color fMenuSelectedBackColor = Color.MediumBlue;

        /// <summary>
        /// The text fore color of a command row that has the mouse over it.
        /// </summary>
        [Category("Popup Menu")]
        [DefaultValue(typeof(Color), "White")]
        [Description("The text fore color of a command row that has the mouse over it.")]
        public virtual Color xMenuSelectedForeColor {
          get { return fMenuSelectedForeColor; }
          set { fMenuSelectedForeColor = value; }
        }
        protected Color fMenuSelectedForeColor = Color.White;

        ///<summary>The Control ID to a DateTextBox control which is supplied values selected here.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("The Control ID to a DateTextBox control which is supplied values selected here.")]
        [Editor(typeof(BaseDateTextBoxTypeEditor), typeof(UITypeEditor))]
        public string xDateTextBoxControlID {
          get{ return fDateTextBoxControlID; }
          set{ fDateTextBoxControlID = value; }
        }
        protected string fDateTextBoxControlID = "";

        /// <summary>determines if the control posts back upon selection of an item in the menu.
        /// It fires the OnSelection event when post back. </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("determines if the control posts back upon selection of an item in the menu. It fires the OnSelection event when post back.")]
        public virtual bool xAutoPostBackB {
          get{ return fAutoPostBackB; }
          set{ fAutoPostBackB = value; }
        }
        // Post Back by this control - it doesn't have a convenient automatic event to assign a back
        // to so we need to create one.
        protected bool fAutoPostBackB = false;

        //========================================================
        // CODE FOR INTERIOR FUNCTIONALITY: The control events the programmer gets to use.
        /// <summary>
        /// Fires on post back when the user selects from the QuickDateMenu and xAutoPostBackB is true.
        /// </summary>
        [Category("Data")]
        [Description("Fires on post back when the user selects from the QuickDateMenu and xAutoPostBackB is true.")]
        public event EventHandler OnSelection;

        public QuickDateMenu() {
          // These defaults must match the DefaultValue attributes on the overrides below, or the
          // designer will persist them as changed values.
          fToggleText = "Common Dates";
          ToolTip = "Pick from a list of common dates.";
          fToggleType = ToggleType.Image;
          fToggleImageUrl = "/aspnet_client/obvivia/appearance/range.gif";
         }

         [DefaultValue("Common Dates")]
         public override string xToggleText {
           get { return(fToggleText); }
           // The value is trimmed before it is stored, so a null assignment throws from Trim.
           set { fToggleText = value.Trim();}
         }

         [DefaultValue(ToggleType.Image)]
         public override ToggleType xToggleType {
             get { return base.xToggleType; }
             set { base.xToggleType = value;}
         }

         [DefaultValue("/aspnet_client/obvivia/appearance/range.gif")]
         public override string xToggleImageUrl {
           get { return base.xToggleImageUrl;}
           set { base.xToggleImageUrl = value;}
         }

         [DefaultValue("Pick from a list of common dates.")]
         public override string ToolTip {
           set {
             base.ToolTip = value;
           }
           get{ return base.ToolTip;}
         }


         //========================================================
         // PROTECTED PROPERTIES AND METHODS

        // NESTED NODE LIST
        protected override void AddParsedSubObject(Object pObj) {
          // Parsed objects that are not QuickDateItem, such as literals, are dropped without
          // error.
          if (pObj is QuickDateItem)
            // need to add to the Items collection
            xItems.Add(pObj);
        }

        protected override void CreateChildControls() {
          base.CreateChildControls();
        }


        protected override void OnPreRender(EventArgs pE) {
          base.OnPreRender (pE);

          // Where the browser can show neither popups nor context menus, both this control and its
          // panel are hidden, and no menu items are built.
          if (!xTrueBrowser.xSupportsPopupsB || !fTrueBrowser.xSupportsContextMenuB) {
            Visible = false;
            ((ContextMenu) xPopupPanel).Visible = false;
            return;
          }


          if (!fInDesignModeB) {

            // Outside design mode the target text box is required, and rendering stops with an
            // exception when the ID is empty.
            if (fDateTextBoxControlID == "")
              throw new Exception(ID + ".xDateTextBoxControlID must be assigned.");

            String lStartCtrlID = "";
            String lEndCtrlID = "";
            BaseDateTextBox lTextBox = null;

            // Any exception from the lookup or the cast is replaced by one message that names this
            // control's ID.
            try {
              lTextBox = (BaseDateTextBox)
                   CommonFunctions.FindControlByID(this, fDateTextBoxControlID);
            }
            catch (Exception) {	// just used to disguise those Must be BaseDateTextBox exceptions
              throw new Exception(ID + ".xDateTextBoxControlID is not assigned to a DateTextBox control.");
            }

            if (lTextBox == null) 
            	throw new Exception(ID + ".xDateTextBoxControlID does not match to any control.");

            // The end box ID is resolved by FindID from the text box's xRangeEndControlID. The
            // start box uses its ClientID, and both are used as IDs in the client script.
            if (lTextBox.xRangeEndControlID != "") {
              lEndCtrlID = CommonFunctions.FindID( this, lTextBox.xRangeEndControlID );
            }
            lStartCtrlID = lTextBox.ClientID;
     
            // A MinValue xTodaysDate on the text box means none was given, so the server's current
            // date is used as the base for every relative date.
            DateTime lToday = (lTextBox.xTodaysDate == DateTime.MinValue ? DateTime.Today : lTextBox.xTodaysDate);

            ContextMenu lC = (ContextMenu) xPopupPanel;

            foreach (QuickDateItem lItem in xItems) {
              // An item with an empty name becomes a menu separator. Its dates are never turned
              // into script.
              if (lItem.xName == "")
                // add separator
                lC.xItems.AddSeparator();
              else {
                // normal menu
                String lScript = lItem.GetScript(lToday, lStartCtrlID, lEndCtrlID, fMinMaxDatesAreBlankB);
                if (lScript != "") {
                  // The postback call is appended after the date script, so the boxes are filled
                  // before the page posts back.
                  if (fAutoPostBackB)
                    lScript += Page.GetPostBackClientEvent(this, "OnSelection") + ";";
                  lC.xItems.AddCommand(0, lItem.xName, "", lScript);
                }
                else 
                  lC.xItems.AddHint(0, lItem.xName, "");
              }
            } // foreach

            // Style the Popup Panel
            lC.Width = new Unit(xMenuWidth);
            lC.xSelectedBackColor = xMenuSelectedBackColor;
            lC.xSelectedForeColor = xMenuSelectedForeColor;
            lC.BackColor = xMenuBackColor;
            lC.BorderColor = xMenuBorderColor;

            // The menu takes its xLicensing value from the date text box.
            lC.xLicensing = lTextBox.xLicensing;

            // A hidden date text box also hides this menu.
            if (!lTextBox.Visible)
              Visible = false;

            // A hidden control skips the startup relocation script. The items are still added to
            // the menu before this point.
            if (!Visible)
              return;
  
            // Script to relocate at startup:
            if ( ! RegisterScripts.IsStartupScriptRegistered( Page, ID + "Init" ) ) {
              String lInit = "PDP_RelocatePopup(document.getElementById('" + lC.ClientID + "'));";
                  RegisterScripts.RegisterStartupScript(Page, ID + "Init", lInit, true);
            }
          }
        }


        protected override IPopupBasePanel InstallPopupPanel() {
          return new NestedPredefinedContextMenu();
        }

        // Post Back: implement the event
        public void RaisePostBackEvent(string pEventArgument) {
          // Only the "OnSelection" argument raises the event. Other arguments are ignored.
          switch( pEventArgument ) {
          case "OnSelection":
	          if (OnSelection != null)
	            OnSelection( this, EventArgs.Empty );
		        break;
          }
        }

    } // end class


    public class QuickDateItem {
        //========================================================
        // BEGIN USER VISIBLE PROPERTIES

        /// <summary>
        /// The text that appears in the menu. Blank = it is a menu separator.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("The label to assign to the menu command.")]
        public string xName {
            get { return fName; }
            set { fName = value; }
        }
        protected string fName = "";

        [Category("Behavior")]
        [DefaultValue(QuickRange.NotSet)]
        [Description("Sets a relative range from a pre-defined definition. Leave it as NotSet when assigning xStartDate or xEndDate manually.")]
        public QuickRange xQuickRange {
            get { return fQuickRange; }
            // Clearing the flag makes the next SetupQuickRange rebuild both dates from the new
            // preset.
            set { fQuickRange = value; fQuickRangeAppliedB = false; }
        }
        protected QuickRange fQuickRange = QuickRange.NotSet;
        protected bool fQuickRangeAppliedB = false;

        /// <summary>
        /// The date in absolute or period format used in the Start Date TextBox when this menu item is chosen by the user.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [NotifyParentProperty(true)]
        [Description("The date to be assigned to the start date TextBox.")]
        public SmartDate xStartDate { get { return fStartDate; } }
        protected SmartDate fStartDate = new SmartDate();

        ///<summary>
        /// The date in absolute or period format used in the End Date TextBox when this menu item is chosen.
        /// Ignored when there is no range setup, such as when there is no xRangeEnd in the DateTextBox that xDateTextBoxControlID
        /// points to.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [NotifyParentProperty(true)]
        [Description("The date to be assigned to the end date TextBox. Only used when there is a date range setup.")]
        public SmartDate xEndDate { get { return fEndDate; } }
        protected SmartDate fEndDate = new SmartDate();

        //========================================================
        // BEGIN INTERIOR PROPERTIES AND METHODS

        // Applies the quick range values
        public virtual void SetupQuickRange() {
            // The preset is applied only once after each xQuickRange change. It overwrites any
            // xStartDate and xEndDate values set by hand. With NotSet, the manual values are left
            // as they are.
            if (fQuickRangeAppliedB || xQuickRange == QuickRange.NotSet)
               return;

            // Each xPeriodType assignment also forces xDateType to Relative. The Blank cases below
            // therefore set xDateType after the period values so that Blank is what remains.
            fStartDate.xDateType = DateType.Relative;
            fStartDate.xPeriodType = PeriodType.Today;
            fStartDate.xPeriodOffset = 0;
            fStartDate.xDayOffset = 0;
            fEndDate.xDateType = DateType.Relative;
            fEndDate.xPeriodType = PeriodType.Today;
            fEndDate.xPeriodOffset = 0;
            fEndDate.xDayOffset = 0;
            switch (xQuickRange) {
                case QuickRange.Today:
                    break;
                case QuickRange.Tomorrow:
                    fStartDate.xPeriodOffset = 1;
                    fEndDate.xPeriodOffset = 1;
                    break;
                case QuickRange.Yesterday:
                    fStartDate.xPeriodOffset = -1;
                    fEndDate.xPeriodOffset = -1;
                    break;
                case QuickRange.ThisWeek:
                    fStartDate.xPeriodType = PeriodType.Week;
                    fEndDate.xPeriodType = PeriodType.Week;
                    // Day offset -1 on a week period gives the Saturday that ends the week.
                    // Without it, the end date would be the Sunday of the following week.
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.LastWeek:
                    fStartDate.xPeriodType = PeriodType.Week;
                    fStartDate.xPeriodOffset = -1;
                    fEndDate.xPeriodType = PeriodType.Week;
                    fEndDate.xPeriodOffset = -1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.NextWeek:
                    fStartDate.xPeriodType = PeriodType.Week;
                    fStartDate.xPeriodOffset = 1;
                    fEndDate.xPeriodType = PeriodType.Week;
                    fEndDate.xPeriodOffset = 1;
                    fEndDate.xDayOffset = -1;
                    break;
                // The end date keeps the Today defaults, so the range runs from the period start
                // to today. The same holds for MonthToDate, QuarterToDate and YearToDate.
                case QuickRange.WeekToDate:
                    fStartDate.xPeriodType = PeriodType.Week;
                    break;
                case QuickRange.ThisMonth:
                    fStartDate.xPeriodType = PeriodType.Month;
                    fEndDate.xPeriodType = PeriodType.Month;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.LastMonth:
                    fStartDate.xPeriodType = PeriodType.Month;
                    fStartDate.xPeriodOffset = -1;
                    fEndDate.xPeriodType = PeriodType.Month;
                    fEndDate.xPeriodOffset = -1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.NextMonth:
                    fStartDate.xPeriodType = PeriodType.Month;
                    fStartDate.xPeriodOffset = 1;
                    fEndDate.xPeriodType = PeriodType.Month;
                    fEndDate.xPeriodOffset = 1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.MonthToDate:
                    fStartDate.xPeriodType = PeriodType.Month;
                    break;
                case QuickRange.ThisQuarter:
                    fStartDate.xPeriodType = PeriodType.Quarter;
                    fEndDate.xPeriodType = PeriodType.Quarter;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.LastQuarter:
                    fStartDate.xPeriodType = PeriodType.Quarter;
                    fStartDate.xPeriodOffset = -1;
                    fEndDate.xPeriodType = PeriodType.Quarter;
                    fEndDate.xPeriodOffset = -1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.NextQuarter:
                    fStartDate.xPeriodType = PeriodType.Quarter;
                    fStartDate.xPeriodOffset = 1;
                    fEndDate.xPeriodType = PeriodType.Quarter;
                    fEndDate.xPeriodOffset = 1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.QuarterToDate:
                    fStartDate.xPeriodType = PeriodType.Quarter;
                    break;
                case QuickRange.ThisYear:
                    fStartDate.xPeriodType = PeriodType.Year;
                    fEndDate.xPeriodType = PeriodType.Year;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.LastYear:
                    fStartDate.xPeriodType = PeriodType.Year;
                    fStartDate.xPeriodOffset = -1;
                    fEndDate.xPeriodType = PeriodType.Year;
                    fEndDate.xPeriodOffset = -1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.NextYear:
                    fStartDate.xPeriodType = PeriodType.Year;
                    fStartDate.xPeriodOffset = 1;
                    fEndDate.xPeriodType = PeriodType.Year;
                    fEndDate.xPeriodOffset = 1;
                    fEndDate.xDayOffset = -1;
                    break;
                case QuickRange.YearToDate:
                    fStartDate.xPeriodType = PeriodType.Year;
                    break;
                case QuickRange.EarliestToEnd:
                    fStartDate.xDateType = DateType.Blank;
                    fEndDate.xDateType = DateType.Blank;
                    break;
                case QuickRange.EarliestToToday:
                    fStartDate.xDateType = DateType.Blank;
                    break;
                case QuickRange.TodayToEnd:
                    fEndDate.xDateType = DateType.Blank;
                    break;
            }
       }      

      // Outputs a script used to set up the values of xStartDate and xEndDate
      public virtual String GetScript(DateTime pToday, String pStartCtrlID, String pEndCtrlID, bool pMinMaxDatesAreBlankB) {
        SetupQuickRange();

        String lScript = "";

        // An empty control ID or a NotSet date adds nothing for that side. When neither side
        // produces script the item returns "", and the menu shows it as a hint instead of a
        // command.
        if (pStartCtrlID != "" && fStartDate.xDateType != DateType.NotSet)
          lScript = GetOneDateScript( pToday, fStartDate, pStartCtrlID, pMinMaxDatesAreBlankB, true);
        // The end date is only written when the start box names a range end control. Otherwise the
        // end ID is "" and xEndDate is ignored.
        if (pEndCtrlID != "" && fEndDate.xDateType != DateType.NotSet)
          lScript += GetOneDateScript( pToday, fEndDate, pEndCtrlID, pMinMaxDatesAreBlankB, false);
        return lScript;
      }

      protected virtual String GetOneDateScript(DateTime pToday, SmartDate pSmartDate, String pCtrlID, bool pMinMaxDatesAreBlankB, bool pIsStartDateB) {
        DateTime lDate = pSmartDate.GetDate( pToday );
        String lJS;
        // Writing null into the box clears it, so Blank ranges and out-of-range results empty the
        // box instead of showing an extreme date.
        if (pMinMaxDatesAreBlankB && (lDate == DateTime.MinValue || lDate == DateTime.MaxValue))
            lJS = "null";
        else {
            // DateTime.Max is an invalid chronology. Set to 9999 12/31, which is a safe value.
            // My original code used Max, but this caused problems in the DTBs.
            if (!pIsStartDateB)
                if (lDate == DateTime.MinValue || lDate > new DateTime(9999, 12, 31))
                    lDate = new DateTime(9999, 12, 31);

            lJS = "new Date(" + 
                   lDate.Year.ToString() + "," +
                   Convert.ToString( lDate.Month - 1 ) + "," + // JScript Month is 0-11
                   lDate.Day.ToString() + ")";
        }

        // Each fragment is one complete call ending in a semicolon, so the start and end fragments
        // can be concatenated into a single handler.
        return "DTB_SetDateValue('" + pCtrlID + "'," + lJS + ",true);";
      }
    } // class


    [TypeConverter(typeof(QuickDateListCollectionConverter))]
    [Editor(typeof(QuickDateListCollectionEditor), typeof(UITypeEditor))]
    public class QuickDateList : ArrayList {
        /// <summary>
        /// The ArrayList is limited to QuickDateItem. Any other object, including null, throws
        /// ArgumentException.
        /// </summary>
        public override int Add(object pItem) {
            if (pItem is QuickDateItem)
                return base.Add(pItem);
            else
                throw new ArgumentException("Can only add QuickDateItems to a QuickDateList.");
        }
    }

    public class QuickDateListCollectionEditor : System.ComponentModel.Design.CollectionEditor {
        protected Type[] fTypes;

        public QuickDateListCollectionEditor(Type pType) : base(pType) {
            fTypes = new Type[] { typeof(QuickDateItem) };
        }

        protected override Type[] CreateNewItemTypes() {
            return fTypes;
        }

        /// <summary>
        /// Only QuickDateItem can be created through the collection editor.
        /// </summary>
        protected override object CreateInstance(Type pType) {
            if (pType == typeof(QuickDateItem))
                return new QuickDateItem();
            else 
                throw new ArgumentException("You can only add QuickDateItem instances here.");
        }

        protected override Type CreateCollectionItemType() {
            return typeof(QuickDateItem);
        }
    }

    public class QuickDateListCollectionConverter : CollectionConverter {

        public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType) {
            if (pDestinationType == typeof(string) && pValue is QuickDateList) {
                QuickDateList lValue = (QuickDateList)pValue;

                // This is the text shown for the collection at design time, with a singular form
                // for exactly one item.
                if (lValue.Count == 1)
                    return "1 item";
                else 
                    return lValue.Count.ToString() + " items";
            }
            return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
        }
    }

    public class SmartDate {
        //========================================================
        // BEGIN USER VISIBLE PROPERTIES

        [Category("Data")]
        [DefaultValue(DateType.Relative)]
        [Description("The type of date, either Actual, Relative to today's date, or Blank.")]
        public DateType xDateType {
           get { return fDateType; }
           set { fDateType = value; }
        }
        protected DateType fDateType = DateType.Relative;

        [Category("Data")]
        [DefaultValue(typeof(DateTime), "")]
        [Description("The actual date used when xDateType is Actual.")]
        public DateTime xActualDate {
            get { return fActualDate; }
            // Assigning an actual date also switches the type to Actual, so the relative fields
            // are then ignored by GetDate.
            set { fActualDate = value; xDateType = DateType.Actual; }
        }
        protected DateTime fActualDate = DateTime.MinValue;

        [Category("Data")]
        [DefaultValue(PeriodType.Today)]
        [Description("The type of period for a relative date.")]
        public PeriodType xPeriodType {
           get { return fPeriodType; }
           // Assigning a period type switches the type back to Relative.
           set { fPeriodType = value; xDateType = DateType.Relative; }
        }
        protected PeriodType fPeriodType = PeriodType.Today;

        [Category("Data")]
        [DefaultValue(typeof(Int16), "0")]
        [Description("The number of periods relative to today. Negative goes back. Positive goes forward.")]
        public Int16 xPeriodOffset {
           get { return fPeriodOffset; }
           set { fPeriodOffset = value; }
        }
        protected Int16 fPeriodOffset = 0;

        /// <summary>This is used for month, quarter, year and some weeks period definitions only.
        /// It sets the day of the month. Negative values count from the end or beginning of
        /// the period, thus setting the start or end date for that period. Period types of
        /// Today and Actual DateType rules ignore the DateOffset.</summary>
        [Category("Data")]
        [DefaultValue(typeof(Int16), "0")]
        [Description("The number of periods relative to today. Negative goes back. Positive goes forward.")]
        public Int16 xDayOffset {
           get { return fDayOffset; }
           set { fDayOffset = value; }
        }
        protected Int16 fDayOffset = 0;


       // Returns the relative date for the Date object passed
       public DateTime GetDate( DateTime pToday) {
            switch (xDateType) {
            case DateType.Actual:
              return xActualDate;
            case DateType.Relative:
              return CalcRelativeDate( pToday );
            case DateType.Blank:
              return DateTime.MinValue;
            }
            // NotSet, or any other value, gives MinValue, the same as Blank.
            return DateTime.MinValue;
      }

       ///<summary>
       /// Calculates the date relative to today for the period type.
       /// Weeks start on Sunday.
       ///</summary>
       protected DateTime CalcRelativeDate( DateTime pToday ) {
          DateTime lDate = pToday;

          switch (xPeriodType) {
          case PeriodType.Today:
            lDate = pToday.AddDays(xPeriodOffset);
            break;
          case PeriodType.Week:
            // lDateOffset = number of days from today to get to the start of this week (may be negative)
            int lDateOffset = -Convert.ToInt16(pToday.DayOfWeek) + 7 * xPeriodOffset;
            if (xDayOffset >= 0) 
                // positive = counted forward from the start of the week
                lDate = pToday.AddDays( lDateOffset + xDayOffset );
            else
                // make it counted back from the week day.
                lDate = pToday.AddDays(lDateOffset + 7 + xDayOffset);
            break;
          case PeriodType.Month:
            if (xDayOffset >= 0) {
              // A zero or positive day offset counts forward from the 1st, so 0 is the first day
              // of the target month.
              DateTime lBase = new DateTime(pToday.Year, pToday.Month, 1);
              lBase = lBase.AddMonths(xPeriodOffset);
              lDate = lBase.AddDays(xDayOffset);
            }
            else {
              DateTime lBase = new DateTime(pToday.Year, pToday.Month, 1);
              // A negative day offset is taken back from the first day of the next month, so -1
              // always lands on the last day whatever the month's length. Example: 15 Feb 2024
              // gives 1 Mar 2024 - 1 = 29 Feb 2024.
              lBase = lBase.AddMonths(xPeriodOffset+1);
              lDate = lBase.AddDays(xDayOffset);
            }
            break;
          case PeriodType.Quarter:
            // lMonthStart is 1,4,7,10 depending on the current quarter
            int lMonthStart = ((pToday.Month - 1) / 3) * 3 + 1;
              if (xDayOffset>=0) {
                DateTime lBase = new DateTime(pToday.Year, lMonthStart, 1);
                lBase = lBase.AddMonths(xPeriodOffset*3);
                lDate = lBase.AddDays(xDayOffset);
              }
              else
              {
                DateTime lBase = new DateTime(pToday.Year, lMonthStart, 1);
                // Steps to the first day of the following quarter, then applies the negative day
                // offset. Example: in August with offset 0 and -1, 1 Jul + 3 months = 1 Oct, minus
                // one day = 30 Sep.
                lBase = lBase.AddMonths((xPeriodOffset+1)*3);
                lDate = lBase.AddDays(xDayOffset);
              }
            break;
          case PeriodType.Year:
            if (xDayOffset>=0)
              lDate = new DateTime(pToday.Year + xPeriodOffset, 1, 1).AddDays(xDayOffset);
            else
            {
              // Same rule for years: 1 Jan of the following year with day offset -1 gives 31 Dec
              // of the target year.
              DateTime lBase = new DateTime(pToday.Year + xPeriodOffset+1, 1, 1);
              lDate = lBase.AddDays(xDayOffset);
            }
            break;
          }
          return lDate;
       } // CalcRelativeDate


    } // class

    public class QuickDateMenuControlBuilder : ControlBuilder {
        public QuickDateMenuControlBuilder() { }

        public override Type GetChildControlType(string pTagName, IDictionary pAttribs) {
            // The match ignores case and checks only the suffix, so any tag prefix is accepted.
            // Every other child tag throws.
            if (pTagName.ToLower().EndsWith("quickdateitem"))
                return typeof(QuickDateItem);
            else
                throw new ArgumentException("Cannot add " + pTagName + " into a QuickDateMenu.");
        }

        // Must return false, or it will break the child objects
        public override bool AllowWhitespaceLiterals() {
            return false;
        }

        public override void AppendSubBuilder(ControlBuilder pSubBuilder) {
            base.AppendSubBuilder (pSubBuilder);
        }

    } // end class
} // end namespace
