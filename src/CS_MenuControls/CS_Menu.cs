using System;
using System.Collections;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using GarlaNia.RegisterScriptsClasses;
using GarlaNia.PopupBaseClasses;
using GarlaNia.ObviVia;

namespace GarlaNia.CS_MenuControls
{



  /// <summary>
  /// The user control
  /// </summary>
  [ToolboxItem(false),
   ControlBuilder(typeof(CS_MenuControlBuilder)),
   ToolboxData("<{0}:CS_Menu runat=server></{0}:CS_Menu>"),
   ParseChildren(false), PersistChildren(false),
   ToolboxBitmap(typeof(GarlaNia.ObviVia.CommonFunctions), "CS_Menu.bmp"),
   Designer(typeof(CS_MenuDesigner))
  ]
  public class CS_Menu : PopupBasePanel, IParserAccessor
  {
    /* Suggested CSS properties:
     
    ::::Definition of the overall look of the control (including border attributes):
    table.PDPContextMenu { border: 3px ridge orange; 
                           border-collapse: separate;
                           border-spacing: 2px;
                           font-family: Arial;
                           font-size: 8pt;
                           font-weight: bold;
                           color: white;
                           background-color: black;
                         }
                         
                         
     */
     
     
     
    #region Data Members

    protected Table fMenuTable = null;

    protected string fLicensing = "";
    protected MenuCommandList fItems = new MenuCommandList();
    protected ClickList fClickList = new ClickList();
    
    protected Color fSeparatorColor = Color.Gray;
    protected Color fSelectedBackColor = Color.MediumBlue;
    protected Color fSelectedForeColor = Color.White;
    protected Color fHintBackColor = Color.LightYellow;
    protected Color fHintForeColor = Color.Brown;
    protected Color fHintSelectedBackColor = Color.MediumBlue;
    protected Color fHintSelectedForeColor = Color.White;

    protected Color fHintGroupBorderColor = Color.LightGray;
    protected BorderStyle fHintGroupBorderStyle = BorderStyle.Inset;
    protected string fHintGroupBorderWidth = "thin";

    #endregion Data Members
    #region Properties

    [Category("Default"),
     Description("The serial number(s) associated with your licenses for this product. Leave blank for Trial licenses. See instructions for others.")]
    public virtual string xLicensing
    {
      get { return fLicensing; }
      set { fLicensing = value; }
    }


    [Description("Determines if this menu pops up or is always shown."),
     DefaultValue(true),
     Category("Appearance")]
    public virtual bool xIsPopup
    {
      // Popup is stored as the inverse of the base class's initially-visible flag, so a popup menu
      // starts hidden and a non-popup menu is always shown.
      get { return ! xInitiallyVisibleB; }
      set { xInitiallyVisibleB = ! value; }
    }


    [Category("Data"),
    DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
    PersistenceMode( PersistenceMode.InnerDefaultProperty),
    Description("Holds a list of MenuCommandItems and MenuSeparatorItems. These are added to the menu in the order of this list."),
    MergableProperty(false)]
    public virtual MenuCommandList xItems
    {
      get { return fItems; }
    }

