using System;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GarlaNia.ObviVia;
using System.ComponentModel;
namespace GarlaNia.PopupBaseClasses
{
	/// <summary>
	/// A common base class for the various popup controls. Its a no-nonsense popup control,
	/// providing a minimal design for useful popup behaviors.
	/// </summary>
  [PersistChildren(false),
   DesignerAttribute(typeof(PopupBaseDesigner)),
   ParseChildren(true)]
	[SecurityPermission(SecurityAction.Demand, Unrestricted=true)]
	public abstract class PopupBase : WebControl, ITrueBrowser
	{
		// design-time, runtime, for internal use
    /// <summary>
    /// True when this is running in design-mode.
    /// </summary>
		protected bool fInDesignModeB = false;
		// persisted properties
    /// <summary>
    /// The serial number(s) associated with your licenses for this product. Leave blank for 
    /// Trial licenses. See instructions for others.
    /// </summary>
    protected string fLicensing = "";
    /// <summary>
    /// Holds the toggle control.
    /// </summary>
    protected Control fToggleControl = null;
    /// <summary>
    /// Holds the popup panel.
    /// </summary>
    protected IPopupBasePanel fPopupPanel = null;
    /// <summary>
    /// The type of control used for the toggle.
    /// </summary>
    protected ToggleType fToggleType = ToggleType.Text;
    /// <summary>
    /// The alignment of the toggle button when it is an image.
    /// </summary>
    protected ImageAlign fToggleImageAlign = ImageAlign.Top;
    /// <summary>
    /// The Cascading Style Sheet for the toggle control.
    /// </summary>
    protected string fCssClass = "";
    /// <summary>
    /// The Cascading Style Sheet for the toggle control when the mouse is down on it.
    /// </summary>
    protected string fPressedCssClass = "";
    /// <summary>
    /// The text shown for the Toggle command.
    /// </summary>
    protected string fToggleText = "...";
    /// <summary>
    /// A Url to an image for the toggle button.
    /// </summary>
    protected string fToggleImageUrl = "";
    /// <summary>
    /// Horizontal position of the popup panel relative to the toggle control.
    /// </summary>
    protected HorizPosition fHorizPosition = HorizPosition.RightSidesAlign;
    /// <summary>
    /// Horizontal adjustment in pixels.
    /// </summary>
    protected short fHorizPositionOffset = 0;
    /// <summary>
    /// Vertical position of the popup panel relative to the toggle control.
    /// </summary>
    protected VertPosition fVertPosition = VertPosition.PopupBelow;
    /// <summary>
    /// Vertical adjustment in pixels.
    /// </summary>
    protected short fVertPositionOffset = 0;
    /// <summary>
    /// Client side javascript called when popping up.
    /// </summary>
    protected string fOnPopup = "";
    /// <summary>
    /// Client side javascript called when popping down.
    /// </summary>
    protected string fOnPopDown = "";
    /// <summary>
    /// The serial number(s) associated with your licenses for this product. Leave blank for Trial licenses. 
    /// See instructions for others.
    /// </summary>
    [DescriptionAttribute("The serial number(s) associated with your licenses for this product. Leave blank for Trial licenses. See instructions for others."),
      CategoryAttribute("Default")]
    public virtual string xLicensing 
    { 
      get{return fLicensing;}
      set {fLicensing = value;}
		}
    /// <summary>
    /// Always true. Its overridden to return false, if the control doesn't use licensing.
    /// </summary>
    protected virtual bool xSupportsLicensesB
    { get {return true;}}

