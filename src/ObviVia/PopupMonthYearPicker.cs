using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GarlaNia.PopupBaseClasses;
using GarlaNia.ObviVia;
using GarlaNia.UITypeEditorClasses;
using System.Resources;
using System.Reflection;

namespace GarlaNia.ObviVia {

  /// <summary>
  /// A popup control that has a MonthYearPicker inside of it when popped up and a toggle button for popping it up. 
  /// </summary>
  /// <remarks>
  /// To Use:
  /// <code>
  /// &lt;%@ Register TagPrefix="date" Namespace="GarlaNia.ObviVia" Assembly="ObviVia" %>
  /// &lt;date:PopupMonthYearPicker id="PopInstance1" runat="server">
  ///   &lt;date:MonthYearPicker id="picker1" runat="server"/>
  /// &lt;/date:PopupMonthYearPicker>
  /// </code>
  /// </remarks>
  [ToolboxData("<{0}:PopupMonthYearPicker runat=server></{0}:PopupMonthYearPicker>"),
  PersistChildren(false),
  ParseChildren(false),
  ControlBuilderAttribute(typeof(PopupMonthYearPickerControlBuilder))
  ]
	public class PopupMonthYearPicker : PopupBase {

		/// <summary>
		/// This property holds MonthYearPicker, which is the popup panel control this class uses.
		/// It is declarative only: Do not set it from code-behind (use xPopupPanel only).
		/// </summary>
    /// <remarks>
    /// Its only available at runtime in code. No events are available for it, either. If
    /// you need the Day of Month selection event, use MonthYearPicker instead of 
    /// this class.
    /// </remarks>
		[
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
	  PersistenceMode(PersistenceMode.InnerProperty), CategoryAttribute("Popup Panel"),
	  NotifyParentProperty(true), DescriptionAttribute("The MonthYearPicker control."),
    MergablePropertyAttribute(false), TypeConverter(typeof(PropertyGridTypeConverter)),
    Editor(typeof(PropertyGridUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public MonthYearPicker xMonthYearPicker
    {
      get
      {
        EnsureChildControls();
        // This cast assumes the panel is a MonthYearPicker. InstallPopupPanel only ever installs
        // one, but the getter returns null before a panel exists.
        return (MonthYearPicker) xPopupPanel;
      }
    }


    #region Override Some Properties


    /// <summary>
    /// Overridden to provide a different default value.
    /// </summary>
    [DefaultValue("MYPTogglePicker")]
    public override string CssClass
    {
      get{return base.CssClass;}
      set{base.CssClass = value;}
    }
    /// <summary>
    /// Overridden to provide a different default value.
    /// </summary>
    [DefaultValue("MYPTogglePickerPressed")]
    public override string xPressedCssClass
    {
      get{return base.xPressedCssClass;}
      set{base.xPressedCssClass = value;}
    }
    /// <summary>
    /// Overridden to provide a different default value.
    /// </summary>
    [DefaultValue("/aspnet_client/ObviVia/Appearance/SmallDownArrow.gif")]
    public override string xToggleImageUrl
    {
      get{return base.xToggleImageUrl;}
      set{base.xToggleImageUrl = value;}
    }
    /// <summary>
    /// Overridden to provide a different default value.
    /// </summary>
    [DefaultValue(ToggleType.Image)]
    public override ToggleType xToggleType
    {
      get{return base.xToggleType;}
      set{base.xToggleType = value;}
    }

    /// <summary>
    /// Not used.
    /// </summary>    
    [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool EnableViewState
    {
      get{return base.EnableViewState;}
      set{base.EnableViewState = value;}
		}

		#endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public PopupMonthYearPicker() 
    {
      // These constructor values match the DefaultValue attributes above, so the designer won't
      // persist them as changes.
      this.CssClass = "MYPTogglePicker";
      xPressedCssClass = "MYPTogglePickerPressed";
      xToggleImageUrl = "/aspnet_client/ObviVia/Appearance/SmallDownArrow.gif";
      xToggleType = ToggleType.Image;
    }

    #region "Internal Methods"
    /// <summary>
    /// Overridden to find the popup panel and capture it as xPopupPanel only when its
    /// a MonthYearPicker class.
    /// </summary>
    /// <param name="pObject"></param>
    protected override void AddParsedSubObject(object pObject)
    {
      // Only a MonthYearPicker child becomes the popup panel. Any other parsed content is added as
      // an ordinary child.
      if (pObject is MonthYearPicker)
			{
        xPopupPanel = (MonthYearPicker) pObject;
      }
      else
      {
        base.AddParsedSubObject(pObject);
      }
    }

    /// <summary>
    /// Overridden to set xMonthYearPicker attributes
    /// </summary>
    /// <param name="e"></param>
    /// <remarks>
    /// It passes the licensing on to xMonthYearPicker and sets its IsPopup attribute.
    /// </remarks>
    protected override void OnPreRender(System.EventArgs e) 
    {
			// The base runs first, so the picker already has its IsPopup attribute and positioning
			// before the licensing is copied to it.
			base.OnPreRender(e);

      // pass the licensing and the popup flag to the picker
      if (!fInDesignModeB) 
      { 
        MonthYearPicker oPicker = xMonthYearPicker;
        oPicker.xLicensing = xLicensing;
				oPicker.Attributes["IsPopup"] = "true";
      }
    }


    // Copies or creates the PopUp panel.
    /// <summary>
    /// Overridden to create and return the MonthYearPicker instance only.
    /// </summary>
    /// <returns></returns>
    protected override IPopupBasePanel InstallPopupPanel() 
    {
      IPopupBasePanel oPopup;

      // see if panel already exists
      if (xMonthYearPicker != null) 
      {
        oPopup = xMonthYearPicker;
      }
      else 
      {
        oPopup = new NestedMonthYearPicker();
      }
      return oPopup;
		}
    #endregion

  }



  /// <summary>
  /// Use with CS_Calendar control to get a popup to work with it.
  /// </summary>
  [ToolboxData("<{0}:PopupMonthYearPickerForCS_Calendar runat=server></{0}:PopupMonthYearPickerForCS_Calendar>"),
  ToolboxItem(false)
  ]
  public class PopupMonthYearPickerForCS_Calendar : PopupMonthYearPicker
  {
		#region Properties
    /// <summary>
    /// Determines if properties related to the Next Month and Prev Month command buttons
    /// on CS_Calendar will overwrite the Next Years and Prev Years command buttons on 
    /// MonthYearPicker. The programmer should setup the properties directly on 
    /// MonthYearPicker when this is false.
    /// </summary>
    [DescriptionAttribute("Determines if properties related to the Next Month and Prev Month command buttons on CS_Calendar will overwrite the Next Years and Prev Years command buttons on MonthYearPicker."),
    CategoryAttribute("Behavior"),
    DefaultValue(true),
    NotifyParentProperty(true)]
    public bool xCopyMoveYearCommandsB
    {
      get
      {
        return fCopyMoveYearCommandsB;
      }
      set
      {
        fCopyMoveYearCommandsB = value;
      }
    }

    /// <summary>
    /// Private.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string ID
    {
      get
      {
        return base.ID;
      }
      set
      {
        base.ID = value;
      }
    }

    /// <summary>
    /// Private.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string xLicensing
    {
      get
      {
        return base.xLicensing;
      }
      set
      {
        base.xLicensing = value;
      }
    }

    /// <summary>
    /// Overridden to provide a default value of "15"
    /// </summary>
    [DefaultValue(typeof(short), "15")]
    public override short xHorizPositionOffset
    {
      get
      {
        return base.xHorizPositionOffset;
      }
      set
      {
        base.xHorizPositionOffset = value;
      }
    }


		#endregion

    #region "Internal Variables and Properties"
    /// <summary>
    /// The object creating an instance of this class.
    /// </summary>
    public CS_Calendar fOwner = null;
    // determine if the xMoveYearCommands properties should transfer to MonthYearPicker
    protected bool fCopyMoveYearCommandsB = true;

    /// <summary>
    /// Constructor expecting the owner of this object.
    /// </summary>
    /// <param name="pOwner"></param>
    public PopupMonthYearPickerForCS_Calendar(CS_Calendar pOwner)
    {
      fOwner = pOwner;
      // These constructor values match the DefaultValue(15) attribute, so the designer treats 15
      // as the unchanged value.
      xHorizPositionOffset = 15;
    }
    public PopupMonthYearPickerForCS_Calendar()
    {
      // With this constructor fOwner stays null, and OnPreRender and GetOnClickScript would then
      // fail when they read the owner.
      xHorizPositionOffset = 15;
    }
    #endregion


    /// <summary>
    /// Overridden to send the calendar properties through MonthYearPicker and create
    /// internal calls for accepting the changes into the calendar.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(System.EventArgs e)
    {


      MonthYearPicker oPicker = xMonthYearPicker;
      // When the picker is missing, the base OnPreRender is skipped entirely, so no toggle is set
      // up.
      if (oPicker == null)   // must be in Edit mode, so don't continue
        return;

      // The calendar's settings are copied before base.OnPreRender, so the picker is configured
      // before its own pre-render.
      oPicker.xMinDate = fOwner.xMinDate;
      oPicker.xMaxDate = fOwner.xMaxDate;
      if (xCopyMoveYearCommandsB == true)
      {
        oPicker.xPrevYearsButtonText = fOwner.xPrevMonthButtonText;
        oPicker.xPrevYearsButtonImageUrl = fOwner.xPrevMonthButtonImageUrl;
        oPicker.xNextYearsButtonText = fOwner.xNextMonthButtonText;
        oPicker.xNextYearsButtonImageUrl = fOwner.xNextMonthButtonImageUrl;
      }
      oPicker.xDateTimeFormatInfo = fOwner.xDateTimeFormatInfo;
      // Both NextToMonth and BelowMonth map to Auto. A ShowYear value not listed here leaves the
      // picker's position unchanged.
      switch (fOwner.xShowYear)
      {
        case ShowYear.NextToMonth:
        case ShowYear.BelowMonth: oPicker.xYearTablePosition = YearTablePosition.Auto;
          break;
        case ShowYear.LeftOfMonth: oPicker.xYearTablePosition = YearTablePosition.Left;
          break;
        case ShowYear.RightOfMonth: oPicker.xYearTablePosition = YearTablePosition.Right;
          break;
      }

      base.OnPreRender(e);

      if (!fInDesignModeB)
      {
        // This call is appended to any existing handler text, so handlers the page set itself
        // still run.
        oPicker.xOnSelectionChanged += "CSC_TransferMonthYearToCalendar('" + fOwner.ClientID + "', '" + oPicker.ClientID + "');";
      }

    }


    /// <summary>
    /// Overridden to return a statement that includes CSC_OnPopupMonthYearPicker
    /// </summary>
    /// <returns></returns>
    public override string GetOnClickScript()
    {
      // The calendar hook runs before the standard toggle call.
      return "CSC_OnPopupMonthYearPicker('" + fOwner.ClientID + "','" + xMonthYearPicker.ClientID + "');" + base.GetOnClickScript();
    }

  }


  /// <summary>
  /// Used with MonthYearTextBox's xPopupPicker property.
  /// </summary>
  [ToolboxData("<{0}:PopupMonthYearPickerForMYTextBox runat=server></{0}:PopupMonthYearPickerForMYTextBox>"),
  ToolboxItem(false)
  ]
  public class PopupMonthYearPickerForMYTextBox : PopupMonthYearPicker
  {

		#region Editor Properties
    /// <summary>
    /// Private.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string ID
    {
      get
      { return base.ID; }
      set
      { base.ID = value; }
    }

    /// <summary>
    /// Private.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string xLicensing
    {
      get
      { return base.xLicensing; }
      set
      { base.xLicensing = value; }
    }

    /// <summary>
    /// Overridden to provide a different default value.
    /// </summary>
    [DefaultValue("/aspnet_client/ObviVia/Appearance/Calendar.jpg")]
    public override string xToggleImageUrl
    {
      get
      {
        return base.xToggleImageUrl;
      }
      set
      {
        base.xToggleImageUrl = value;
      }
    }

    #endregion

    /// <summary>
    /// The control that owns this picker.
    /// </summary>
    public MonthYearTextBox fOwner = null;

    /// <summary>
    /// Contructor expecting the owner.
    /// </summary>
    /// <param name="pOwner"></param>
    public PopupMonthYearPickerForMYTextBox(MonthYearTextBox pOwner)
    {
      fOwner = pOwner;
      xToggleImageUrl = "/aspnet_client/ObviVia/Appearance/Calendar.jpg";
    }
    public PopupMonthYearPickerForMYTextBox()
    {
      xToggleImageUrl = "/aspnet_client/ObviVia/Appearance/Calendar.jpg";
    }

    /// <summary>
    /// Overridden to configure MonthYearPicker and the script related to the Owner.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(System.EventArgs e)
    {

      // We need the Form on the popup to inherit the properties of the host control
      if (!fInDesignModeB)
      {
        // The picker takes the text box's date range and format before base.OnPreRender runs.
        MonthYearPicker oPicker = xMonthYearPicker;
        oPicker.xMinDate = fOwner.xMinDate;
        oPicker.xMaxDate = fOwner.xMaxDate;
        oPicker.xDateTimeFormatInfo = fOwner.xDateTimeFormatInfo;
      }
      base.OnPreRender(e);

      if (!fInDesignModeB)
      {
        MonthYearPicker oPicker = xMonthYearPicker;
        oPicker.xOnSelectionChanged += "MYTB_TransferMonthYearToTextBox('" + fOwner.ClientID + "', '" + oPicker.ClientID + "');";
      }

    }


    /// <summary>
    /// Overridden to include a client script call to MonthYearTextBox.
    /// </summary>
    /// <returns></returns>
    public override string GetOnClickScript()
    {
      // If MYTB_OnPopup returns false, the click stops and the popup is never toggled. The owner's
      // popup id is its ClientID + "_PU".
      return "if (!MYTB_OnPopup('" + fOwner.ClientID + "','" + fOwner.ClientID + "_PU')) return false;" + base.GetOnClickScript();
    }
  }





  #region Nested MonthYearPicker and the PopupMonthYearPickerControlBuilder





  // A special class used internally that hides the properties managed by the popup
  // control. We don't want the user to take these settings.
  [ParseChildren(true),
  PersistChildren(false),
  ToolboxItem(false)
  ]
  public class NestedMonthYearPicker : MonthYearPicker
  {
    // grey them all out
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string ID
    {
      get { return base.ID; }
      set { base.ID = value; }
    }

    /// <summary>
    /// ID, Visible and licensing are hidden from the designer because the enclosing popup control
    /// sets them.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Visible
    {
      get { return base.Visible; }
      set { base.Visible = value; }
    }


    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string xLicensing
    {
      get { return base.xLicensing; }
      set { base.xLicensing = value; }
    }
  }

  /// <summary>
  /// This class is used to determine the translation from AspX to controls for 
  /// PopupMonthYearPicker.
  /// </summary>
  /// <remarks>
  /// This is important so we recognize the difference between the different types 
  /// of panels that can be used as xMonthYearPicker.
  /// Currently, there is only MonthYearPicker and it always gets translated to NestedMonthYearPicker, 
  /// which is hidden from the IDE.
  /// </remarks>
  public class PopupMonthYearPickerControlBuilder : System.Web.UI.ControlBuilder
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public PopupMonthYearPickerControlBuilder()
    { }


    /// <summary>
    /// Translates the ASP.Net tag into a control and returns the class 
    /// for the newly created object.
    /// </summary>
    /// <param name="pTagName"></param>
    /// <param name="pAttribs"></param>
    /// <returns></returns>
    public override System.Type GetChildControlType(string pTagName, System.Collections.IDictionary pAttribs)
    {
      // The tag name is compared without regard to case, so any spelling of the xMonthYearPicker
      // tag builds a NestedMonthYearPicker.
      if (pTagName.ToLower() == "xmonthyearpicker")
      {
        return typeof(NestedMonthYearPicker);
      }
      return base.GetChildControlType(pTagName, pAttribs);
    }

    /// <summary>
    /// Overridden to specify that whitespace is not allowed between tags.
    /// </summary>
    /// <returns></returns>
    public override bool AllowWhitespaceLiterals()
    {
      // Whitespace between the child tags creates no literal controls, so only the picker is left
      // as a parsed child.
      return false;
    }
  }


	#endregion

}