    [Category("Data"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    PersistenceMode(PersistenceMode.InnerProperty),
    Description("Holds a list of ClickItems."),
    MergableProperty(false)]
    public virtual ClickList xClickList
    {
      get { return fClickList; }
    }

    [Category("Appearance"),
     Description("Color of the bar in separator bars."),
     DefaultValue(typeof(Color), "Gray")]
    public virtual Color xSeparatorColor
    {
      get { return fSeparatorColor; }
      set { fSeparatorColor = value; }
    }

    [Category("Appearance"),
    Description("The background color of a command row that has the mouse over it."),
    DefaultValue(typeof(Color), "MediumBlue")]
    public virtual Color xSelectedBackColor
    {
      get { return fSelectedBackColor; }
      set { fSelectedBackColor = value; }
    }


    [Category("Appearance"),
    DefaultValue(typeof(Color), "White"),
    Description("The text fore color of a command row that has the mouse over it."),
    ]
    public virtual Color xSelectedForeColor
    {
      get { return fSelectedForeColor; }
      set { fSelectedForeColor = value; }
    }


    [Category("Appearance"),
    DefaultValue(typeof(Color), "LightYellow"),
    Description("The background color of a Hint row.") ]
    public virtual Color xHintBackColor
    {
      get { return fHintBackColor; }
      set { fHintBackColor = value; }
    }


    [Category("Appearance"),
    DefaultValue(typeof(Color), "Brown"),
    Description("The text fore color of a hint row.")
    ]
    public virtual Color xHintForeColor
    {
      get { return fHintForeColor; }
      set { fHintForeColor = value; }
    }

    [Category("Appearance"),
    DefaultValue(typeof(Color), "MediumBlue"),
    Description("The background color of a Hint row that has the mouse over it.")
    ]
    public virtual Color xHintSelectedBackColor
    {
      get { return fHintSelectedBackColor; }
      set { fHintSelectedBackColor = value; }
    }


    [Category("Appearance"),
    DefaultValue( typeof(Color), "White"),
    Description("The text fore color of a hint row that has the mouse over it.")
    ]
    public virtual Color xHintSelectedForeColor
    {
      get { return fHintSelectedForeColor; }
      set { fHintSelectedForeColor = value; }
    }






    [Category("Appearance"),
    DefaultValue(typeof(Color), "LightGray"),
    Description("The color for a border above and below a group of hint rows.")]
    public virtual Color xHintGroupBorderColor
    {
      get { return fHintGroupBorderColor; }
      set { fHintGroupBorderColor = value; }
    }

    [Category("Appearance"),
    DefaultValue(BorderStyle.Inset),
    Description("The style for a border above and below a group of hint rows.")]
    public virtual BorderStyle xHintGroupBorderStyle
    {
      get { return fHintGroupBorderStyle; }
      set { fHintGroupBorderStyle = value; }
    }

    [Category("Appearance"),
    DefaultValue("thin"),
    Description("The width for a border above and below a group of hint rows.")]
    public virtual string xHintGroupBorderWidth
    {
      get { return fHintGroupBorderWidth; }
      set { fHintGroupBorderWidth = value; }
    }



    /// <summary>
    /// default CSS class
    /// </summary>
    [DefaultValue("PDPContextMenu")]
    public override string CssClass {
      get {	return base.CssClass;	}
      set {	base.CssClass = value;	}
    }

    [DefaultValue(false)]
    public override bool EnableViewState {
      get { return base.EnableViewState; }
      set { base.EnableViewState = value; }
    }

    #endregion Properties
    #region Constructor

    public CS_Menu() : base()
    {
      CssClass = "PDPContextMenu";
      EnableViewState = false;
      xIsPopup = true;
    }
    #endregion Constructor
    #region AddParsedSubObject


    /// <summary>
    /// Overridden to add the item only to xItems.
    /// </summary>
    protected override void AddParsedSubObject(object pObj)
    {
      SmartAdd(pObj);
    }

    /// <summary>
    /// Add only places the item onto xItems, which is the default property. This routine
    /// adds the control to the correct collection based on its type AND does an "Add or
    /// Overwrite" when it finds a menu command item that matches a previous menu item.
    /// This lets you create a prefabricated menu, then quickly add
    /// new items or overwrite them, like, "Log off".
    /// </summary>
    public virtual bool SmartAdd(object pObj)
    {
      bool ret = true;
      // Returns false for any object that is not a click item, separator or command, so parsed
      // literal text and other controls are dropped instead of added to Controls.
      if (pObj is ClickItem)
      {
        fClickList.Add(pObj);
      }
      else if (pObj is MenuCommandSeparator)
      {
        fItems.Add(pObj);
      }
      else if (pObj is MenuCommandItem)
      {
        MenuCommandItem MCI = (MenuCommandItem)pObj;
        // A parsed command whose ID already exists is merged into the existing entry instead of
        // being added again. The entry keeps its position and its hint flag.
        MenuCommandItem current = fItems.FindByID(MCI.xCommandID);
        if (current != null)
        {
          // Allow the prefabricated menu to have things overridden here:
          if (MCI.xCommandLabel == "" && MCI.xCommandKey == "" && MCI.xOnClickScript == "")
            fItems.Remove(current);
          else
          {
            if (MCI.xCommandLabel != "")
              current.xCommandLabel = MCI.xCommandLabel;
            if (MCI.xCommandKey != "")
              current.xCommandKey = MCI.xCommandKey;
            if (MCI.xOnClickScript != "")
              current.xOnClickScript = MCI.xOnClickScript;
          }
        }
        else
          fItems.Add(pObj);
      }
      else
        ret = false;
      return ret;

    }
    #endregion

    #region Overridden Methods and Properties from PopupBasePanel

    /// <summary>
    /// Setups up the control heirarchy
    /// </summary>
    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      // A base table with a single cell that holds the menu table.
      Table base_table = new Table();
      Controls.Add(base_table);
      base_table.Width = new Unit( "100%");
      TableRow tr = new TableRow();
      base_table.Rows.Add(tr);
      TableCell tc = new TableCell();
      tr.Cells.Add(tc);
      tc.Width = new Unit("100%");
      base_table.CellSpacing = 2;
      base_table.CellPadding = 0;

      // Menu        
      fMenuTable = new Table();
      fMenuTable.EnableViewState = false;
      tc.Controls.Add(fMenuTable);

    }