		/// <summary>
		/// Specify the toggle control instance to use when xToggleType is a FormsControl.
		/// You also need to override xToggleType in your class so that it always equals FormsControl.
		/// </summary>
    /// <remarks>
    /// It is <b>NOT</b> persisted. 
    /// The calling page must use its ID inside InstallToggleControl to install
    /// the control.
    /// </remarks>
    [BrowsableAttribute(false),
     CategoryAttribute("Toggle Control"), 
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual Control xToggleControl
    { 
      get{ return fToggleControl; }
      set{fToggleControl = value;}
    }
    /// <summary>
    /// Generally, hidden with the exception of the base designer. This property actually
    /// contains the popup panel.
    /// </summary>
    [BrowsableAttribute(false),
     CategoryAttribute("Popup Panel"), 
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected IPopupBasePanel xPopupPanel
    {
      get{return fPopupPanel;}
      set{fPopupPanel = value;}
		}

    /// <summary>
    /// Selects the type of control used for the toggle (unless the class is overridden to support additional toggles).
    /// </summary>
    [DefaultValue(ToggleType.Text),
      DescriptionAttribute("Selects the type of control used for the toggle (unless the class is overridden to support additional toggles)"),
      CategoryAttribute("Toggle Control")]
    public virtual ToggleType xToggleType
    {
      get{return fToggleType;}
      set{fToggleType = value;}
    }

    /// <summary>
    /// The alignment of the toggle button when it is an image.
    /// </summary>
    [DefaultValue(ImageAlign.Top),
      DescriptionAttribute("The alignment of the toggle button when it is an image."),
      CategoryAttribute("Toggle Control")]
    public virtual ImageAlign xToggleImageAlign
    {
      get{return fToggleImageAlign;}
      set{fToggleImageAlign = value;}
		}

    /// <summary>
    /// The Cascading Style Sheet for the toggle control. It does not affect the PopupControl.
    /// </summary>
    [DescriptionAttribute("The Cascading Style Sheet for the toggle control. It does not affect the PopupControl."), 
      CategoryAttribute("Toggle Control")]
    public override string CssClass
    {
      get{return fCssClass;}
      set{fCssClass = value;}
		}

    /// <summary>
    /// The Cascading Style Sheet for the toggle control when the mouse is down on it.
    /// </summary>
    [DefaultValue(""),
      DescriptionAttribute("The Cascading Style Sheet for the toggle control when the mouse is down on it."),
      CategoryAttribute("Toggle Control")]
    public virtual string xPressedCssClass
    {
      get{return fPressedCssClass;}
      set{fPressedCssClass = value.Trim();}
		}

    /// <summary>
    /// The text shown for the Toggle command when no image is supplied in xToggleImageUrl.
    /// </summary>
    [DefaultValue("..."),
      CategoryAttribute("Toggle Control"),
      DescriptionAttribute("The text shown for the Toggle command when no image is supplied in xToggleImageUrl.")]
    public virtual string xToggleText
    {
      get{return fToggleText;}
      set{fToggleText = value.Trim();}
		}

    /// <summary>
    /// A Url to an image for the toggle button.
    /// </summary>
    [DefaultValue(""),CategoryAttribute("Toggle Control"),
      DescriptionAttribute("A Url to an image for the toggle button.")]
    public virtual string xToggleImageUrl
    {
      get{return fToggleImageUrl;}
      set{fToggleImageUrl = value.Trim();}
		}

    /// <summary>
    /// Position the popup panel relative to the toggle control.
    /// </summary>
    [DefaultValue(HorizPosition.RightSidesAlign),
      DescriptionAttribute("Position the popup panel relative to the toggle control."),
      CategoryAttribute("Popup Panel")]
    public virtual HorizPosition xHorizPosition
    {
      get{return this.fHorizPosition;}
      set{fHorizPosition = value;}
    }

    /// <summary>
    /// Adjusts the horizontal position of the popup by a number of pixels to allow more precise 
    /// positioning for xHorizontalPosition.
    /// </summary>
    [DefaultValue(typeof(short),"0"),
      DescriptionAttribute("Adjusts the horizontal position of the popup by a number of pixels to allow more precise positioning for xHorizontalPosition."),
      CategoryAttribute("Popup Panel")]
    public virtual short xHorizPositionOffset
    {
      get{return this.fHorizPositionOffset;}
      set{fHorizPositionOffset = value;}
    }

    /// <summary>
    /// Position the popup panel relative to the toggle control.
    /// </summary>
    [DefaultValue(VertPosition.PopupBelow),
      DescriptionAttribute("Position the popup panel relative to the toggle control."),
      CategoryAttribute("Popup Panel")]
    public virtual VertPosition xVertPosition
    {
      get{return fVertPosition;}
      set{fVertPosition = value;}
    }

    /// <summary>
    /// Adjusts the vertical position of the popup by a number of pixels to allow more precise 
    /// positioning for xVertPosition.
    /// </summary>
    [DefaultValue(typeof(short),"0"),
      DescriptionAttribute("Adjusts the vertical position of the popup by a number of pixels to allow more precise positioning for xVertPosition."),
      CategoryAttribute("Popup Panel")]
    public virtual short xVertPositionOffset
    {
      get{return fVertPositionOffset;}
      set{fVertPositionOffset = value;}
    }

    /// <summary>
    /// Specify a client side javascript function that is called when the control is popping up.
    /// </summary>
    [DefaultValue(""),
      DescriptionAttribute("Specify a client side javascript function that is called when the control is popping up."),
      CategoryAttribute("Behavior"),
      MergablePropertyAttribute(false)]
    public virtual string xOnPopup
    {
      get{return fOnPopup;}
      set{fOnPopup = value;}
    }

    /// <summary>
    /// Specify a client side javascript function that is called when the control is popping down.
    /// </summary>
    [DefaultValue(""),
      CategoryAttribute("Behavior"),
      DescriptionAttribute("Specify a client side javascript function that is called when the control is popping down."),
      MergablePropertyAttribute(false)]
    public virtual string xOnPopDown
    {
      get{return fOnPopDown;}
      set{fOnPopDown = value;}
    }



    /// <summary>
    /// The version and info about the browser local to the remote user.
    /// </summary>
    [BrowsableAttribute(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TrueBrowser xTrueBrowser
    {
      get
      {
        // The browser info is looked up once, on first access, and cached in fTrueBrowser. It
        // needs Page, so reading it before the control is on a page is not supported.
        if (fTrueBrowser == null)
        {
          fTrueBrowser = CommonFunctions.GetTrueBrowser(Page);
        }
        return fTrueBrowser;
      }
    }

		// non-persisted properties
    // state
    /// <summary>
    /// The browser information, once it has been determined.
    /// </summary>
    protected TrueBrowser fTrueBrowser = null;
    // Holds child controls
    /// <summary>
    /// Holds the text control when its used for the toggle.
    /// </summary>
    protected Label fToggleLabel = null;
    /// <summary>
    /// Holds the image control when its used for the toggle.
    /// </summary>
    protected Image fToggleImage = null;
    /// <summary>
    /// Holds the button control when its used for the toggle.
    /// </summary>
    protected HtmlInputButton fToggleButton = null;





		#region Override Methods
    /// <summary>
    /// Overridden to create the toggle child controls and, outside of design mode, install the popup panel.
    /// </summary>
		protected override void CreateChildControls() 
		{
      // Ensure that we know the browser capabilities
      TrueBrowser oTrueBrowser = xTrueBrowser;

      // All three possible toggles are always created hidden and without view state.
      // GetToggleControl later shows just one of them, so switching the toggle type needs no
      // rebuild.
      fToggleLabel = new Label();
      fToggleLabel.Visible = false;
			fToggleLabel.EnableViewState = false;
			Controls.Add(fToggleLabel);

			fToggleImage = new Image();
      fToggleImage.Visible = false;
      fToggleImage.EnableViewState = false;
      Controls.Add(fToggleImage);

			fToggleButton = new HtmlInputButton("button");
      fToggleButton.EnableViewState = false;
      fToggleButton.Visible = false;
      Controls.Add(fToggleButton);

			base.CreateChildControls();
			
      // At design time no panel is installed, so xPopupPanel keeps whatever value it already had.
      if (!fInDesignModeB) 
      {
        xPopupPanel = InstallPopupPanel();
				Controls.Add((Control) xPopupPanel);
				((Control) xPopupPanel).ID = this.ID + "_PN";

			}

		}

		/// <summary>
		/// Raises the PreRender event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnPreRender(EventArgs e) 
		{
			if (!fInDesignModeB && this.ID == null)
			{
				throw new Exception("Please assign the ID property to this Popup control.");
			}

      // The toggle's ID is "<ID>_TG". GetOnClickScript builds the same client id from ClientID +
      // "_TG", and the two must keep matching.
      xToggleControl = GetToggleControl();
      xToggleControl.ID = this.ID + "_TG";
			// Licensing is checked only at runtime, and only by controls that don't override
			// xSupportsLicensesB to false.
			if (!fInDesignModeB && xSupportsLicensesB) 
			{
				ControlLicensing.CheckLicense(fLicensing, this);
			}

      // fTrueBrowser was filled by the xTrueBrowser read in CreateChildControls, which therefore
      // has to run before this point.
      if (fTrueBrowser.xSupportsPopupsB == false)
      {
        // When the browser cannot show popups, the control, its toggle and its panel are all
        // hidden and no script is registered.
        Visible = false;
        xToggleControl.Visible = false;
        ((Control) xPopupPanel).Visible = false;
        return;
      }
      else
      {
        xToggleControl.Visible = true;
        if (!fInDesignModeB) 
				{
					CommonFunctions.RegisterGlobalScriptFile(Page);

          // tell the popup panel that this is a popup.
          ((WebControl) xPopupPanel).Attributes["IsPopup"] = "true";
          // The panel is absolutely placed at 0,0. The HPos/VPos attributes added below let the
          // client script move it next to the toggle.
          xPopupPanel.xPositioning = Positioning.Absolute;
          xPopupPanel.xTop = new Unit("0px");
          xPopupPanel.xLeft = new Unit("0px");

          // A zero ZOrder counts as unset and is raised to 30000 so the panel draws above the
          // page. Any other value is kept.
          if (xPopupPanel.xZOrder == 0) 
          {
            xPopupPanel.xZOrder =  30000;
          }

          // This handler expects the global script file registered above.
          Attributes["onfocus"] = "JavaScript: PDP_HideFocus('" + this.ClientID + "', true);";
          // this is going to initially hide the popup panel. If we don't, then we can
          // get Flicker on popups that initially slide downward.
          xPopupPanel.xInitiallyVisibleB = false;

          // The same toggle wiring is applied to WebControl and HtmlControl toggles, each through
          // its own Enabled or Disabled API. Any other kind of toggle gets no click handler.
          string s = "JavaScript: " + GetOnClickScript();
          if (xToggleControl is WebControl)   
          {
            WebControl wc = (WebControl) xToggleControl;
            wc.Attributes["onclick"] = s;
            // The enum names are lowercased. For example, HorizPosition.RightSidesAlign becomes
            // "rightsidesalign", and the client script has to match that text.
            wc.Attributes["HPos"] = xHorizPosition.ToString().ToLower();
            wc.Attributes["VPos"] = xVertPosition.ToString().ToLower();
            wc.Attributes["HPosOf"] = xHorizPositionOffset.ToString();
            wc.Attributes["VPosOf"] = xVertPositionOffset.ToString();
            wc.Enabled = Enabled;
            if (wc.Enabled == false)
            {
              // Browsers that can't disable img or span elements get the toggle hidden instead, so
              // it can't be clicked.
              if (!fTrueBrowser.xSupportsDisabledOnImgAndSpanB)
              {
                wc.Style["visibility"] = "hidden";
              }
            }
          }
          else if (xToggleControl is HtmlControl)   
          {
            HtmlControl hc = (HtmlControl) xToggleControl;
            hc.Attributes["onclick"] = s;
            hc.Attributes["HPos"] = xHorizPosition.ToString().ToLower();
            hc.Attributes["VPos"] = xVertPosition.ToString().ToLower();
            hc.Attributes["HPosOf"] = xHorizPositionOffset.ToString();
            hc.Attributes["VPosOf"] = xVertPositionOffset.ToString();
            hc.Disabled = !Enabled;
            if (hc.Disabled == true)
            {
              if (!fTrueBrowser.xSupportsDisabledOnImgAndSpanB)
              {
                hc.Style["visibility"] = "hidden";
              }
            }
          }
          WebControl wcPU = (WebControl) xPopupPanel;
          // An empty handler string leaves out the attribute altogether.
          if (xOnPopup != "")
            wcPU.Attributes["onpopup"] = "javascript: " + xOnPopup;
          if (xOnPopDown != "")
            wcPU.Attributes["onpopdown"] = "javascript: " + xOnPopDown;
        }
			}
			base.OnPreRender(e);
		}




		#endregion


    #region instance methods
    /// <summary>
    /// Creates the PopupBasePanel object. 
    /// </summary>
    /// <returns></returns>
    protected abstract IPopupBasePanel InstallPopupPanel();

		/// <summary>
		/// Determines which toggle control to use based on the Toggle type, the image url, and the text. It sets up
		/// the internally managed control and returns it.
		/// </summary>
		/// <returns></returns>
		protected virtual Control GetToggleControl() 
		{
      Control oToggle;

      // Only show one: hide all of them first
      fToggleLabel.Visible = false;
      fToggleButton.Visible = false;
      fToggleImage.Visible = false;
      // make sure the image exists
      xToggleImageUrl = CommonFunctions.ValidateImageUrl(xToggleImageUrl, fTrueBrowser);
      // When ValidateImageUrl returns "", an Image toggle falls back to Text.
      if (xToggleImageUrl == "" && xToggleType == ToggleType.Image) 
      {
        xToggleType = ToggleType.Text;
      }

      switch (xToggleType) 
      {
          // text
        case ToggleType.Text:
          fToggleLabel.Text = xToggleText;
          fToggleLabel.CssClass = fCssClass;
          if (!fInDesignModeB)
          {
            // Press styling is wired only at runtime. The empty client id means this label gets no
            // image swap.
            CommonFunctions.SetupButtonPress(fToggleLabel.Attributes, "", 
              CssClass, xPressedCssClass, "");
          }
          oToggle =  fToggleLabel;
          break;
          // button
        case ToggleType.Button:
          fToggleButton.Value = xToggleText;
          if (fCssClass != "")
          {
            fToggleButton.Attributes["class"] = fCssClass;
          }
          oToggle =  fToggleButton;
          break;
          // image
        case ToggleType.Image:
          fToggleImage.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(xToggleImageUrl);
          fToggleImage.CssClass = fCssClass;
          // This sets the same "_TG" ID that OnPreRender later gives the toggle.
          fToggleImage.ID = this.ID + "_TG";
          fToggleImage.ImageAlign = xToggleImageAlign;
          if (!fInDesignModeB) 
          {
            CommonFunctions.SetupButtonPress(fToggleImage.Attributes, 
              fToggleImage.ClientID,
              CssClass,  xPressedCssClass,
              xToggleImageUrl);
          }
          oToggle =  fToggleImage;
          break;
        default:
          // A ToggleType value not handled here returns null, and OnPreRender would then fail when
          // it sets the ID.
          oToggle = null;
          break;
      }
      return (oToggle);
    }

    /// <summary>
    /// Returns a concatenated string of client-script calls, for the specific setup for the
    /// toggle control. This can be specified as the OnClick handler, but its also useful in
    /// manual calls to the Popup's methods.
    /// </summary>
    /// <returns></returns>
    public virtual string GetOnClickScript()
    {
      // The toggle's client id is rebuilt here as ClientID + "_TG". It has to match the ID set on
      // the toggle in OnPreRender.
      return "PDP_TogglePopup('" + ClientID + "_TG', '" + 
        ((Control) xPopupPanel).ClientID + "');";
    }

    /// <summary>
    /// Prepares the control's child controls so it can be shown at design-time within the IDE.
    /// </summary>
    public virtual void RenderAtDesignTime() 
    {
      // The flag makes CreateChildControls and OnPreRender skip panel installation, scripts and
      // licensing. The finally block restores it even when rendering throws.
      fInDesignModeB = true;
      try 
      {
        CreateChildControls();
        OnPreRender(EventArgs.Empty);
      }
      finally 
      {
        fInDesignModeB = false;
      }
    }
  
  
    #endregion
  }
	
}
