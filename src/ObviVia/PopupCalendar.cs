using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
	#region PopupCalendar
	[
	  ParseChildren(false),
	  PersistChildren(false),
	  ToolboxData("<{0}:PopupCalendar runat=server></{0}:PopupCalendar>"),
	  ControlBuilder(typeof(PopupCalendarControlBuilder))
	]
	public class PopupCalendar : PopupBaseClasses.PopupBase
	{

    #region xCalendar - child control
    [Category("Popup Panel"),
     MergableProperty(false),
     TypeConverter(typeof(PropertyGridTypeConverter)),
	   PersistenceMode(PersistenceMode.InnerProperty),
     NotifyParentProperty(true),
     Editor(typeof(PropertyGridUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	  public virtual CS_Calendar xCalendar { get {
      // Child controls must exist before xPopupPanel holds the calendar.
      EnsureChildControls();
      return (CS_Calendar) this.xPopupPanel; } }
    #endregion

    #region xSelectionChangeCloses - design attribute
    protected SelectionChangeCloses fSelectionChangeCloses = SelectionChangeCloses.NoApplyCmd;
    [Category("Behavior"),
     DefaultValue(SelectionChangeCloses.NoApplyCmd),
     Description("Determines if the popup closes when the selection is changed by a user.")]
    public SelectionChangeCloses xSelectionChangeCloses { get {
        return fSelectionChangeCloses;
      } set {
        fSelectionChangeCloses = value;
      }
    }
		#endregion

    #region xTooEarlyMsg
    protected string fTooEarlyMsg = "Still loading. One moment please.";
    /// <summary>
    /// You can set this value to blank ("") to prevent the alert from occurring.
    /// </summary>
    [Category("Behavior"),
		 DefaultValue("Still loading. One moment please."),
     Description("An error message shown in a client side alert box when the user attempts to popup the calendar before its fully loaded and initialized")]
    public string xTooEarlyMsg
    { get { return fTooEarlyMsg; } set { fTooEarlyMsg = value.Trim(); }}
    #endregion

    #region EnableViewState - override
    /// <summary>
    /// Hidden from the property grid and not serialized by the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override bool EnableViewState {
      get { return base.EnableViewState; }
      set { base.EnableViewState = value; }
    }
    #endregion

    #region AddParsedSubObject - override
    /// <summary>
    /// Sets the well-known ID of the xPopupPanel
    /// </summary>
    /// <param name="pObject"></param>
    protected override void AddParsedSubObject(Object pObject) {
      if (pObject is NestedCS_Calendar) {
        // Only a NestedCS_Calendar becomes the panel. The ID is derived from this control's ID,
        // e.g. "Cal1" gives "Cal1_PN".
        this.xPopupPanel = (NestedCS_Calendar)pObject;
        ((Control)this.xPopupPanel).ID = this.ID + "_PN";
      } else {
        base.AddParsedSubObject (pObject);
      }
    }
    #endregion

    #region OnPreRender - override
    /// <summary>
    /// Sets up xCalendar with properties and client-side code that comes from our calendar.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e) {
      if (!fInDesignModeB) {
        CS_Calendar lCalendar = this.xCalendar;
        lCalendar.xLicensing = this.xLicensing;
        // The context menu gets the licensing value only when it will be used.
        if (lCalendar.xEnableContextMenuB || lCalendar.xHelpButtonHorzPlacement != HeaderButtonHorzPlacement.None) 
          lCalendar.xContextMenu.xLicensing = this.xLicensing;

        // Lower-cased enum name, e.g. NoApplyCmd becomes "noapplycmd".
        lCalendar.Attributes["SelChgC"] = this.xSelectionChangeCloses.ToString().ToLower();
        lCalendar.Attributes["IsPopup"] = "true";

        // xOnPopup is rebuilt from the transfer script and then the initialization test, which
        // runs only when the transfer left vResult true. The message is placed inside single
        // quotes in the generated script, so its apostrophes are escaped.
        this.xOnPopup = GetTransferDataToCalendarFunction() + " if (vResult) {vResult = CSC_TestInitializing('" + lCalendar.ClientID + "','" + this.xTooEarlyMsg.Replace("'", "\\'") + "');};";
  
        // Appends to any existing selection-changed script rather than replacing it.
        lCalendar.xOnSelectionChanged += GetTransferDataToOtherControlFunction();
      }
      base.OnPreRender (e);
    }
    #endregion

    #region GetTransferDataToCalendarFunction
		/// <summary>
		/// When inheriting this class, you overrid this function or xOnPopup to write
		/// the JavaScript to transfer data from the textbox to the Calendar.
		/// </summary>
		/// <returns></returns>
    protected virtual string GetTransferDataToCalendarFunction() {
      // Keeps whatever xOnPopup already holds, then fills in the month.
      return this.xOnPopup + "CSC_FillInMonth('" + this.xCalendar.ClientID + "');";
    }
		#endregion

    #region GetTransferDataToOtherControlFunction
		/// <summary>
		/// When inheriting this class, you overrid this function to write
		/// the JavaScript to transfer data from the Calendar to the textbox.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetTransferDataToOtherControlFunction() {
      return "";
    }
    #endregion
		
    #region InstallPopupPanel - override
		/// <summary>
    /// Returns xCalendar, or a new NestedCS_Calendar when none was supplied.
		/// </summary>
    protected override PopupBaseClasses.IPopupBasePanel InstallPopupPanel() {
      // Uses the calendar parsed from markup when present; otherwise a new NestedCS_Calendar with
      // no ID set here.
      if (this.xCalendar != null)
        return this.xCalendar;
      else
        return new NestedCS_Calendar();
    }
    #endregion
  } // class
  #endregion

  #region NestedPopupCalendar
  /// <summary>
	/// This nested class can be loaded inside other controls. It
	/// is a PopupCalendar with restricted little changes. It also uses
	/// NestedCS_Calendar
	/// </summary>
  [ToolboxItem(false)]
  public class NestedPopupCalendar : PopupCalendar {
    #region ID - override
    /// <summary>
    /// ID and licensing are hidden because the nested control gets them from its host.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override string ID {
      get { return base.ID; }
      set { base.ID = value;}
    }
    #endregion
    #region xLicensing - override
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override string xLicensing {
      get { return base.xLicensing; }
      set { base.xLicensing = value;}
    }
    #endregion
    public NestedPopupCalendar() : base() {}
  }

  #endregion

  #region PopupCalendarForDateTextBox
  [ToolboxItem(false)]
  public class PopupCalendarForDateTextBox : NestedPopupCalendar {

    #region Design Attributes
    #region xCopyNamesToCalendarB
    protected bool fCopyNamesToCalendarB = true;
    /// <summary>
    /// Determines if the command names for NextMonth, PrevMonth, NextYear, PrevYear,
    /// Special, Today and Help are copied to the CalendarTemplate
    /// </summary>
    [Category("Behavior"),
     DefaultValue(true),
     Description("Determines if the many command names assigned to the DateTextBox are automatically copied to xCalendar")]
    public bool xCopyNamesToCalendarB { get { return fCopyNamesToCalendarB; } set { fCopyNamesToCalendarB = value; } }
    #endregion

    #region xCopyKeysToCalendarB
    protected bool fCopyKeysToCalendarB = true;
		/// <summary>
		/// Determines if the Command keys for NextMonth, PrevMonth, NextYear, PrevYear,
		/// Special, Today and Help are copied to the CalendarTemplate
		/// </summary>
		[Category("Behavior"),
     DefaultValue(true),
     Description("Determines if the many keyboard commands assigned to the DateTextBox are automatically copied to xCalendar")]
    public bool xCopyKeysToCalendarB { get { return fCopyKeysToCalendarB; } set { fCopyKeysToCalendarB = value; } }
		#endregion

    #region xSharedCalendarDateTextBoxID
    protected string fSharedCalendarDateTextBoxID = "";
    /// <summary>
    /// When set, this DatePopupCalendar object is not used. Instead,
    /// the popup calendar object on the DateTextBox referred by this function is used.
    /// If found, then it changes the onclick of the raw tag to use that
    /// CalendarControl instead of this one.
    /// </summary>
    [Category("Behavior"),
     DefaultValue(""),
     Description("Allows another DateTextBox to supply the calendar. Assign the ID of that DateTextBox.")]
    public string xSharedCalendarDateTextBoxID { get { return fSharedCalendarDateTextBoxID; } set { fSharedCalendarDateTextBoxID = value.Trim(); } }
    #endregion

    #region xSharedCalendarDateTextBox
    protected Control fSharedCalendarDateTextBox = null;
    /// <summary>
    /// When set, this DatePopupCalendar object is not used. Instead,
    /// the popup object on the DateTextBox referred by this function is used.
    /// If found, then it changes the onclick of the raw tag to use that
    /// CalendarControl instead of this one.
    /// 
    /// This is set set from within the xAutoSharedCalendarB code.
    /// Or it can be set in code-behind.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public Control xSharedCalendarDateTextBox {
      get { return fSharedCalendarDateTextBox; }
      set { 
        // Only a DateTextBox, or null to clear it, is accepted, because GetSharedDTB casts the
        // stored control back to one.
        if (value == null || value is DateTextBox)
          this.fSharedCalendarDateTextBox = value;
        else
          throw new ArgumentException("Cannot assign a control of type " + value.GetType().Name + ". It must be a DateTextBox.");
      }
    }
    #endregion

    #region xAutoSharedCalendarB
    protected bool fAutoSharedCalendarB = false;
    /// <summary>
    /// When true, it identifies the first DateTextBox with this value as true.
    /// That calendar is then used for all DateTextBoxes with this property set to true.
    /// </summary>
    [Category("Behavior"),
     DefaultValue(false),
     Description("When true, it shares its calendar with all other DateTextBoxes with this property set to true.")]
    public virtual bool xAutoSharedCalendarB { get { return fAutoSharedCalendarB; } set { fAutoSharedCalendarB = value; } }
    #endregion

	  #region xToggleImageUrl - override, new default
    [DefaultValue("/aspnet_client/ObviVia/Appearance/Calendar.jpg")]
    public override string xToggleImageUrl {
      get { return base.xToggleImageUrl;}
      set { base.xToggleImageUrl = value; }
    }
    #endregion

    #region xToggleType - override
    [DefaultValue(PopupBaseClasses.ToggleType.Image)]
    public override PopupBaseClasses.ToggleType xToggleType {
      get { return base.xToggleType; }
      set { base.xToggleType = value; }
    }
    #endregion

    #region CssClass - override, new default
    /// <summary>
    /// The CSS class for the toggle.
    /// </summary>
    [DefaultValue("DTBToggleCalendar")]
    public override string CssClass {
      get { return base.CssClass;}
      set { base.CssClass = value; }
    }
    #endregion

    #region xPressedCssClass - override, new default
    /// <summary>
    /// The optional CSS class when the toggle is pressed.
    /// </summary>
    [DefaultValue("DTBToggleCalendarPressed")]
    public override string xPressedCssClass {
      get { return base.xPressedCssClass; }
      set { base.xPressedCssClass = value; }
    }
    #endregion

    #region OnLoad - override
    protected override void OnLoad(EventArgs e) {
      base.OnLoad (e);
      // The parent check runs after base.OnLoad, so base loading completes before an invalid
      // placement throws.
      if (!(this.Parent is DateTextBox))
          throw new Exception("Cannot use PopupCalendarForDateTextBox here. The Parent control must be a DateTextBox.");
    } // OnLoad
    #endregion

    #region Visible - override
    /// <summary>
    /// Assign false to make the toggle invisible. 
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override bool Visible {
      get { return base.Visible; }
      set { base.Visible = value; }
    }
    #endregion
    #endregion

    #region Constructor
    /// <summary>
    /// These match the DefaultValue attributes above so the designer does not persist them as
    /// changes.
    /// </summary>
    public PopupCalendarForDateTextBox() : base() {
      xToggleType=PopupBaseClasses.ToggleType.Image;
      xToggleImageUrl="/aspnet_client/ObviVia/Appearance/Calendar.jpg";
      CssClass = "DTBToggleCalendar";
      xPressedCssClass = "DTBToggleCalendarPressed";
    }
    #endregion

    #region OnPreRender - override
    /// <summary>
    /// Sets up xCalendar with properties and client-side code that comes from
    /// its DateTextBox parent control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e) {
      // Hides the control if the browser does not support it
      if (!this.fTrueBrowser.xSupportsPopupCalendarB) {
        // Returning before base.OnPreRender skips all popup setup, not just the copying below.
        this.Visible = false;
        return;
      }

      if (!fInDesignModeB) {
        CS_Calendar lCalendar = this.xCalendar;
        // OnLoad has already thrown if the parent is not a DateTextBox.
        DateTextBox lDTB = (DateTextBox)this.Parent;

        if (xCopyKeysToCalendarB) {
          // The four navigation key sets are copied only when non-empty, so an empty value on the
          // DateTextBox keeps the calendar's own keys. NextYear and PrevYear map to JumpForward
          // and JumpBack.
          if (lDTB.xNextMonthCommandKeys != "")
            lCalendar.xNextMonthCommandKeys = lDTB.xNextMonthCommandKeys;
          if (lDTB.xPrevMonthCommandKeys != "")
            lCalendar.xPrevMonthCommandKeys = lDTB.xPrevMonthCommandKeys;
          if (lDTB.xNextYearCommandKeys != "")
            lCalendar.xJumpForwardCommandKeys = lDTB.xNextYearCommandKeys;
          if (lDTB.xPrevYearCommandKeys != "")
            lCalendar.xJumpBackCommandKeys = lDTB.xPrevYearCommandKeys;
          
          // Today, Special and Help keys are copied even when empty, which clears the calendar's
          // values.
          lCalendar.xTodayCommandKeys = lDTB.xTodayCommandKeys;
          lCalendar.xSpecialCommandKeys = lDTB.xSpecialCommandKeys;
          lCalendar.xHelpCommandKeys = lDTB.xHelpCommandKeys;
        }

        // Dates, limits and format always follow the DateTextBox, whatever the copy flags say.
        lCalendar.xTodaysDate = lDTB.xTodaysDate;
        lCalendar.xSpecialDate = lDTB.xSpecialDate;
        lCalendar.xMinDate = lDTB.xMinDate;
        lCalendar.xMaxDate = lDTB.xMaxDate;
				lCalendar.xDateTimeFormatInfo = lDTB.xDateTimeFormatInfo;
				
        if (xCopyNamesToCalendarB) {
          lCalendar.xNextMonthCommandName = lDTB.xNextMonthCommandName;
          lCalendar.xPrevMonthCommandName = lDTB.xPrevMonthCommandName;
          lCalendar.xJumpForwardCommandName = lDTB.xNextYearCommandName;
          lCalendar.xJumpBackCommandName = lDTB.xPrevYearCommandName;
          lCalendar.xSpecialCommandName = lDTB.xSpecialCommandName;
          lCalendar.xTodayCommandName = lDTB.xTodayCommandName;
          lCalendar.xHelpCommandName = lDTB.xHelpCommandName;
        }

        lCalendar.xSpecialDatesControlID = lDTB.xSpecialDatesControlID;
      } // !fInDesignModeB

      // Grab the shared DateTextBox or create the instance of one if xAutoSharedCalendarB is true
      if (!this.fInDesignModeB) {
        // GetSharedDTB is also called from GetOnClickScript and
        // GetTransferDataToOtherControlFunction, so the shared box it settles on here must agree
        // with what those scripts reference.
        DateTextBox lSharedCal = GetSharedDTB();
        if (lSharedCal != null) {
          // Tell the DateTextBox which calendar to use.
          ((DateTextBox)this.Parent).Attributes["SharedCalId"] = lSharedCal.xPopupCalendar.xCalendar.ClientID;

          // Kill the panel
          ((CS_Calendar)this.xPopupPanel).Visible = false;
        } // if lSharedCal is not null

      } // not in design mode
      base.OnPreRender (e);
    }
    #endregion

    #region GetOnClickScript - override
    /// <summary>
    /// Mofifies the base clicked script to change what occurs if the shared
    /// calendar is being used.
    /// </summary>
    /// <returns></returns>
    public override string GetOnClickScript() {
      DateTextBox lDTB = GetSharedDTB();
      if (lDTB != null)
        return "PDP_TogglePopup('" + this.ClientID + "_TG', '" + lDTB.xPopupCalendar.xCalendar.ClientID + "',\"" + GetTransferDataToCalendarFunction() + " if (vResult) {vResult = CSC_TestInitializing('" + lDTB.xPopupCalendar.xCalendar.ClientID + "','" + this.xTooEarlyMsg.Replace("'", "\\\\'") + "');};\");";
      else
        return base.GetOnClickScript ();
    }
    #endregion

    #region GetTransferDataToCalendarFunction - override
    protected override string GetTransferDataToCalendarFunction() {
      // This replaces the base version, so any xOnPopup text is not prefixed here. The client call
      // returns vResult, which the CSC_TestInitializing step appended in the base OnPreRender
      // depends on.
      return "vResult = DTB_OnPopup('" + this.Parent.ClientID + "','" + this.ClientID + "');";
    }
    #endregion

    #region GetTransferDataToOtherControlFunction - override 
    protected override string GetTransferDataToOtherControlFunction() {

      DateTextBox lOtherDTB = GetSharedDTB();
      if (lOtherDTB != null)
        return "DTB_TransferCalendarToTextBox('', '" + lOtherDTB.xPopupCalendar.xCalendar.ClientID + "');";
      else
        return "DTB_TransferCalendarToTextBox('', '" + this.xCalendar.ClientID + "');";
    }
    #endregion
		
    #region GetSharedDTB
    /// <summary>
    /// Return non-null if it is an other DateTextBox
    /// Accounts for both shared DateTextBoxes and Auto Shared DateTextBoxes
    /// </summary>
    /// <returns></returns>
    protected virtual DateTextBox GetSharedDTB() {
      // Auto sharing applies only when neither the shared control nor its ID has been set. The
      // first call in a request stores this control's parent DateTextBox in HttpContext.Items
      // under "PDP_ShareCal" and falls through. A call that finds the entry already present adopts
      // the stored DateTextBox as the shared one, so which box owns the calendar depends on call
      // order within the request.
      if (fAutoSharedCalendarB && fSharedCalendarDateTextBox == null && fSharedCalendarDateTextBoxID.Length == 0) {
        if (HttpContext.Current.Items["PDP_ShareCal"] == null) {
              HttpContext.Current.Items.Add("PDP_ShareCal", this.Parent);
        } else {
          this.xSharedCalendarDateTextBox = (DateTextBox) HttpContext.Current.Items["PDP_ShareCal"];
        }
      }

      if (fSharedCalendarDateTextBox != null)
        return (DateTextBox) fSharedCalendarDateTextBox;

      if (fSharedCalendarDateTextBoxID.Length > 0) {
        // Any failure to resolve the ID throws instead of returning null, so a mistyped ID stops
        // the page rather than silently falling back to this control's own calendar.
        Control lFound = CommonFunctions.FindControlByID(this, fSharedCalendarDateTextBoxID);
        if (lFound == null)
          throw new ArgumentException("The xSharedCalendarDateTextBoxID property contains [" + fSharedCalendarDateTextBoxID + "]. This ID cannot be found in the same or parent NamingContainer.");
        if (!(lFound is DateTextBox))
          throw new ArgumentException("The xSharedCalendarDateTextBoxID property contains [" + fSharedCalendarDateTextBoxID + "]. This ID refers to a control other than a DateTextBox. It must refer to a DateTextBox.");

        // A DateTextBox that names another box by ID cannot itself be the target of an ID share.
        // This rule checks only the ID property, not a reference assigned through
        // xSharedCalendarDateTextBox.
        if (((DateTextBox)lFound).xPopupCalendar.xSharedCalendarDateTextBoxID.Length > 0)
          throw new ArgumentException("The xSharedCalendarDateTextBoxID property contains [" + fSharedCalendarDateTextBoxID + "]. This ID refers to another DateTextBox that is also using this property. It must refer to a DateTextBox whose xSharedCalendarDateTextBoxID property is empty.");
        
        return ((DateTextBox)lFound);
      }

      return null;
    }
    #endregion

		
  } // class
	#endregion

  #region NestedCS_Calendar
	/// <summary>
	/// A restricted version of CS_Calendar that exposes less attributes. This
	/// control is in NestedPopupCalendar.
	/// </summary>
	[ToolboxItem(false)]
	public class NestedCS_Calendar : CS_Calendar
  {
    #region - override - nested specific
    #region ID - override
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override string ID {
      get { return base.ID; }
      set { base.ID = value;}
    }
    #endregion
    #region Visible - override
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override bool Visible {
      get { return base.Visible; }
      set { base.Visible = value;}
    }
    #endregion
    #region xLicensing - override
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public override string xLicensing {
      get { return base.xLicensing; }
      set { base.xLicensing = value;}
    }
    #endregion
    #endregion
  
	} // class
	#endregion

  #region ControlBuilder
  public class PopupCalendarControlBuilder : ControlBuilder
  {
    /// <summary>
    /// Ensures xCalendar is loaded with a NestedCS_Calendar object
    /// and not a public CS_Calendar.
    /// </summary>
    /// <param name="pTagName"></param>
    /// <param name="pAttribs"></param>
    /// <returns></returns>
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // Case-insensitive match, so <xCalendar> and <XCALENDAR> both yield the restricted
      // NestedCS_Calendar.
      if (pTagName.ToLower() == "xcalendar") {
        return typeof(NestedCS_Calendar);
      }

      return base.GetChildControlType(pTagName, pAttribs);
    }

    public override bool AllowWhitespaceLiterals()
    {
      // Dropping whitespace literals keeps them out of AddParsedSubObject, so only real child
      // objects reach it.
      return false;
    }

  } // class
  #endregion

} // namespace