    protected override void OnPreRender(EventArgs pE)
    {
      // Verify the License
      if ( ! fInDesignModeB)
       ControlLicensing.CheckLicense(fLicensing, this);
      if ( ! fInDesignModeB && this.ID == null)
        throw new Exception("Please assign the ID property to this CS_Menu control.");

      // Browsers without context-menu support get no menu at all. The control hides itself before
      // any rows or scripts are produced.
      if ( ! fTrueBrowser.xSupportsContextMenuB)
      {
        Visible = false;
        return;
      }

      // Must be ABSOLUTE positioning
      xPositioning = GarlaNia.PopupBaseClasses.Positioning.Absolute;
      xTop = new Unit( "0px" );
      xLeft = new Unit( "0px" );


      base.OnPreRender(pE);

      // Assign the ID to the control if not present - cuz CS_Menu checks for an ID in PopupBase.
      if (this.ID == "")
        this.ID = this.ClientID;

      // Name the child Table
      fMenuTable.ID = this.ID + "_MenuTable";


      
      fMenuTable.Font.MergeWith(Font);
      // Override the css attribute so we can set the width 
      if (this.Width.IsEmpty)
        this.Width = new Unit("200px");
      // The width is written as an inline style so it takes precedence over any width in the CSS
      // class. When no width is set it defaults to 200px.
      base.Style["width"] = Width.ToString();

      
      fMenuTable.Width = new Unit( "100%");
      fMenuTable.CellSpacing = 0;
      fMenuTable.Style["border-collapse"] = "separate";           // to ensule it renders properly in Netscape 
      fMenuTable.BackColor = this.BackColor;
      fMenuTable.ForeColor = this.ForeColor;

      // Cell 1 = Column1 - width="16" height="13"
      // Cell 2 = Command - width="90%"
      // Cell 3 = Accelerator - width="1*" 
      // Cell 4 = Column3 - width="16" height="13"
      
      // used to render colored hrs:
      Unit ColWidth = new Unit("16px");
      Unit TextWidth = new Unit("90%");
      string separator_color = CommonFunctions.GetWebColor(xSeparatorColor);
      Unit SeparatorHeight = new Unit("6px");

      // Create the javascript to perform the color changes script
      // for the selected element:
      string selectJS = "JavaScript: ";
      if ( xSelectedBackColor != Color.Empty )
        selectJS += "this.style.backgroundColor='" + CommonFunctions.GetWebColor(xSelectedBackColor) + "';" ;
      if ( xSelectedForeColor != Color.Empty )
        selectJS += "this.style.color='" + CommonFunctions.GetWebColor(xSelectedForeColor) + "';" ;
      string deselectJS = "";
      deselectJS += "this.style.backgroundColor='" + CommonFunctions.GetWebColor(BackColor) + "';";
      deselectJS += "this.style.color='" + CommonFunctions.GetWebColor(ForeColor) + "';";
      string hint_select_js = "JavaScript: ";
      // The hint hover colors are added only when the ordinary selected colors are set. An empty
      // selected color therefore also suppresses the hint hover color.
      if (xSelectedBackColor != Color.Empty)
        hint_select_js += "this.style.backgroundColor='" + CommonFunctions.GetWebColor(xHintSelectedBackColor) + "';";
      if (xSelectedForeColor != Color.Empty)
        hint_select_js += "this.style.color='" + CommonFunctions.GetWebColor(xHintSelectedForeColor) + "';";
      string hint_deselect_js = "JavaScript: ";
      hint_deselect_js += "this.style.backgroundColor='" + CommonFunctions.GetWebColor(xHintBackColor) + "';";
      hint_deselect_js += "this.style.color='" + CommonFunctions.GetWebColor(xHintForeColor) + "';";

      // Creates each element for display
      bool hint_prev = false;
      TableRow prev_row = null;
      for (int i1 = 0; i1 < fItems.Count; i1++)
      {
        TableRow row = new TableRow();
        fMenuTable.Rows.Add(row);
        if (fItems[i1] is MenuCommandItem)
        {
          TableCell tc0 = new TableCell();
          tc0.Width = ColWidth;
          row.Cells.Add(tc0);
          tc0.Controls.Add( new LiteralControl("&nbsp;") ); 

          MenuCommandItem item = (MenuCommandItem)fItems[i1];
          
          TableCell tc1 = new TableCell();
          tc1.Controls.Add(new LiteralControl(item.xCommandLabel + "&nbsp;"));
          row.Cells.Add(tc1);
          tc1.Width = TextWidth;

          TableCell tc2 = new TableCell();
          if (item.xCommandKey != "")
            tc2.Controls.Add(new LiteralControl(item.GetCommandKeys(xTrueBrowser)));
          else
            tc2.Controls.Add(new LiteralControl("&nbsp;"));
          row.Cells.Add(tc2);

          TableCell tc3 = new TableCell();
          tc3.Width = ColWidth;
          row.Cells.Add(tc3);
          tc3.Controls.Add( new LiteralControl("&nbsp;") ); 

          // Command rows close the popup, then run their own script. Hint rows only close the
          // popup and run no command script.
          if (! item.xHintCommandB)
          {
            // close previous hint border if necessary
            if (hint_prev)
              SetHintBottomBorder(prev_row); 
            // On Safari the deselect colors are also reset on click, so the row does not stay
            // highlighted the next time the menu opens.
            if (fTrueBrowser.xSafariB)
              row.Attributes["onclick"] = "JavaScript: PDP_ClosePopup();" + item.xOnClickScript + ";" + deselectJS;
            else
              row.Attributes["onclick"] = "JavaScript: PDP_ClosePopup();" + item.xOnClickScript;
            row.Attributes["onmouseover"] = selectJS;
            row.Attributes["onmouseout"] = "JavaScript: " + deselectJS;

            // tc1 and tc2 will not wrap!
            tc1.Wrap = false;
            tc2.Wrap = false;
          }
          else
          {
            // its a hint
            row.BackColor = xHintBackColor;
            row.ForeColor = xHintForeColor;
            // Add a border if the previous wasn't a hint
            if (!hint_prev && xHintGroupBorderColor != Color.Empty)
            {
              foreach (TableCell cell in row.Cells)
                cell.Style["border-top"] = xHintGroupBorderWidth + " " + CommonFunctions.GetWebColor(xHintGroupBorderColor) + " " + xHintGroupBorderStyle.ToString().ToLower();
            }
            row.Attributes["onclick"] = "JavaScript: PDP_ClosePopup();";
            row.Attributes["onmouseover"] = hint_select_js;
            row.Attributes["onmouseout"] = hint_deselect_js;
          }
          hint_prev = item.xHintCommandB;
        }
        else
        {
          // Render a separator
          // First, close the previous hints if its a hint:
          if (hint_prev)
            SetHintBottomBorder(prev_row); 

          row.Height = SeparatorHeight;
          TableCell tc0 = new TableCell();
          tc0.Height = SeparatorHeight;
          row.Cells.Add(tc0);

          string cell_contents = "<hr size=1 color='" + separator_color + "' />" ;
          tc0.Controls.Add( new LiteralControl(cell_contents));
          // Spans all four command columns so the rule runs across the full menu width.
          tc0.ColumnSpan = 4;

          hint_prev = false;   
        }
        prev_row = row;
      }
      // close any previous hint border
      if (hint_prev)
        SetHintBottomBorder(prev_row); 

      // Beyond here, no need about at design time
      if (fInDesignModeB)
        return;

      
      // Now wire up any serverside control clicks.  Note all the rest at design time
      // is just fine
      // Wire up the click events to this object which fires the ClickEvents event handlers.
      RegisterScripts.PrepareControl(this);

      // Have to load the API first so that we make sure the client API is
      // loaded before the CS_Menu.js runs it's included script, PM_Initialize.
      CommonFunctions.RegisterGlobalScriptFile( Page );
      CommonFunctions.RegisterScriptFile(Page, "CS_Menu.js", "PBC_PM_ScriptFile");

      { // Registers all the IDs

        bool registered = false;
        for (int i1 = 0; i1 < fClickList.Count; i1++)
        {
          ClickItem CI = (ClickItem)fClickList[i1];
          string full_id = "";
          if (CI.xControlID != "")
          {
            // A click item that names a control must resolve to that control, or rendering fails.
            // An empty control ID stays empty and is registered as it is.
            full_id = CommonFunctions.FindID(this, CI.xControlID);
            if (full_id == "")
              throw new ArgumentException("Cannot find the control ID " + CI.xControlID + " which is used in the CS_Menu " + this.ID + ".");
          }
          
          // create button type as a lowercased string
          string button_type = CI.xMouseButtonType.ToString().ToLower();
          // Browsers without an oncontextmenu event cannot attach right clicks. Right-only items
          // are skipped, and items for both buttons fall back to left click.
          if ( !xTrueBrowser.xSupportsOnContextMenuEventB)
          {
            if (CI.xMouseButtonType == MouseButtonType.Right)
              continue;   // skip attaching any right clicks
            else if (CI.xMouseButtonType == MouseButtonType.Both)
              button_type = "left";    // force the context menu to use left clicks since thats the only click method that works
          }
      
          // output the data through .RegisterArrayDeclaration so that Opera's E5403 error will not be thrown.
          Page.RegisterArrayDeclaration("gPBC_TglCId", "new String('" + full_id + "')");
          Page.RegisterArrayDeclaration("gPBC_PUCId", "new String('" + ClientID + "')");
          Page.RegisterArrayDeclaration("gPBC_PUBT", "new String('" + button_type + "')");
      
          registered = true;
        }
      
        // PM_Initialize is registered only once per page and only if at least one click item was
        // registered. It runs at startup, after the arrays above are declared.
        if (registered && !RegisterScripts.IsStartupScriptRegistered(Page, "PM_PopupInitialize"))
          // Initializes the attachment (must be done after the globals are setup)
          RegisterScripts.RegisterStartupScript(Page, "PM_PopupInitialize", "PM_Initialize();"  , true);
      }
    }


