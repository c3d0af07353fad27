/*
 * Holds the design-time and markup settings of the calendar: the Special, Clear, Show Selection
 * and Apply footer buttons, the current-date label, command names and keystroke lists, the week
 * number column, client-side change notification, the context menu and Month Year Picker
 * sub-objects, and overrides of inherited WebControl properties. Most properties read and write a
 * backing field of the class. Most string setters trim their input, and each keystroke setter also
 * upper-cases it, so later code reads normalized text. The attributes drive the design-time
 * property grid and page persistence, not runtime behavior. EnableViewState is pinned to true, and
 * the two sub-object getters build child controls before returning.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Windows.Forms.Design;

using GarlaNia.CS_MenuControls;
using GarlaNia.PopupBaseClasses;
using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia {
  public partial class CS_Calendar : PopupBasePanel, System.Web.UI.IPostBackEventHandler {
   /// <summary>
   /// DefaultValue does not assign the field. The designer compares the current value with
   /// "Special" to decide whether to write the property into markup and whether to show it as
   /// changed, so that only works if the field starts out equal to it. NotifyParentProperty(true)
   /// makes the designer treat an edit here as an edit of the owning property.
   /// </summary>
   [DefaultValue("Special")]
   [Category("Commands")]
   [NotifyParentProperty(true)]
   [Description("The Name shown of the Special command. Used in the Context menu. It replaces the {0} token in xSpecialButtonText and xSpecialButtonToolTip. It is a tooltip on the Special Date cell of the calendar.")]
   public string xSpecialCommandName {
     get { return fSpecialCommandName; }
     // Trimming stores "  Holiday " as "Holiday". Assigning null throws a NullReferenceException
     // from Trim, so pass an empty string to clear the name.
     set { fSpecialCommandName = value.Trim(); }
   }
   /// <summary>
   /// The default pads the {0} token with non-breaking space entities on both sides.
   /// </summary>
   [DefaultValue("&nbsp;{0}&nbsp;")]
   [Category("Footer")]
   [NotifyParentProperty(true)]
   [Description("The text shown of the Special Button. xSpecialCommandName will replace the token {0}.")]
   public string xSpecialButtonText {
     get { return fSpecialButtonText; }
     // Trim removes only whitespace characters. The "&nbsp;" entity text survives it, while
     // literal spaces typed around " {0} " are stripped to "{0}", so padding has to be written as
     // entities.
     set { fSpecialButtonText = value.Trim(); }
   }
   /// <summary>
   /// The empty default means no image. According to the Description, a non-empty URL takes
   /// precedence over xSpecialButtonText.
   /// </summary>
   [DefaultValue("")]
   [Description("The Url to an image for the Special Button. Overrides xSpecialButtonText.")]
   [Category("Footer")]
   [NotifyParentProperty(true)]
   public string xSpecialButtonImageUrl {
     get { return fSpecialButtonImageUrl; }
     // Trim turns a value made only of spaces into the same empty string as the default.
     set { fSpecialButtonImageUrl = value.Trim(); }
   }
   /// <summary>
   /// With the default name "Special", the substitution described in the Description gives the
   /// tooltip "Select the Special date".
   /// </summary>
   [Description("The tooltip for the Special Button. xSpecialCommandName will replace the token {0}.")]
   [DefaultValue("Select the {0} date")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xSpecialButtonToolTip {
     get { return fSpecialButtonToolTip; }
     set { fSpecialButtonToolTip = value.Trim(); }
   }
   [DefaultValue(true)]
   [Description("Determines if the user is allowed to clear the selection.")]
   [Category("Behavior")]
   [NotifyParentProperty(true)]
   public bool xClearCommandAllowedB {
     // A plain flag with no normalization. The designer persists it only when it is set to false,
     // because true is the declared default.
     get { return fClearCommandAllowedB; }
     set { fClearCommandAllowedB = value; }
   }
   /// <summary>
   /// None is the declared default, so the designer leaves this out of markup until an author picks
   /// a placement.
   /// </summary>
   [DefaultValue(FooterRowPlacement.None)]
   [Description("Adds and positions the Clear Button is shown in the footer.")]
   [Category("Footer")]
   [NotifyParentProperty(true)]
   public FooterRowPlacement xClearButtonPlacement {
     get { return fClearButtonPlacement; }
     set { fClearButtonPlacement = value; }
   }
   [Description("The Name shown of the Clear command. Used in the Context menu. It replaces the {0} token in xClearButtonText and xClearButtonToolTip.")]
   [DefaultValue("Clear")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xClearCommandName {
     get { return fClearCommandName; }
     // Trimmed like the other command names, so surrounding spaces never reach the {0}
     // substitution in the Clear button text and tooltip.
     set { fClearCommandName = value.Trim(); }
   }
   [DefaultValue("&nbsp;{0}&nbsp;")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   [Description("The text shown of the Clear Button. xClearCommandName will replace the token {0}.")]
   public string xClearButtonText {
     get { return fClearButtonText; }
     set { fClearButtonText = value.Trim(); }
   }
   [Description("The Url to an image for the Clear Button. Overrides xClearButtonText.")]
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xClearButtonImageUrl {
     get { return fClearButtonImageUrl; }
     set { fClearButtonImageUrl = value.Trim(); }
   }
   [Description("The tooltip for the Clear Button. xClearCommandName will replace the token {0}.")]
   [DefaultValue("{0} the selection")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xClearButtonToolTip {
     get { return fClearButtonToolTip; }
     // With the default name "Clear", the default template "{0} the selection" reads "Clear the
     // selection" after the substitution its Description names.
     set { fClearButtonToolTip = value.Trim(); }
   }
   [DefaultValue(FooterRowPlacement.None)]
   [Description("Adds and positions the Show Selection Button is shown in the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public FooterRowPlacement xShowSelectionButtonPlacement {
     get { return fShowSelectionButtonPlacement; }
     set { fShowSelectionButtonPlacement = value; }
   }
   [DefaultValue("Show")]
   [Description("The Name shown of the Show Selection command. Used in the Context menu. It replaces the {0} token in xShowSelectionButtonText and xShowSelectionButtonToolTip.")]
   [NotifyParentProperty(true)]   
   [Category("Commands")]
   public string xShowSelectionCommandName {
     get { return fShowSelectionCommandName; }
     // Trimmed before storing. An all-space value becomes empty.
     set { fShowSelectionCommandName = value.Trim(); }
   }
   [DefaultValue("&nbsp;{0}&nbsp;")]
   [Description("The text shown of the Show Selection Button. xShowSelectionCommandName will replace the token {0}.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xShowSelectionButtonText {
     get { return fShowSelectionButtonText; }
     set { fShowSelectionButtonText = value.Trim(); }
   }
   [DefaultValue("")]
   [Description("The Url to an image for the Show Selection Button. Overrides xShowSelectionButtonText.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xShowSelectionButtonImageUrl {
     get { return fShowSelectionButtonImageUrl; }
     set { fShowSelectionButtonImageUrl = value.Trim(); }
   }
   /// <summary>
   /// This default contains no {0} token, so the command name appears in the tooltip only if an
   /// author adds the token.
   /// </summary>
   [DefaultValue("Show the selected date")]
   [Description("The tooltip for the Show Selection Button. xShowSelectionCommandName will replace the token {0}.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xShowSelectionButtonToolTip {
     get { return fShowSelectionButtonToolTip; }
     set { fShowSelectionButtonToolTip = value.Trim(); }
   }
   [DefaultValue(FooterRowPlacement.None)]
   [Description("Adds and positions the Apply Button is shown in the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public FooterRowPlacement xApplyButtonPlacement {
     // Declared default None, like the other footer placements, so the Apply button is persisted
     // only when positioned.
     get { return fApplyButtonPlacement; }
     set { fApplyButtonPlacement = value; }
   }
   [DefaultValue("Apply")]
   [Description("The Name shown of the Apply command. Used in the Context menu. It replaces the {0} token in xApplyButtonText and xApplyButtonToolTip.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xApplyCommandName {
     get { return fApplyCommandName; }
     set { fApplyCommandName = value.Trim(); }
   }
   [DefaultValue("&nbsp;{0}&nbsp;")]
   [Description("The text shown of the Apply Button. xApplyCommandName will replace the token {0}.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xApplyButtonText {
     get { return fApplyButtonText; }
     set { fApplyButtonText = value.Trim(); }
   }
   [DefaultValue("")]
   [Description("The Url to an image for the Apply Button. Overrides xApplyButtonText.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xApplyButtonImageUrl {
     get { return fApplyButtonImageUrl; }
     set { fApplyButtonImageUrl = value.Trim(); }
   }
   /// <summary>
   /// With the default name "Apply", the template "{0} the selected date" reads "Apply the selected
   /// date".
   /// </summary>
   [DefaultValue("{0} the selected date")]
   [Description("The tooltip for the Apply Button. xApplyCommandName will replace the token {0}.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xApplyButtonToolTip {
     get { return fApplyButtonToolTip; }
     set { fApplyButtonToolTip = value.Trim(); }
   }
   [DefaultValue(FooterRowPlacement.None)]
   [Description("Adds and positions the current date label in the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public FooterRowPlacement xCurrentDatePlacement {
     // Placement for the current-date label, using the same FooterRowPlacement values as the
     // buttons.
     get { return fCurrentDatePlacement; }
     set { fCurrentDatePlacement = value; }
   }
   /// <summary>
   /// A string rather than a Unit, so the empty default can stand for "no width given". A value
   /// such as "60px" follows Unit syntax, as the Description asks.
   /// </summary>
   [DefaultValue("")]
   [Description("Determines a width of the Current Date label optionally shown in the footer. Use strings compatible with the Unit structure.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xCurrentDateCellWidth {
     get { return fCurrentDateCellWidth; }
     // The value is stored as given. This setter does no trimming, unlike most string setters
     // here.
     set { fCurrentDateCellWidth = value; }
   }
   [DefaultValue(DateFormat.Abbreviated)]
   [Description("Determines how to format a current date shown in the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public DateFormat xCurrentDateFormat {
     // Declared default Abbreviated; a plain enum pass-through.
     get { return fCurrentDateFormat; }
     set { fCurrentDateFormat = value; }
   }
   [DefaultValue("CSCFooterButton")]
   [Description("A Cascading Style Sheet name that is applied to all Buttons in the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterButtonCSSClass {
     // Trimmed class name. The "CSC" default prefix is shared by the other footer and calendar
     // class defaults in this file.
     get { return fFooterButtonCSSClass; }
     set { fFooterButtonCSSClass = value.Trim(); }
   }
   [DefaultValue("CSCFooterButtonPressed")]
   [Description("A Cascading Style Sheet name that is applied to all Buttons in the footer when the mouse is down.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterButtonPressedCSSClass {
     // A second class name for the pressed state, kept separate from xFooterButtonCSSClass.
     get { return fFooterButtonPressedCSSClass; }
     set { fFooterButtonPressedCSSClass = value.Trim(); }
   }
   [DefaultValue("CSCFooterTable")]
   [Description("A Cascading Style Sheet name that is applied to the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterCSSClass {
     get { return fFooterCSSClass; }
     set { fFooterCSSClass = value.Trim(); }
   }
   [DefaultValue("CSCFooterCurrentDate")]
   [Description("A Cascading Style Sheet name that is applied to the current date label in the footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xCurrentDateCSSClass {
     get { return fCurrentDateCSSClass; }
     set { fCurrentDateCSSClass = value.Trim(); }
   }
   /// <summary>
   /// Kept as a Unit-compatible string such as the "3px" default, trimmed so " 3px " is stored as
   /// "3px".
   /// </summary>
   [DefaultValue("3px")]
   [Description("Determines the width between the left or right edge of the table and the nearest Button object to it. Use a string compatible with the Unit structure.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterButtonInset {
     get { return fFooterButtonInset; }
     set { fFooterButtonInset = value.Trim(); }
   }
   [DefaultValue("")]
   [Description("Determines a minimum Height of a row in the Footer. Use a string compatible with the Unit structure.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterRowHeight {
     // The empty default means no minimum height is given.
     get { return fFooterRowHeight; }
     set { fFooterRowHeight = value.Trim(); }
   }
   [DefaultValue(VerticalAlign.Middle)]
   [Description("The vertical alignment for text within a cell of the Footer.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public VerticalAlign xFooterVerticalAlign {
     // Declared default Middle, an enum pass-through with no checks.
     get { return fFooterVerticalAlign; }
     set { fFooterVerticalAlign = value; }
   }
  /// <summary>
  /// Like xCurrentDateCellWidth, this is a Unit-compatible string whose empty default means no
  /// width.
  /// </summary>
  [DefaultValue("")]
   [Description("Determines a width of all Buttons shown in the footer. Use strings compatible with the Unit structure.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterButtonCellWidth {
     get { return fFooterButtonCellWidth; }
     // Stored exactly as assigned, without Trim.
     set { fFooterButtonCellWidth = value; }
   }
   [Description("Adds a row to the footer containing the HTML entered here.")]
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterText {
     // Holds HTML markup as text. Only surrounding whitespace is removed and the content is not
     // altered.
     get { return fFooterText; }
     set { fFooterText = value.Trim(); }
   }
   [Description("Adds a row to the footer containing the HTML entered here.")]
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public string xFooterTextCSSClass {
     // Trimmed class name. The empty default means no class is given.
     get { return fFooterTextCSSClass; }
     set { fFooterTextCSSClass = value.Trim(); }
   }
   [DefaultValue(HorizontalAlign.Center)]
   [Description("The horizontal alignment for text within the FooterText row.")]
   [NotifyParentProperty(true)]
   [Category("Footer")]
   public HorizontalAlign xFooterTextHorizontalAlign {
     // Declared default Center, an enum pass-through.
     get { return fFooterTextHorizontalAlign; }
     set { fFooterTextHorizontalAlign = value; }
   }
   /// <summary>
   /// Keys are space-separated names or letters, and the default invokes the command with the T
   /// key.
   /// </summary>
   [DefaultValue("T")]
   [Description("One or more keystrokes that will invoke the Today command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xTodayCommandKeys {
     get { return fTodayCommandKeys; }
     // Trim then ToUpper normalizes the list, so " delete esc" is stored as "DELETE ESC". Inner
     // spaces stay, since they separate the keys. A null value throws from Trim.
     set { fTodayCommandKeys = value.Trim().ToUpper(); }
   }
   [DefaultValue("DELETE")]
   [Description("One or more keystrokes that will invoke the Clear command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xClearCommandKeys {
     get { return fClearCommandKeys; }
     // Same normalization as xTodayCommandKeys. The default "DELETE" is already in stored form.
     set { fClearCommandKeys = value.Trim().ToUpper(); }
   }
   [DefaultValue("SPACE")]
   [Description("One or more keystrokes that will invoke the Show Selection command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xShowSelectionCommandKeys {
     get { return fShowSelectionCommandKeys; }
     // Normalized to trimmed upper case. For example, "space" becomes "SPACE".
     set { fShowSelectionCommandKeys = value.Trim().ToUpper(); }
   }
   [DefaultValue("ENTER")]
   [Description("One or more keystrokes that will invoke the Apply command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xApplyCommandKeys {
     get { return fApplyCommandKeys; }
     // Normalized the same way, so "enter" and "ENTER" are stored identically.
     set { fApplyCommandKeys = value.Trim().ToUpper(); }
   }
   [DefaultValue("S")]
   [Description("One or more keystrokes that will invoke the Special command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xSpecialCommandKeys {
     get { return fSpecialCommandKeys; }
     // Upper-cases the assigned list, so "s" is stored as "S". A null value throws from ToUpper.
     set { fSpecialCommandKeys = value.ToUpper(); }
   }
   [DefaultValue(false)]
   [Description("Adds a column to the left of the week rows table which shows the week numbers.")]
   [NotifyParentProperty(true)]
   [Category("Week number column")]
   public bool xShowWeekNumbersB {
     // Declared default false, so the week number column is off until enabled.
     get { return fShowWeekNumbersB; }
     set { fShowWeekNumbersB = value; }
   }
   [DefaultValue("CSCWeekNumberColumn")]
   [Description("A Cascading Style Sheet name that is applied to the week number column on the week rows table.")]
   [NotifyParentProperty(true)]
   [Category("Week number column")]
   public string xWeekNumberCssClass {
     get { return fWeekNumberCssClass; }
     set { fWeekNumberCssClass = value.Trim(); }
   }
   [DefaultValue("")]
   [Description("The title to the Week number column of the WeekRows table.")]
   [NotifyParentProperty(true)]
   [Category("Week number column")]
   public string xWeekNumberColTitle {
     // The empty default leaves the column title blank.
     get { return fWeekNumberColTitle; }
     set { fWeekNumberColTitle = value.Trim(); }
   }
   [DefaultValue(HorizontalAlign.Right)]
   [Description("The horizontal alignment for text within each week number cell, including the title.")]
   [NotifyParentProperty(true)]
   [Category("Week number column")]
   public HorizontalAlign xWeekNumberHorizontalAlign {
     // Declared default Right. According to the Description, the alignment covers the title cell
     // as well as the week number cells.
     get { return fWeekNumberHorizontalAlign; }
     set { fWeekNumberHorizontalAlign = value; }
   }
   /// <summary>
   /// The default places token {1} first and token {0} inside the parentheses.
   /// </summary>
   [DefaultValue("{1}(Keyboard shortcut: {0})")]
   [Description("Provides a way to easily document the various keys supported by the commands of this control. Use {0} for the keyboard shortcut property and {1} to be a return or space depending on the browser.")]
   [NotifyParentProperty(true)]
   [Category("Appearance")]
   public string xKeyToolTipTemplate {
     get { return fKeyToolTipTemplate; }
     // Trim strips literal leading spaces, so a separator before the text cannot be typed as a
     // space and has to come from the {1} token.
     set { fKeyToolTipTemplate = value.Trim(); }
   }
   /// <summary>
   /// MergableProperty(false) keeps this out of the property grid when several controls are
   /// selected at once.
   /// </summary>
   [DefaultValue("")]
   [Description("A string representing client side javascript that is called when the selection changes on the client side.")]  
   [MergableProperty(false)]
   [NotifyParentProperty(true)]
   [Category("Behavior")]
   public string xOnSelectionChanged {
     // Holds JavaScript source as text. It is only trimmed here and not checked.
     get { return fOnSelectionChanged; }
     set { fOnSelectionChanged = value.Trim(); }
   }
   [DefaultValue(AllChangesNotify.Auto)]
   [Description("Determines when the OnSelectionChanged client side function and xControlToUpdateID are called.")]
   [NotifyParentProperty(true)]
   [Category("Behavior")]
   public AllChangesNotify xAllChangesNotify {
     // Declared default Auto, a plain enum pass-through.
     get { return fAllChangesNotify; }
     set { fAllChangesNotify = value; }
   }
   [DefaultValue(true)]
   [Description("Determines if a right click on the calendar will popup a context menu.")]
   [NotifyParentProperty(true)]   
   [Category("Context Menu")]
   public bool xEnableContextMenuB {
     // Declared default true, so a right click offers the menu unless it is turned off.
     get { return fEnableContextMenuB; }
     set { fEnableContextMenuB = value; }
   }
   [DefaultValue(true)]
   [Description("Determines if the MonthYearPicker is offered in the header.")]
   [NotifyParentProperty(true)]
   [Category("Header")]
   public bool xEnableMonthYearPickerB {
     // Declared default true, so the picker is offered in the header by default.
     get { return fEnableMonthYearPickerB; }
     set { fEnableMonthYearPickerB = value; }
   }
  [DefaultValue("Month Year Picker")]
   [Description("The name for the popup Month Year Picker command. It replaces the token {0} in xMYPButtonToolTip.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xMYPCommandName {
     // Trimmed name. According to its Description, it fills the {0} token of xMYPButtonToolTip.
     get { return fMYPCommandName; }
     set { fMYPCommandName = value.Trim(); }
   }
  /// <summary>
  /// The default is the bare token, so by default the tooltip is just the command name.
  /// </summary>
  [DefaultValue("{0}")]
   [Description("A tool tip for the Month Year Picker Button. xMYPCommandName will replace the token {0}.")]
   [NotifyParentProperty(true)]
   [Category("Header")]
   public string xMYPButtonToolTip {
     get { return fMYPButtonToolTip; }
     set { fMYPButtonToolTip = value.Trim(); }
   }
   [DefaultValue("M")]
   [Description("One or more keystrokes that will invoke the Month Year Picker command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
   [NotifyParentProperty(true)]
   [Category("Commands")]
   public string xMYPCommandKeys {
     get { return fMYPCommandKeys; }
     // Normalized to trimmed upper case like the other keystroke lists, so "m" is stored as "M".
     set { fMYPCommandKeys = value.Trim().ToUpper(); }
   }
   [DefaultValue(true)]
   [Description("Adjusts the performance of this control. When true, the server creates a larger page. When false, the client spends a few seconds initializing.")]
   [NotifyParentProperty(true)]
   [Category("Behavior")]
   public bool xFasterClientB {
     // Declared default true, an unvalidated flag.
     get { return fFasterClientB; }
     set { fFasterClientB = value; }
   }
  
  /// <summary>
  /// The calendar cannot run with view state off, so this override refuses to store false.
  /// </summary>
  public override bool EnableViewState {
    get {return base.EnableViewState;} 
    set {
      // Assigning false throws an ArgumentException before the base property is touched.
      if (value == false)
        throw new ArgumentException("CS_Calendar requires EnableViewState to be true.");
        // The literal true is written instead of value, so this setter only ever stores true.
        base.EnableViewState = true;
    }}
  
  /// <summary>
  /// The override exists to attach the "CSCCalendar" DefaultValue. Both accessors forward to the
  /// base WebControl.
  /// </summary>
  [DefaultValue("CSCCalendar")]
  public override string CssClass {
    get {return base.CssClass;}
    set {base.CssClass = value;}}
    
    
  /// <summary>
  /// The attribute is built from a type and a string because the literal 0 is an int, and an int
  /// would not compare equal to a short property value. The converter produces a short 0.
  /// </summary>
  [DefaultValue(typeof(short), "0")]
  [NotifyParentProperty( true )]
  public override short TabIndex {
    // The value is kept in fTabIndex and not passed to the base class, so the inherited TabIndex
    // keeps its own value.
    get {return fTabIndex;}
    set {fTabIndex = value;}}
  
  /// <summary>
  /// Unit cannot appear directly in an attribute argument, so the default is given as the string
  /// "165px" and converted to a Unit.
  /// </summary>
  [DefaultValue(typeof(Unit),"165px")]
  [NotifyParentProperty( true )]
  public override Unit Width {
    // Forwards to the base Width. Only the attributes differ from the inherited property.
    get {return base.Width;}
    set {base.Width = value;}}
    
  [DefaultValue(HorizontalAlign.Center)]
  [NotifyParentProperty( true )]
  public override HorizontalAlign HorizontalAlign{
    // Forwards to the base property. The override only adds the Center default and parent
    // notification.
    get {return base.HorizontalAlign;}
    set {base.HorizontalAlign = value;}}    
  
  /*/////////////////////// SubObjects ///////////////////////*/
  /// <summary>
  /// Adds the popup menu for the context menu. 
  /// </summary>
  [PersistenceMode(PersistenceMode.InnerProperty)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [NotifyParentProperty(true)]
  [Category("Context Menu")]
  [Editor(typeof(PropertyGridUITypeEditor),typeof(UITypeEditor))]
  [MergableProperty(false)]
  [TypeConverter(typeof(PropertyGridTypeConverter))]
  [Description("The popup menu of commands offered on a right click and on the Help button.")]
  public CS_Menu xContextMenu {
    // EnsureChildControls runs CreateChildControls if the child controls have not been built yet.
    // This lets the designer and page code read the menu before rendering.
    get {
      EnsureChildControls();
      // The getter has no setter. Callers configure the returned menu object in place, which is
      // what the InnerProperty and Content serialization attributes persist.
      return fContextMenu;}}
  /// <summary>
  /// Adds a popup to for picking a Month and Year quickly.
  /// </summary>
  [PersistenceMode(PersistenceMode.InnerProperty)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [NotifyParentProperty(true)]
  [Category("Header")]
  [Editor(typeof(PropertyGridUITypeEditor),typeof(UITypeEditor))]
  [MergableProperty(false)]
  [TypeConverter(typeof(PropertyGridTypeConverter))]
  [Description("The popup that lets the user quickly jump to a month and year.")]
  public PopupMonthYearPicker xPopupMonthYearPicker {
    // Builds child controls on first access, for the same reason as xContextMenu.
    get {
      EnsureChildControls();
      // The picker is exposed read-only. Its own properties are edited through the property-grid
      // editor and persisted as an inner tag.
      return fPopupMonthYearPicker;}}
#region SpecialDates
  /*//////////////////////// Special Dates  /////////////////////////////////////*/
  [Category("Behavior")]
  [Editor(typeof(SpecialDatesTypeEditor),typeof(UITypeEditor))]
  [MergableProperty(false)]
  [Description("The SpecialDates control whose dates will customize the look and actions on days of the calendar.")]
  [DefaultValue("")]
  public string xSpecialDatesControlID {
    // Holds the ID string of a control rather than a reference to it.
    get {return fSpecialDatesControlID;}
    // Trimmed, so " Dates1 " is stored as "Dates1". An empty string, the default, means no special
    // dates control is named.
    set {fSpecialDatesControlID = value.Trim();}}
#endregion
      
    }
  }