    protected void SetHintBottomBorder(TableRow pRow)
    {
      // A null row, which happens when no row came before, is ignored. No border is set when the
      // group border color is empty.
      if (pRow != null)
      {
        // close the previous border if set
        if ( ! xHintGroupBorderColor.IsEmpty)
        {
          foreach (TableCell cell in pRow.Cells)
            cell.Style["border-bottom"] = xHintGroupBorderWidth + " " + CommonFunctions.GetWebColor(xHintGroupBorderColor) + " " + xHintGroupBorderStyle.ToString().ToLower();
        }
      }
    }


    
    /// <summary>
    /// Renders the control at design time, as if it were popped up.
    /// </summary>
    public void RenderAtDesignTime()
    {
      try
      {
        // The design flag is reset in finally, so an exception during design rendering cannot
        // leave the control stuck in design mode.
        fInDesignModeB = true;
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


  /// <summary>
  /// This control is the global context menu, which the developer creates to be shared for anything
  /// on the page.  This control is prebuilt.
  /// 
  /// The main differences between this and the main CS_Menu:
  /// -- Its hidden on the page when not in use and popped up by script.
  /// -- Its popup setting is hidden from the designer and cannot be turned off.
  /// </summary>
  [ToolboxItem(true),
   ToolboxBitmap(typeof(GarlaNia.ObviVia.CommonFunctions), "ContextMenu.bmp")
  ]
  public class ContextMenu : CS_Menu
  {
    #region Hidden Properties
    [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public override bool xIsPopup
    {
      get
      {
        return base.xIsPopup;
      }
      set
      {
        // Only a true value is applied. Setting false is ignored, so this menu can never be made
        // always shown.
        if (value)
          xInitiallyVisibleB = false;
      }
    }
    #endregion Hidden Properties

    #region Constructor
    public ContextMenu()
    {
    }
    #endregion Constructor

  }




  /// <summary>
  /// This control is a prebuilt context menu working with a set of settings.  There are properties assigned
  /// that are not visible to the editor, which alters what they can see when creating this control
  /// </summary>
  [ToolboxItem(false)
  ]
  public class PredefinedContextMenu : ContextMenu
  {
    #region Hidden Properties
    [ 
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
   Browsable(false)]
    public override MenuCommandList xItems
    {
      get
      {
        return base.xItems;
      }
    }

    [ 
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
   Browsable(false)]
    public override ClickList xClickList
    {
      get
      {
        return base.xClickList;
      }
    }
    #endregion Hidden Properties

    #region Constructor
    public PredefinedContextMenu()
    {
    }
    #endregion Constructor

  }



  /// <summary>
  /// A Predefined Context Menu for use as a submenu to another menu.
  /// </summary>
  [ToolboxItem(false)
  ]
  public class NestedPredefinedContextMenu : PredefinedContextMenu
  {
    #region Hidden Properties

    [ 
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
   Browsable(false)]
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

    [ 
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
   Browsable(false)]
    public override bool Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }
    [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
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
    #endregion Hidden Properties
    #region Constructor
    public NestedPredefinedContextMenu()
    {
    }
    #endregion Constructor

  }






  #region MenuCommandList
  /// <summary>
  /// The list of menu commands and separators. Uses the collection editor in the VStudio.NET IDE,
  /// which allows for choosing the classes added to the collection.
  /// </summary>
  [Editor(typeof(MenuListCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [TypeConverter(typeof(MenuListCollectionConverter))
  ]
  public class MenuCommandList : ArrayList
  {
    public override int Add(object pItem)
    {
      // Only commands and separators are accepted. Anything else throws, and Insert enforces the
      // same rule.
      if (pItem is MenuCommandItem || pItem is MenuCommandSeparator)
        return base.Add(pItem);
      else
        throw new ArgumentException("Can only add MenuCommandItem and MenuCommandSeparator to MenuCommandList.");
    }

    /// <summary>
    /// The main way to add a command, placing it at the end.
    /// </summary>
    /// <returns>The 0-based index of the item just added or -1 if it passed in a command label that was blank.</returns>
    public virtual int AddCommand(short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript)
    {
      // Blank labels are rejected by returning -1 instead of throwing. A null label throws from
      // Trim.
      if (pCommandLabel.Trim() != "")
        return base.Add(new MenuCommandItem(pCommandID, pCommandLabel, pCommandKey, pOnClickScript, false));
      else
        return -1;
    }


    /// <summary>
    /// Adds a hint entry, which is not a real command.  Clicks event handlers for these are not called.
    /// </summary>
    /// <returns>The 0-based index of the item just added or -1 if it passed in a command label that was blank.</returns>
    public virtual int AddHint(short pCommandID, string pHintText, string pHintAdditional)
    {
      if (pHintText.Trim() != "")
        return base.Add(new MenuCommandItem(pCommandID, pHintText, pHintAdditional, "", true));
      else
        return -1;
    }


    public virtual int AddSeparator()
    {
      return Add( new MenuCommandSeparator() );
    }


    public virtual void UpdateCommand(short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript)
    {
      // A blank label makes the update do nothing, even when the ID does not exist. An unknown ID
      // with a non-blank label throws.
      if (pCommandLabel.Trim() != "")
      {
        MenuCommandItem item = FindByID( pCommandID );
        if (item == null)
          throw new ArgumentException( pCommandID.ToString() + " is not found.");
        item.xCommandLabel = pCommandLabel;
        item.xCommandKey = pCommandKey;
        item.xOnClickScript = pOnClickScript;
      }
    }


      /// <summary>
      /// Updates only the command label and the command key.
      /// </summary>
    public virtual void UpdateCommand(short pCommandID, string pCommandLabel, string pCommandKey)
    {
      if (pCommandLabel.Trim() != "")
      {
        MenuCommandItem item = FindByID( pCommandID );
        if (item == null)
          throw new ArgumentException( pCommandID.ToString() + " is not found.");
        item.xCommandLabel = pCommandLabel;
        item.xCommandKey = pCommandKey;
      }
    }


    /// <summary>
    /// Searches the menu command items for the matching command ID.  Returns the 
    /// 0-based index of the first one that is found or -1 if not found.
    /// </summary>
    public virtual int FindPosByID(short pCommandID)
    {
      // A command ID of zero never matches, so zero works as "no ID". Items with ID zero cannot be
      // found, updated, moved or removed by ID, and SmartAdd always appends them.
      if (pCommandID != 0)
      { 
        for (int i1 = 0; i1 < Count; i1++)
        {
          if (this[i1] is MenuCommandItem)
            if (((MenuCommandItem)this[i1]).xCommandID == pCommandID)
              return i1;
        }
      }
      return -1;
    }

    public virtual MenuCommandItem FindByID(short pCommandID)
    {
      if (pCommandID != 0)
      { 
        for (int i1 = 0; i1 < Count; i1++)
        {
          if (this[i1] is MenuCommandItem)
            if (((MenuCommandItem)this[i1]).xCommandID == pCommandID)
              return (MenuCommandItem)this[i1];
        }
      }
      return null;
    }


    /// <summary>
    /// Find and removes the matching command item.
    /// </summary>
    /// <returns>Returns the MenuCommandItem class if found, which allows you to capture the command data.  Returns null if not found.</returns>
    public virtual MenuCommandItem RemoveByID(short pCommandID)
    {
      MenuCommandItem ret = null;
      // Only the first command with the ID is removed. Any duplicates remain in the list.
      int pos = FindPosByID( pCommandID );
      if (pos != -1)
      {
        ret = (MenuCommandItem)this[pos];
        RemoveAt( pos);
        
      }
      return ret;
    }


 
    public override  void Insert(int pIndex, object pItem)
    {
      if (pItem is MenuCommandItem || pItem is MenuCommandSeparator)
        base.Insert(pIndex, pItem);
      else
        throw new ArgumentException("Can only insert MenuCommandItem and MenuCommandSeparator to MenuCommandList.");
    }
    

    public virtual void InsertCommand(int pIndex, short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript)
    {
      // A blank label makes the insert do nothing, with no error or index returned.
      if (pCommandLabel.Trim() != "")
        base.Insert( pIndex, new MenuCommandItem(pCommandID, pCommandLabel, pCommandKey, pOnClickScript, false) );
    }

    public virtual void InsertSeparator(int pIndex)
    {
      Insert(pIndex, new MenuCommandSeparator() );
    }


    public virtual void InsertHint(int pIndex, short pCommandID, string pCommandLabel, string pCommandKeys)
    {
      if (pCommandLabel.Trim() != "") 
        base.Insert( pIndex, new MenuCommandItem(pCommandID, pCommandLabel, pCommandKeys, "", true) );
    }

    public virtual void MoveByPos(int pFromPos, int pToPos)
    {
      // Moving an entry onto its own position does nothing. Out-of-range positions are not checked
      // here and fail in the list indexer or Insert.
      if (pFromPos != pToPos)
      {
        object item = this[pFromPos];
        RemoveAt(pFromPos);
        // Removing the source first shifts every later index down by one, so a forward target is
        // decremented to land the item just before the entry that was at the original pToPos.
        // Example: in [A,B,C,D], moving 0 to 3 removes A, target becomes 2, and the result is
        // [B,C,A,D].
        if (pFromPos < pToPos)
          pToPos--;
        // A target past the last index appends instead of inserting. Example: in [A,B,C,D],
        // moving 0 to 4 removes A, target becomes 3, which is not below Count (3), so A goes to
        // the end as [B,C,D,A].
        if (pToPos < Count)
          Insert(pToPos, item);
        else
          Add(item);
      }
    }
    public virtual void MoveByID(short pCommandID, int pToPos)
    {
      int pos = FindPosByID( pCommandID );
      if (pos == -1)
        throw new ArgumentException( pCommandID.ToString() + " is not found.");

      MoveByPos(pos, pToPos);
    }



    /// <summary>
    /// The customer updates this item from the OnClickItem.  Used for the trivial case of menus where you are
    /// updating or replacing {0} tokens in the menu.  If you set the pLabel to 
    /// empty, then it removes the command.
    /// </summary>
    /// <param name="pCommandLabel">Must be the same or lesser character length as the label in the menu.</param>
    public void UpdateMenuCommandTokens(short pCommandId, 
      string pCommandLabel,
      string pCommandKeys,
      string pOnClickScript)
    {
      int pos = FindPosByID( pCommandId );
      if (pos != -1)
      {
        // A blank or all-space label removes the command instead of updating it. An ID that is not
        // found, or an ID of zero, is silently ignored.
        if (pCommandLabel.Trim() == "")
          RemoveAt(pos);
        else
        {
          MenuCommandItem item = (MenuCommandItem)this[pos];
          // The stored label, key and script act as format strings and their {0} token is replaced
          // in place. After one replacement no token remains, so calling this again for the same
          // ID leaves the text unchanged. A stored value with any other brace, or a {1}, makes
          // string.Format throw.
          item.xCommandLabel = string.Format(item.xCommandLabel, pCommandLabel );
          item.xCommandKey = string.Format(item.xCommandKey, pCommandKeys );
          item.xOnClickScript = string.Format(item.xOnClickScript, pOnClickScript );
        }
      }
    }
  }

  #endregion MenuCommandList

}
