/*
 * Provides an abstract ASP.NET single-line text box that edits one date. It converts between text
 * and DateTime using a culture's short date pattern, minus any date part a subclass reports as
 * unused. On the server, CleanupDateValue turns loose typing (missing separators, two-digit years,
 * month names, blank parts) into a formatted date, and TestMinMaxRange checks the bounds; both
 * recolor the box and throw on failure. OnPreRender sizes the box, builds the tooltip, applies the
 * initially-blank rule, links range partners and writes the attributes and script hooks that the
 * client script, keyboard commands and context menu read. CreateChildControls must run before
 * OnPreRender, and view state carries the text plus, when a ServerParser handler is attached, the
 * last date.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using GarlaNia.CS_MenuControls;
using GarlaNia.PopupBaseClasses;
using GarlaNia.RegisterScriptsClasses;
using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
    /// <summary>
    /// ParseChildren(false) makes nested markup arrive as objects through AddParsedSubObject, which
    /// is how a nested context menu element becomes fContextMenu instead of being parsed as
    /// properties.
    /// </summary>
    [
     PersistChildren(false),
     ParseChildren(false),
     Designer(typeof(GarlaNia.ObviVia.BaseDateTextBoxDesigner))
    ]

    public abstract class BaseDateTextBox : TextBox, ITrueBrowser
    {
        /// <summary>
        /// True only while RenderAtDesignTime runs. In that time, licensing, the ID check, the
        /// default tooltip, the initially-blank rule, min/max cleanup and all client script setup
        /// are skipped, and no context menu is built.
        /// </summary>
        protected bool fInDesignModeB = false;
        /// <summary>
        /// Filled from the second view state slot when one was saved, and passed to ServerParser as
        /// the previous date. It stays MinValue when no handler was attached on the prior request.
        /// </summary>
        protected DateTime fLastDate = DateTime.MinValue;
        // constants
        protected const int cYearLimit = 9999;

        // privates
        protected string fLicensing = "";

        /// <summary>
        /// For these four dates, DateTime.MinValue means "not set". Every consumer compares against
        /// MinValue: today falls back to DateTime.Today, special commands are dropped, and min or
        /// max is not enforced.
        /// </summary>
        protected DateTime fTodaysDate = DateTime.MinValue;
        protected DateTime fSpecialDate = DateTime.MinValue;
        protected DateTime fMinDate = DateTime.MinValue;
        protected DateTime fMaxDate = DateTime.MinValue;
        /// <summary>
        /// Command names appear in the context menu and the auto tooltip. Their setters trim the
        /// value, and an empty name drops that command from the tooltip.
        /// </summary>
        protected string fSpecialCommandName = "Special";
        protected InitiallyBlankRule fInitiallyBlankRule = InitiallyBlankRule.Blank;
        protected bool fShowPopupB = true;
        protected bool fShowHelpButton = false;
        protected string fTodayCommandName = "Today";
        protected string fNextDayCommandName = "Next Day";
        protected string fPrevDayCommandName = "Previous Day";
        protected string fNextMonthCommandName = "Next Month";
        protected string fPrevMonthCommandName = "Previous Month";
        protected string fNextYearCommandName = "Next Year";
        protected string fPrevYearCommandName = "Previous Year";
        protected string fPopupCommandName = "Calendar";
        
        /// <summary>
        /// Key lists are space-separated tokens. Most setters trim and upper-case them, so "up . +"
        /// is stored as "UP . +". An empty list, as for the year commands by default, gives the
        /// command no shortcut and no tooltip entry.
        /// </summary>
        private string fTodayCommandKeys = "T";
        private string fNextDayCommandKeys = "UP . + >";
        private string fPrevDayCommandKeys = "DOWN , - <";
        private string fNextMonthCommandKeys = "PAGEUP";
        private string fPrevMonthCommandKeys = "PAGEDOWN";
        private string fNextYearCommandKeys = "";
        private string fPrevYearCommandKeys = "";
        protected string fPopupCommandKeys = "C";
        private string fSpecialCommandKeys = "S";
        protected string fHelpCommandName = "Help";
        private string fHelpCommandKeys = "? /";
        protected string fHelpButtonCSSClass = "DTBHelpButton";
        protected string fHelpButtonPressedCSSClass = "DTBHelpButtonPressed";
        protected string fHelpButtonText = "?";
        /// <summary>
        /// Run through CommonFunctions.ValidateImageUrl in SetupHelpCommand, and the result is
        /// written back into this field. When that result is empty, the help button falls back to a
        /// text label.
        /// </summary>
        protected string fHelpButtonImageUrl = "/aspnet_client/ObviVia/Appearance/HelpCmd.gif";
        /// <summary>
        /// {0} is replaced with xHelpCommandName for both the image and the label tooltip.
        /// </summary>
        protected string fHelpButtonToolTip = "{0} - show commands";
        protected ImageAlign fHelpButtonImageAlign = ImageAlign.NotSet;


        /// <summary>
        /// Hidden from the designer. The partner start box writes it during its own OnPreRender
        /// when this box is named as that box's range end.
        /// </summary>
        private string fRangeStartControlID = "";
        private string fRangeEndControlID = "";
        /// <summary>
        /// Sent to the client as RngMD. Copied to the end box along with the start ID when the end
        /// box has no start yet.
        /// </summary>
        private short fRangeMinDays = 0;
        protected string fOnChangeFunctionName = "";
        /// <summary>
        /// Two-digit years below this value get 2000 added, and all others get 1900. With 50, a
        /// typed 49 becomes 2049 and 50 becomes 1950. A value of 0 sends every two-digit year into
        /// the 2000s.
        /// </summary>
        private short fCenturyBreak = 50;
        private string fInvalidDateMsg = "The date is invalid.";
        private string fOutOfRangeDateMsg = "The date must be between {0} and {1}.";
        private bool fErrorAlertOnChangeB = false;
        private bool fFocusOnErrorB = true;
        private Color fErrorForeColor = Color.Empty;
        private Color fErrorBackColor = Color.Empty;
        protected bool fEnableContextMenuB = true;
        protected string fClientParserFunctionName = "";
        protected string fClientParserFilter = "";

        private bool fAutoToolTipB = true;
        /// <summary>
        /// GetCommandForToolTip also passes the tooltip line break as {2}, so a custom pattern may
        /// put one command per line.
        /// </summary>
        protected string fAutoToolTipCommandPattern = "[{0}] for {1}. ";    //{0}=shortcut,{1}=commandname
        protected string fAutoToolTipMainPattern = "Date format: {0}.{2}Shortcut keys: {1}";        //{0}=dateformat,{1}=all commands, {2}=line break
        private bool fToolTipInStatusB = false;
        private bool fSmartColumnsB = true;
        protected bool fAutoPostBackB = false;
        protected bool fReadOnlyAllowsPopupCalendarB = false;

        /// <summary>
        /// Each of these four is built by the xDateTimeFormatInfo setter. fDateTimeFormatInfo is
        /// the supplied culture data, fConversionFormatInfo is a clone whose short pattern lacks
        /// the unused date part, fShortDatePartsA is that pattern upper-cased and split on the
        /// separator, and fAbbrevMonthFormatInfo widens the month to MMM. Read xDateTimeFormatInfo
        /// once before using the f-fields, because its getter fills them.
        /// </summary>
        protected DateTimeFormatInfo fDateTimeFormatInfo = null;
        protected DateTimeFormatInfo fConversionFormatInfo = null;
        protected string[] fShortDatePartsA = null;
        protected DateTimeFormatInfo fAbbrevMonthFormatInfo = null;
        /// <summary>
        /// Its integer value is sent to the client as the MonthNames attribute. Any value other
        /// than No counts month names in MaxLength and registers month arrays. Show makes
        /// DateTimeToString write abbreviated, upper-cased month names.
        /// </summary>
        protected AllowMonthNames fAllowMonthNames = AllowMonthNames.No;
        /// <summary>
        /// Assigned only in OnPreRender: true in design mode, otherwise taken from the browser's
        /// JavaScript 1.2 support. It stays false before that point, which BuildDefaultToolTip
        /// relies on having been set first.
        /// </summary>
        private bool fSupportsClientScriptingB = false;
        protected bool fAutoAbsPositionModeB = true;
        /// <summary>
        /// Filled lazily by xTrueBrowser. Many methods read this field directly, so they depend on
        /// xTrueBrowser having been read first; CreateChildControls and OnPreRender both do that
        /// before those methods run.
        /// </summary>
        protected TrueBrowser fTrueBrowser = null;
        /// <summary>
        /// Captured in OnLoad. A successful parse or range check restores these after error colors
        /// were applied.
        /// </summary>
        protected Color fSavedForeColor;
        protected Color fSavedBackColor;

        /// <summary>
        /// Created once by CreatePopupCalendar and reused if it already exists. Its ID is always
        /// this control's ID plus "_PU".
        /// </summary>
        protected PopupBase fPopupCalendar = null;
        /// <summary>
        /// Either taken from nested markup by AddParsedSubObject or created by CreateContextMenu.
        /// Its ID is this control's ID plus "_CM".
        /// </summary>
        protected NestedPredefinedContextMenu fContextMenu = null;
        /// <summary>
        /// Hidden placeholder that SetupHelpCommand fills with a non-breaking space and an image or
        /// a label when the help button applies.
        /// </summary>
        protected PlaceHolder fHelpCommandButton = null;

        // Returns the date part character ("d", "M", "y") this control does not use, or " " when all are used.
        protected abstract string GetUnneededShortDateCharacter();

        // Returns the Popup Calendar object for this object.
        public abstract PopupBase GetPopupCalendar();


        /// <summary>
        /// Called by CreateChildControls only while fPopupCalendar is null.
        /// </summary>
        protected abstract PopupBase CreatePopupCalendar();

        /// <summary>
        /// Returns the client script for the context menu's Popup command. The range IDs are empty
        /// strings when no partner box was found.
        /// </summary>
        protected abstract string GetPopupCalendarScript(string pStartRangeControlId, string pEndRangeControlId);

        // public properties
        [ Category("Default"),
        Description("The serial number(s) associated with your licenses for this product. Leave blank for Trial licenses. See instructions for others.")
        ]
        public virtual string xLicensing
        {
            get
            {
                return fLicensing;
            }
            set
            {
                fLicensing = value;
            }
        }

        /// <summary>
        /// The setter formats through DateTimeToString. MinValue, or any exception during
        /// formatting, leaves the text empty. The getter parses Text through StringToDateTime and
        /// returns MinValue for empty and for unparsable text alike, so callers use xIsEmpty and
        /// xIsValidDateB to tell those cases apart.
        /// </summary>
        [ Category("Data"),
        Description("The date that you are editing."),
        Bindable(true),MergableProperty(false)
        ]
        public virtual DateTime xDate
        {
            set
            {
                try
                {
                    if (value != DateTime.MinValue)
                        base.Text = DateTimeToString(value);
                    else
                        base.Text = "";
                }
                catch (Exception)
                {
                    base.Text = "";
                }
            }
            get
            {
                try
                {
                    if (Text != "")
                        return StringToDateTime(Text);
                    else
                        return DateTime.MinValue;
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
            }
        }

        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public override String Text
        {
            // Trimming on every assignment, including restores in LoadViewState and the
            // reformatting in CleanupDateValue, means the stored text never has leading or
            // trailing spaces.
            set
            {
                base.Text = value.Trim();
            }
            get
            {
                return base.Text;
            }
        }

        // Gets true if the user has entered nothing in this textbox
        [ Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool xIsEmpty
        {
            get
            {
                return Text.Trim().Length == 0;
            }
        }

        // Gets true if the user has entered a valid date
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        // When evaluting, it does not perform tests on min and max date.
        public virtual bool xIsValidDateB
        {
            // Parses with the full culture data instead of the conversion pattern, and without
            // ServerParser or the month-name fallback. Empty text counts as valid, and min and max
            // are not checked.
            get
            {
                try
                {
                    if (Text != "")
                    {
                        Convert.ToDateTime(Text, xDateTimeFormatInfo);
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Delegates to CommonFunctions.NormalizeDate with this control's culture data.
        /// </summary>
        public virtual DateTime NormalizeDate(Object pDate)
        {
            return CommonFunctions.NormalizeDate(pDate, xDateTimeFormatInfo);
        }

        /// <summary>
        /// MinValue means today is DateTime.Today. OnPreRender, SetupControlAttributes and
        /// CleanupDateValue each apply that fallback separately.
        /// </summary>
        [ DefaultValue(typeof(DateTime), ""),
        Category("Data"),
        Description("The date for today. The user can use the Today command to instantly assign this value.")
        ]
        public virtual DateTime xTodaysDate
        {
            get
            {
                return fTodaysDate;
            }
            set
            {
                fTodaysDate = value;
            }

        }

        [ DefaultValue(typeof(DateTime), ""),
        Category("Data"),
        Description("A date for an event on the calendar. The user can use the Special command to instantly assign this value.")
        ]
        public virtual DateTime xSpecialDate
        {
            get
            {
                return fSpecialDate;
            }
            set
            {
                fSpecialDate = value;
            }

        }

        /// <summary>
        /// Enforced by TestMinMaxRange and sent to the client as Min_Year, Min_Month and Min_Day.
        /// MinValue disables the lower bound.
        /// </summary>
        [ DefaultValue(typeof(DateTime), ""),
        Category("Data"),
        Description("Determines a minimum date allowed in the text box.")
        ]
        public virtual DateTime xMinDate
        {
            get
            {
                return fMinDate;
            }
            set
            {
                fMinDate = value;
            }

        }

        /// <summary>
        /// Enforced by TestMinMaxRange and sent to the client as Max_ fields. When unset, the
        /// out-of-range message shows the text of DateTime.MaxValue instead.
        /// </summary>
        [ DefaultValue(typeof(DateTime), ""),
        Category("Data"),
        Description("Determines a maximum date allowed in the text box.")
        ]
        public virtual DateTime xMaxDate
        {
            get
            {
                return fMaxDate;
            }
            set
            {
                fMaxDate = value;

            }

        }




        [ DefaultValue("Special"),
        Category("Commands"),
        Description("A name for the special command as it will appear in the tooltip.")
        ]
        public virtual string xSpecialCommandName
        {
            get
            {
                return fSpecialCommandName;
            }
            set
            {
                fSpecialCommandName = value.Trim();
            }

        }


        /// <summary>
        /// Applied in OnPreRender only when the text is empty and design mode is off. Blank leaves
        /// the box empty, Today fills today's date, and Special fills xSpecialDate only when that
        /// date is set.
        /// </summary>
        [ DefaultValue(InitiallyBlankRule.Blank),
        Category("Behavior"),
        Description("Determines how a blank text box is treated when it is initially shown.")
        ]
        public virtual InitiallyBlankRule xInitiallyBlankRule
        {
            get
            {
                return fInitiallyBlankRule;
            }
            set
            {
                fInitiallyBlankRule = value;
            }

        }

        /// <summary>
        /// The popup is shown only when this is true and client scripting is supported, the control
        /// is Visible and the browser supports the popup calendar.
        /// </summary>
        [ DefaultValue(true),
        Category("Popup Calendar"),
        Description("Adds the popup calendar button to the right of the textbox.")
        ]
        public virtual bool xShowPopupB
        {
            get
            {
                return fShowPopupB;
            }
            set
            {
                fShowPopupB = value;
            }
        }


        /// <summary>
        /// The button is built only when the browser supports context menus and the control is
        /// Enabled and not ReadOnly. A left click on it opens the same context menu.
        /// </summary>
        [ DefaultValue(false),
        Category("Help Button"),
        Description("Adds the Help command button.")
        ]
        public virtual bool xShowHelpButton
        {
            get
            {
                return fShowHelpButton;
            }
            set
            {
                fShowHelpButton = value;
            }
        }

        [DefaultValue("Today"),
        Category("Commands"),
        Description("The name for the Today command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xTodayCommandName
        {
            get
            {
                return fTodayCommandName;
            }
            set
            {
                fTodayCommandName = value.Trim();
            }
        }

        [DefaultValue("Next Day"),
        Category("Commands"),
        Description("The name for the Next Day command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xNextDayCommandName
        {
            get
            {
                return fNextDayCommandName;
            }
            set
            {
                fNextDayCommandName = value.Trim();
            }
        }

        [DefaultValue("Previous Day"),
        Category("Commands"),
        Description("The name for the Previous Day command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xPrevDayCommandName
        {
            get
            {
                return fPrevDayCommandName;
            }
            set
            {
                fPrevDayCommandName = value.Trim();
            }
        }

        [DefaultValue("Next Month"),
        Category("Commands"),
        Description("The name for the Next Month command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xNextMonthCommandName
        {
            get
            {
                return fNextMonthCommandName;
            }
            set
            {
                fNextMonthCommandName = value.Trim();
            }
        }

        [DefaultValue("Previous Month"),
        Category("Commands"),
        Description("The name for the Previous Month command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xPrevMonthCommandName
        {
            get
            {
                return fPrevMonthCommandName;
            }
            set
            {
                fPrevMonthCommandName = value.Trim();
            }
        }

        [DefaultValue("Next Year"),
        Category("Commands"),
        Description("The name for the Next Year command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xNextYearCommandName
        {
            get
            {
                return fNextYearCommandName;
            }
            set
            {
                fNextYearCommandName = value.Trim();
            }
        }

        [DefaultValue("Previous Year"),
        Category("Commands"),
        Description("The name for the Previous Year command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xPrevYearCommandName
        {
            get
            {
                return fPrevYearCommandName;
            }
            set
            {
                fPrevYearCommandName = value.Trim();
            }
        }

        [DefaultValue("Calendar"),
        Category("Commands"),
        Description("The name for the Popup command as it will appear in the context menu and default tooltip.")
        ]
        public virtual string xPopupCommandName
        {
            get
            {
                return fPopupCommandName;
            }
            set
            {
                fPopupCommandName = value.Trim();
            }
        }

        [DefaultValue("T"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Today command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xTodayCommandKeys
        {
            get
            {
                return fTodayCommandKeys;
            }
            set
            {
                fTodayCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue("UP . + >"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Next Day command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xNextDayCommandKeys
        {
            get
            {
                return fNextDayCommandKeys;
            }
            set
            {
                fNextDayCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue("DOWN , - <"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Previous Day command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xPrevDayCommandKeys
        {
            get
            {
                return fPrevDayCommandKeys;
            }
            set
            {
                fPrevDayCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue("PAGEUP"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Next Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xNextMonthCommandKeys
        {
            get
            {
                return fNextMonthCommandKeys;
            }
            set
            {
                fNextMonthCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue("PAGEDOWN"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Previous Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xPrevMonthCommandKeys
        {
            get
            {
                return fPrevMonthCommandKeys;
            }
            set
            {
                fPrevMonthCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue(""),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Next Year command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xNextYearCommandKeys
        {
            get
            {
                return fNextYearCommandKeys;
            }
            set
            {
                fNextYearCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue(""),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Previous Year command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xPrevYearCommandKeys
        {
            get
            {
                return fPrevYearCommandKeys;
            }
            set
            {
                fPrevYearCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue("C"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Popup Calendar command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xPopupCommandKeys
        {
            get
            {
                return fPopupCommandKeys;
            }
            set
            {
                // Unlike most key setters, this one and the Special keys setter upper-case the
                // value but do not trim it.
                fPopupCommandKeys = value.ToUpper();
            }
        }
        [DefaultValue("S"),
        Category("Commands"),
        Description("One or more keystrokes that will invoke the Special Date command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xSpecialCommandKeys
        {
            get
            {
                return fSpecialCommandKeys;
            }
            set
            {
                fSpecialCommandKeys = value.ToUpper();
            }
        }


        [DefaultValue("Help"),
        Category("Help Button"),
        Description("The name for the Help command. It will replace the token {0} in xHelpButtonText and xHelpButtonToolTip.")
        ]
        public virtual string xHelpCommandName
        {
            get
            {
                return fHelpCommandName;
            }
            set
            {
                fHelpCommandName = value.Trim();
            }
        }
        [DefaultValue("?"),
        Category("Help Button"),
        Description("One or more keystrokes that will invoke the Help command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")
        ]
        public virtual string xHelpCommandKeys
        {
            get
            {
                return fHelpCommandKeys;
            }
            set
            {
                fHelpCommandKeys = value.Trim().ToUpper();
            }
        }
        [DefaultValue("DTBHelpButton"),
        Category("Help Button"),
        Description("A Cascading Style Sheet name that is applied to the Help command button.")
        ]
        public virtual string xHelpButtonCSSClass
        {
            get
            {
                return fHelpButtonCSSClass;
            }
            set
            {
                fHelpButtonCSSClass = value.Trim();
            }
        }

        [DefaultValue("DTBHelpButtonPressed"),
        Category("Help Button"),
        Description("A Cascading Style Sheet name that is applied to the Help command button when the mouse is down on it.")
        ]
        public virtual string xHelpButtonPressedCSSClass
        {
            get
            {
                return fHelpButtonPressedCSSClass;
            }
            set
            {
                fHelpButtonPressedCSSClass = value.Trim();
            }
        }

        [DefaultValue("?"),
        Category("Help Button"),
        Description("The text shown for the Help command. xHelpCommandName will replace the token {0}.")
        ]
        public virtual string xHelpButtonText
        {
            get
            {
                return fHelpButtonText;
            }
            set
            {
                fHelpButtonText = value.Trim();
            }
        }
        [DefaultValue("/aspnet_client/ObviVia/Appearance/HelpCmd.gif"),
        Category("Help Button"),
        Description("A Url to an image for the Help Command. Overrides xHelpButtonText.")
        ]
        public virtual string xHelpButtonImageUrl
        {
            get
            {
                return fHelpButtonImageUrl;
            }
            set
            {
                fHelpButtonImageUrl = value.Trim();
            }
        }
        [DefaultValue("{0} - show commands"),
        Category("Help Button"),
        Description("A tool tip for the Help command. xHelpCommandName will replace the token {0}.")
        ]
        public virtual string xHelpButtonToolTip
        {
            get
            {
                return fHelpButtonToolTip;
            }
            set
            {
                fHelpButtonToolTip = value.Trim();
            }
        }

        [DefaultValue(ImageAlign.NotSet),
        Category("Help Button"),
        Description("The alignment of the Help command button when it is an image.")
        ]
        public virtual System.Web.UI.WebControls.ImageAlign xHelpButtonImageAlign
        {
            get
            {
                return fHelpButtonImageAlign;
            }
            set
            {
                fHelpButtonImageAlign = value;
            }
        }


        /// <summary>
        /// Hidden from the designer and normally left empty. OnPreRender of the start box fills it;
        /// see xRangeEndControlID.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public virtual string xRangeStartControlID
        {
            get { return fRangeStartControlID; }
            set { fRangeStartControlID = value; }
        }

        /// <summary>
        /// Resolved with Parent.FindControl in OnPreRender, so the partner must share this
        /// control's parent naming container. The result is cast to BaseDateTextBox, so another
        /// control type under that ID throws InvalidCastException.
        /// </summary>
        [ DefaultValue(""),
        Category("Behavior"),
        Description("Links to another DateTextBox control that reflects the end of a date range."),
        Editor(typeof(GarlaNia.ObviVia.DateTextBoxTypeEditor), typeof(UITypeEditor)),
        MergableProperty(false)
        ]
        public virtual string xRangeEndControlID
        {
            get { return fRangeEndControlID; }
            set { fRangeEndControlID = value; }
        }

        [DefaultValue(typeof(short), "0"),
        Description("Determines the minimum number of days kept between the start and end range fields."),
        Category("Behavior")]
        public virtual short xRangeMinDays
        {
            get
            {
                return fRangeMinDays;
            }
            set
            {
                // Negative day counts throw. Zero keeps no minimum gap between the start and end
                // fields.
                if (value < 0)
                    throw new ArgumentException("xRangeMinDays requires 0 or a positive number.");
                else
                    fRangeMinDays = value;
            }
        }
        [DefaultValue(""),
        Category("Behavior"),
        Description("Extend the client side onchange event with a function. Supply the function name here. See the documentation for the function parameters.")
        ]
        public virtual string xOnChangeFunctionName
        {
            get
            {
                return fOnChangeFunctionName;
            }
            set
            {
                fOnChangeFunctionName = value.Trim();
            }
        }
        /// <summary>
        /// Used by CleanupDateValue and sent to the client as CntBrk. See fCenturyBreak for how
        /// values split between centuries.
        /// </summary>
        [DefaultValue(typeof(short), "50"),
        Category("Behavior"),
        Description("Determines how a two digit year entry is handled. Values below add 2000. Those equal and above add 1900.")
        ]
        public virtual short xCenturyBreak
        {
            get
            {
                return fCenturyBreak;
            }
            set
            {
                fCenturyBreak = value;
            }
        }
        /// <summary>
        /// Sent to the client only. Server-side failures in CleanupDateValue throw their own fixed
        /// message instead.
        /// </summary>
        [DefaultValue("The date is invalid."),
        Category("Error Handling"),
        Description("Message in a client side alert when the user has entered an invalid date.")
        ]
        public virtual string xInvalidDateMsg
        {
            get
            {
                return fInvalidDateMsg;
            }
            set
            {
                fInvalidDateMsg = value.Trim();
            }
        }
        /// <summary>
        /// Formatted on the server with {0} as the min date text and {1} as the max date text, both
        /// produced by DateTimeToString.
        /// </summary>
        [DefaultValue("The date must be between {0} and {1}."),
        Category("Error Handling"),
        Description("Message in a client side alert when the user has entered a date outside of xMinDate and xMaxDate.")
        ]
        public virtual string xOutOfRangeDateMsg
        {
            get
            {
                return fOutOfRangeDateMsg;
            }
            set
            {
                fOutOfRangeDateMsg = value.Trim();
            }
        }
        [DefaultValue(false),
        Category("Error Handling"),
        Description("Displays validation error feedback during the onchange event.")]
        public virtual bool xErrorAlertOnChangeB
        {
            get
            {
                return fErrorAlertOnChangeB;
            }
            set
            {
                fErrorAlertOnChangeB = value;
            }
        }

        [DefaultValue(true),
        Category("Error Handling"),
        Description("Sets focus on and selects this field when it is invalid.")
        ]
        public virtual bool xFocusOnErrorB
        {
            get
            {
                return fFocusOnErrorB;
            }
            set
            {
                fFocusOnErrorB = value;
            }

        }

        /// <summary>
        /// Color.Empty means an error leaves the fore color unchanged. The background color follows
        /// the same rule.
        /// </summary>
        [Category("Error Handling"),
        Description("The fore color of the text when an error is detected.")
        ]
        public virtual Color xErrorForeColor
        {
            get
            {
                return fErrorForeColor;
            }
            set
            {
                fErrorForeColor = value;
            }
        }
        [Category("Error Handling"),
        Description("The background color of the text when an error is detected.")
        ]
        public virtual Color xErrorBackColor
        {
            get
            {
                return fErrorBackColor;
            }
            set
            {
                fErrorBackColor = value;
            }
        }

        [DefaultValue(true), Category("Context Menu"),
        Description("Determines if a right click on the text box will popup a context menu.")]
        public virtual bool xEnableContextMenuB
        {
            get
            {
                return fEnableContextMenuB;
            }
            set
            {
                fEnableContextMenuB = value;
            }
        }

        /// <summary>
        /// When set, OnPreRender keeps any nonzero MaxLength the page assigned, registers a
        /// DTB_Init startup script naming this function and writes xClientParserFilter as the
        /// ExtFilter attribute.
        /// </summary>
        [DefaultValue(""),
        Category("Behavior"),
        Description("Extend the date text box parser with your own client-side parser. Allows you to handle unusual text formats and special codes.")]
        public virtual string xClientParserFunctionName
        {
            get
            {
                return fClientParserFunctionName;
            }
            set
            {
                fClientParserFunctionName = value.Trim();
            }
        }
        [DefaultValue(""),
        Category("Behavior"),
        Description("Provides a list of characters permitted in addition to those automatically supported by the keyboard filtering. Only used when xClientParserFunctionName is established.")]
        public virtual string xClientParserFilter
        {
            get
            {
                return fClientParserFilter;
            }
            set
            {
                fClientParserFilter = value;
            }
        }

        // methods and events
        public delegate DateTime ServerParserEventHandler(BaseDateTextBox pTextBox, string pText, DateTime pLastDate);

        /// <summary>
        /// Called first by StringToDateTime and CleanupDateValue, with this box, the raw text and
        /// fLastDate. A MinValue result falls back to built-in parsing. Attaching any handler also
        /// makes SaveViewState store the current date.
        /// </summary>
        public event ServerParserEventHandler ServerParser;

        [DefaultValue(true),
        Category("Tool Tip"),
        Description("Assigns a tooltip for you that identifies the date format and keystrokes.")]
        public virtual bool xAutoToolTipB
        {
            get
            {
                return fAutoToolTipB;
            }
            set
            {
                fAutoToolTipB = value;
            }

        }
        [Category("Tool Tip"),
        Description("When using xAutoToolTipB or BuildDefaultToolTip, each command is embedded into this string."),
        DefaultValue("[{0}] for {1}. ")]
        public virtual string xAutoToolTipCommandPattern
        {
            get { return fAutoToolTipCommandPattern; }
            set { fAutoToolTipCommandPattern = value; }
        }
        [Category("Tool Tip"),
        Description("When using xAutoToolTipB or BuildDefaultToolTip, defines how the tooltip is assembled. Use {0} for date format and {1} for all commands."),
        DefaultValue("Date format: {0}.{2}Shortcut keys: {1}")]
        public virtual string xAutoToolTipMainPattern
        {
            get { return fAutoToolTipMainPattern; }
            set { fAutoToolTipMainPattern = value; }
        }
        /// <summary>
        /// A nonblank assignment turns xAutoToolTipB off, so BuildDefaultToolTip will no longer
        /// overwrite it. BuildDefaultToolTip itself writes base.ToolTip so that it does not switch
        /// itself off.
        /// </summary>
        [Category("Tool Tip"),
        Description("Assignment overrides the xAutoToolTipB property.")]
        public override string ToolTip
        {
            set
            {
                if (xAutoToolTipB && value.Trim() != "")
                {
                    xAutoToolTipB = false;
                }
                base.ToolTip = value.Trim();
            }
            get
            {
                return base.ToolTip;
            }
        }

        [DefaultValue(false),
        Category("Tool Tip"),
        Description("Show the ToolTip in the status bar.")]
        public virtual bool xToolTipInStatusB
        {
            get
            {
                return fToolTipInStatusB;
            }
            set
            {
                fToolTipInStatusB = value;
            }
        }

        /// <summary>
        /// When true, OnPreRender sets Columns from the computed date length.
        /// </summary>
        [Category("Appearance"), Description("Determines if the Columns property is set automatically based on ShortDatePattern or you control it."),
        DefaultValue(true)]
        public virtual bool xSmartColumnsB
        {
            get { return fSmartColumnsB; }
            set { fSmartColumnsB = value; }
        }
        public override int Columns
        {
            get { return base.Columns; }
            // Assigning a value that differs from the current one turns xSmartColumnsB off, so the
            // page's width survives. OnPreRender writes base.Columns directly so it does not
            // trigger this.
            set
            {
                if (value != base.Columns)
                {
                    base.Columns = value;
                    xSmartColumnsB = false;
                }
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MaxLength
        {
            // OnPreRender computes MaxLength from the date pattern unless a client parser is set
            // and MaxLength is already nonzero.
            set
            {
                base.MaxLength = value;
            }
            get
            {
                return base.MaxLength;
            }
        }

        /// <summary>
        /// Replaces AutoPostBack, whose setter always stores false. When true, OnChange posts back
        /// after DTB_OnChange succeeds, and every context menu command calls DTB_OnBlur with true.
        /// </summary>
        [DefaultValue(false), Category("Behavior"),
        Description("Replaces the TextBox.AutoPostBack property to integrate the same concept into this control. When true, an onchange event submits the page.")]
        public virtual bool xAutoPostBackB
        {
            get { return fAutoPostBackB; }
            set { fAutoPostBackB = value; }
        }

        /// <summary>
        /// Only matters when ReadOnly is true. The popup stays enabled and ROPU is sent as "true",
        /// though the context menu and help button are still hidden for read-only boxes.
        /// </summary>
        [DefaultValue(false), Category("Behavior"),
        Description("Used when ReadOnly is true. When this is true, the popup calendar is enabled and will edit the textbox.")]
        public virtual bool xReadOnlyAllowsPopupCalendarB
        {
            get { return fReadOnlyAllowsPopupCalendarB; }
            set { fReadOnlyAllowsPopupCalendarB = value; }
        }

        // localization
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public virtual DateTimeFormatInfo xDateTimeFormatInfo
        {
            set
            {
                // The conversion pattern and the month pattern are changed on clones, so the
                // supplied object, which may be a read-only culture instance, is never modified.
                fDateTimeFormatInfo = value;
                fConversionFormatInfo = (DateTimeFormatInfo)value.Clone();
                // Remove the date part that this control does not use from the conversion pattern,
                // along with its extra separator.
                string lDateToRemove = GetUnneededShortDateCharacter();
                // With pattern "M/d/yyyy" and "d" unused, Replace gives "M//yyyy" and the doubled
                // separator collapses to "M/yyyy". With "dd/MM/yyyy" and "d" unused, it gives
                // "/MM/yyyy" and the leading separator is dropped. The Substring calls remove one
                // character, which matches a one-character separator.
                if (lDateToRemove != " ")
                {
                    string lNewPattern = fDateTimeFormatInfo.ShortDatePattern.Replace(lDateToRemove, "");
                    if (lNewPattern.StartsWith(fDateTimeFormatInfo.DateSeparator))
                        lNewPattern = lNewPattern.Substring(1, lNewPattern.Length - 1);
                    else if (lNewPattern.EndsWith(fDateTimeFormatInfo.DateSeparator))
                        lNewPattern = lNewPattern.Substring(0, lNewPattern.Length - 1);
                    else
                        lNewPattern = lNewPattern.Replace(fDateTimeFormatInfo.DateSeparator + fDateTimeFormatInfo.DateSeparator, fDateTimeFormatInfo.DateSeparator);
                    fConversionFormatInfo.ShortDatePattern = lNewPattern;
                }

                // Only the first character of the separator is used for splitting. Upper-casing
                // lets the parsing switches test 'D', 'M' and 'Y'. For example "MM/yyyy" becomes
                // ["MM", "YYYY"].
                fShortDatePartsA = fConversionFormatInfo.ShortDatePattern.ToUpper().Split(fDateTimeFormatInfo.DateSeparator.ToCharArray()[0]);

                fAbbrevMonthFormatInfo = (DateTimeFormatInfo)fConversionFormatInfo.Clone();
                // "MM" becomes "MMM", otherwise each "M" becomes "MMM". So "dd/MM/yyyy" turns into
                // "dd/MMM/yyyy" and "M/d/yyyy" into "MMM/d/yyyy". When the month itself is the
                // unused part, the clone keeps the conversion pattern.
                if (lDateToRemove != "M")
                {
                    // don't do if the month isn't part of the pattern
                    string lPattern = fAbbrevMonthFormatInfo.ShortDatePattern;
                    if (lPattern.IndexOf("MM") > -1)
                        fAbbrevMonthFormatInfo.ShortDatePattern = lPattern.Replace("MM", "MMM");
                    else
                        fAbbrevMonthFormatInfo.ShortDatePattern = lPattern.Replace("M", "MMM");
                }
            }
            get
            {
                // Assigning through the property, not the field, runs the setter, so the derived
                // format fields are built along with the default culture.
                if (fDateTimeFormatInfo == null)
                {
                    xDateTimeFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;

                }
                return fDateTimeFormatInfo;
            }
        }
        [DefaultValue(AllowMonthNames.No),
        Category("Behavior"),
        Description("Customizes the entry and display of the month component in the date string.")]
        public virtual AllowMonthNames xAllowMonthNames
        {
            set
            {
                fAllowMonthNames = value;
            }
            get
            {
                return fAllowMonthNames;
            }
        }

        // Indicates if the browser reported JavaScript support
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public bool xSupportsClientScriptingB
        {
            get { return fSupportsClientScriptingB; }

        }
        /// <summary>
        /// Checked by Render, and only when the browser supports absolutely positioned DIVs.
        /// </summary>
        [DefaultValue(true), Category("Behavior"),
        Description("When true and the Style property contains 'position:absolute', it encloses all elements of the control in an absolutely positioned <span> tag.")]
        public bool xAutoAbsPositionModeB
        {
            get { return fAutoAbsPositionModeB; }
            set { fAutoAbsPositionModeB = value; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        // The intrinsic object that contains the browser detection information
        public virtual TrueBrowser xTrueBrowser
        {
            // Computed once per instance from the Page by CommonFunctions.GetTrueBrowser, then
            // cached in fTrueBrowser.
            get
            {
                if (fTrueBrowser == null)
                {
                    fTrueBrowser = CommonFunctions.GetTrueBrowser(Page);
                }
                return fTrueBrowser;
            }
        }

        [Category("Context Menu"),
        Description("The context menu for the TextBox and the Help button."),
        MergableProperty(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor(typeof(PropertyGridUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(PropertyGridTypeConverter)),
        PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true)
        ]
        public CS_Menu xContextMenu
        {
            get
            {
                // EnsureChildControls makes CreateChildControls run first, so a nested menu has
                // already been merged with the predefined commands when the page reads this
                // property.
                EnsureChildControls();
                return fContextMenu;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public override TextBoxMode TextMode
        {
            // Only the getter is overridden, so this always reports SingleLine whatever was
            // assigned.
            get
            {
                return TextBoxMode.SingleLine;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public override int Rows
        {
            get
            {
                return base.Rows;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public override bool Wrap
        {
            set
            {
                base.Wrap = true;
            }
            get
            {
                return base.Wrap;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public override bool AutoPostBack
        {
            // Any assignment stores false; postback is driven by xAutoPostBackB instead.
            set
            {
                base.AutoPostBack = false;
            }
            get
            {
                return base.AutoPostBack;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(true), Browsable(false)]
        public override bool EnableViewState
        {
            set
            {
                // Turning view state off throws. The text and last date travel through this
                // control's own SaveViewState and LoadViewState.
                if (value == false)
                    throw new ArgumentException("DateTextBox requires EnableViewState to be true.");
                base.EnableViewState = true;
            }
            get
            {
                return base.EnableViewState;
            }
        }

        protected override void AddParsedSubObject(Object pObject)
        {
            // A context menu element nested in markup becomes the menu itself, renamed with the
            // "_CM" suffix. CreateContextMenu later sets its items aside and re-adds them after
            // the predefined commands. Any other parsed object goes to the base TextBox.
            if (pObject is NestedPredefinedContextMenu)
            {
                fContextMenu = (NestedPredefinedContextMenu)pObject;
                fContextMenu.ID = ID + "_CM";
            }
            else
                base.AddParsedSubObject(pObject);
        }

        /// <summary>
        /// Clears the text. xDate then reads MinValue and xIsEmpty reads true.
        /// </summary>
        public virtual void SetEmpty()
        {
            Text = "";
        }

        // override this to modify the default format used for conversions, at least to remove our shorthand characters etc.
        public virtual string DateTimeToString(DateTime pDateTime)
        {
            // Reading xDateTimeFormatInfo here also ensures the conversion and month-name format
            // objects exist. Unless month names are set to Show, the conversion pattern is used.
            // Show uses the MMM pattern and upper-cases the whole result, so the month appears as
            // a capitalized abbreviation.
            if (xDateTimeFormatInfo != null)
            {
                if (this.xAllowMonthNames != AllowMonthNames.Show)
                {
                    return pDateTime.ToString(fConversionFormatInfo.ShortDatePattern, fConversionFormatInfo);
                }
                else
                {
                    string lReply = pDateTime.ToString(fAbbrevMonthFormatInfo.ShortDatePattern, fAbbrevMonthFormatInfo);
                    return lReply.ToUpper();
                }
            }
            return null;
        }

        // override this to modify the default format used for conversions, at least to remove our shorthand characters etc.
        public virtual DateTime StringToDateTime(string pText)
        {
            if (xDateTimeFormatInfo != null)
            {
                // ServerParser runs first, and a MinValue result is ignored. Then the conversion
                // pattern is tried. Any exception from either is swallowed, and the MMM pattern
                // gets the last attempt, whose exception reaches the caller; xDate's getter turns
                // that into MinValue.
                try
                {
                    if (ServerParser != null)
                    {
                        DateTime lDate = ServerParser(this, pText, fLastDate);
                        if (lDate != DateTime.MinValue)
                            return lDate;
                    }
                    return Convert.ToDateTime(pText, fConversionFormatInfo);
                }
                catch (Exception) { }

                return Convert.ToDateTime(pText, fAbbrevMonthFormatInfo);
            }
            return DateTime.MinValue;
        }

        // methods
        // Create the popup calendar and context menu
        protected override void CreateChildControls()
        {
            // Reading the property fills fTrueBrowser, which later methods read directly.
            TrueBrowser lBrowser = xTrueBrowser;
            if (fPopupCalendar == null)
                fPopupCalendar = CreatePopupCalendar();

            // The popup is added before the context menu and help placeholder, so Render's
            // RenderChildren writes them in that order after the input.
            Controls.Add(fPopupCalendar);
            fPopupCalendar.ID = ID + "_PU";
            CreateContextMenu();
            CreateHelpCommandButton();
        }

        protected virtual void CreateHelpCommandButton()
        {
            // Starts hidden with no content. SetupHelpCommand makes it visible only when the help
            // button applies.
            fHelpCommandButton = new PlaceHolder();
            fHelpCommandButton.Visible = false;
            Controls.Add(fHelpCommandButton);
        }

        // called just before the Render stage
        protected override void OnPreRender(EventArgs pE)
        {
            // Licensing is checked before the ID test, and the license string is copied into both
            // child controls. Both children must already exist, so CreateChildControls has to have
            // run.
            if (!fInDesignModeB)
            {
                ControlLicensing.CheckLicense(fLicensing, this);
                fPopupCalendar.xLicensing = xLicensing;
                fContextMenu.xLicensing = xLicensing;
            }
            // The ID is required because every child ID and client script reference is derived
            // from it.
            if (!fInDesignModeB && ID == null)
            {
                throw new Exception("Please assign the ID property to this DateTextBox control.");
            }

            if (fInDesignModeB)
                fSupportsClientScriptingB = true;
            else
                fSupportsClientScriptingB = xTrueBrowser.xSupportsJavaScript1_2B;

            // ensure Popup Calendar is properly setup, no viewstate, has an ID attribute set
            fPopupCalendar.EnableViewState = false;
            fPopupCalendar.ID = ID + "_PU";
            // Reading fTrueBrowser here relies on xTrueBrowser having been read above or in
            // CreateChildControls. Visible covers this control's own visibility too, so a hidden
            // box never emits its popup.
            fPopupCalendar.Visible = xShowPopupB && xSupportsClientScriptingB && Visible && fTrueBrowser.xSupportsPopupCalendarB;
            if (fPopupCalendar.Visible)
                fPopupCalendar.Enabled = this.Enabled && (!this.ReadOnly || this.xReadOnlyAllowsPopupCalendarB);

            // turn off min/max support if necessary (DTB support only)
            if (!fInDesignModeB)
                CleanupMinMax();


            // The loop adds the pattern part lengths to the separator count, and a single-letter
            // part counts as 2. With "dd/MM/yyyy", 2 separators + 2 + 2 + 4 gives 10. With
            // "M/d/yyyy", 2 + 2 + 2 + 4 gives 10 as well. When month names are allowed, the month
            // part counts as the longest abbreviated month name; empty entries in that array add
            // nothing.
            if (xDateTimeFormatInfo != null)
            {
                // set max length
                // Each section takes the length of its pattern, except that a single character pattern counts as 2.
                // AllowMonthNames impacts this determination.
                int lNewMaxLength = fShortDatePartsA.Length - 1;  // start with the chars of the separators
                for (int i = 0; i < fShortDatePartsA.Length; i++)
                {
                    if (this.xAllowMonthNames != AllowMonthNames.No && fShortDatePartsA[i][0] == 'M')
                    {
                        // Look at all the month names and find the largest length
                        int lMaxMonthNameLen = 0;
                        string[] lMonthNames = fDateTimeFormatInfo.AbbreviatedMonthNames;  
                        for (int j = 0; j < lMonthNames.Length; j++)
                        {
                            if (lMonthNames[j].Length > lMaxMonthNameLen)
                                lMaxMonthNameLen = lMonthNames[j].Length;
                        }
                        lNewMaxLength += lMaxMonthNameLen;
                    }
                    else
                        lNewMaxLength += (fShortDatePartsA[i].Length == 1) ? 2 : fShortDatePartsA[i].Length;

                }

                // A page-set MaxLength survives only when a client parser is configured. With
                // "dd/MM/yy", the computed 8 becomes 10 so a four-digit year can be typed.
                if (fClientParserFunctionName.Length == 0 || MaxLength == 0)
                {
                    // a two digit year pattern still allows a four digit year to be typed
                    if (fConversionFormatInfo.ShortDatePattern.IndexOf("yyyy") > -1 || GetUnneededShortDateCharacter() == "y")
                        MaxLength = lNewMaxLength;
                    else
                        MaxLength = lNewMaxLength + 2; // adding 2 so you can have 2 digits
                }

                // Columns uses the computed length without the +2 allowance given to MaxLength.
                if (xSmartColumnsB)
                {
                    base.Columns = lNewMaxLength;
                    // Bug: InternetExplorer-Mac doesn't show a cursor in the space at the end.  Adding one extra column fixes that problem.
                    if (fTrueBrowser.xIEB && fTrueBrowser.xMacB)
                        base.Columns += 1;
                }
            }
            

            // Must come after fSupportsClientScriptingB is set above, because BuildDefaultToolTip
            // lists commands only when scripting is supported.
            if (xAutoToolTipB && !fInDesignModeB)
                BuildDefaultToolTip();

            // Runs after the tooltip and sizing steps, and only for empty text, so a posted-back
            // value is never replaced.
            if (xIsEmpty && !this.fInDesignModeB)
            {
                switch (xInitiallyBlankRule)
                {
                    case InitiallyBlankRule.Today:
                        // set date to today's date if user didn't set it to something
                        if (xTodaysDate == DateTime.MinValue)
                            xDate = DateTime.Today;
                        else
                            xDate = xTodaysDate;
                        break;

                    case InitiallyBlankRule.Special:
                        if (xSpecialDate != DateTime.MinValue)
                            xDate = xSpecialDate;
                        break;
                }
            }
            // Runs before base.OnPreRender so the help controls exist when rendering starts.
            SetupHelpCommand();
            base.OnPreRender(pE);

            // No client automation when setup this way!
            if (fInDesignModeB || !this.xSupportsClientScriptingB)
            {
                if (!fInDesignModeB)
                    fContextMenu.Visible = false;
                return; // not going any futher
            }
            RegisterScripts.PrepareControl(this);
            CommonFunctions.RegisterGlobalScriptFile(Page);
            CommonFunctions.RegisterScriptFile(Page, "DateTextBox.js", "PBC_DTB_ScriptFile");
            
            // Month arrays are registered only when month names can be typed or shown.
            if (this.xAllowMonthNames != AllowMonthNames.No)
                CommonFunctions.SetupMonthArrays(Page, xDateTimeFormatInfo);

            string lRangeStartControlId = "";
            string lRangeEndControlId = "";
            // Setup range, if there is one.
            if (xRangeEndControlID.Trim() != "")
            {
                // Locate the end range item.
                BaseDateTextBox lEndBox = (BaseDateTextBox)Parent.FindControl(xRangeEndControlID);
                if (lEndBox != null)
                {
                    // fUseClientIDB chooses between ClientID and UniqueID. SetupEvents makes the
                    // same choice for every handler, so the client script finds partners by the
                    // same kind of ID.
                    lRangeEndControlId = (fTrueBrowser.fUseClientIDB) ? lEndBox.ClientID : lEndBox.UniqueID;
                    // Initialize its xRangeStartControlId and xRangeMinDays
                    if (lEndBox.xRangeStartControlID == "")
                    {
                        lEndBox.xRangeStartControlID = this.ID;
                        lEndBox.xRangeMinDays = this.xRangeMinDays;
                    }
                }

            }

            // Unlike the end lookup, the start box is not cast, and a missing control just leaves
            // the ID empty.
            if (xRangeStartControlID.Trim() != "")
            {
                Control lStartBox = Parent.FindControl(xRangeStartControlID);
                if (lStartBox != null)
                {
                    lRangeStartControlId = (fTrueBrowser.fUseClientIDB) ? lStartBox.ClientID : lStartBox.UniqueID;
                }
            }

            // The context menu is set up before the attributes, because CreateKeyboardCommands
            // adds help keys only when the menu ended up visible.
            SetupContextMenu(lRangeStartControlId, lRangeEndControlId);

            SetupEvents(lRangeStartControlId, lRangeEndControlId);

            // The list exists only for browsers without custom attribute support.
            // SetupControlAttributes then adds LastText and LastDate to it, and
            // WriteCustomAttributes receives it.
            ArrayList lCustomAttributes = null;
            if (!fTrueBrowser.xSupportsCustomAttributesB)
                lCustomAttributes = new ArrayList();

            SetupControlAttributes(lCustomAttributes, lRangeStartControlId, lRangeEndControlId);

            CommonFunctions.WriteCustomAttributes(this, lCustomAttributes);
            CommonFunctions.SetupBrowser(this, fTrueBrowser);
        }

        protected virtual void CleanupMinMax()
        {

        }
        // Creates client scripting events.
        protected virtual void SetupEvents(string pRangeStartControlId, string pRangeEndControlId)
        {
            // create handlers on text box for keyboard events
            Attributes["onKeyDown"] = "javascript:return(DTB_OnKeyDown('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) + "', '" +
                                    ((fTrueBrowser.fUseClientIDB) ? fPopupCalendar.ClientID : fPopupCalendar.UniqueID) + 
                                    "',event));";
            Attributes["onKeyPress"] = "javascript:return(DTB_OnKeyPress('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) + "', '" +
                                    ((fTrueBrowser.fUseClientIDB) ? fPopupCalendar.ClientID : fPopupCalendar.UniqueID) + 
                                    "',event));";

            string lTextToolTip = "";
            if (xToolTipInStatusB)
                lTextToolTip = ToolTip.Replace("\r", " ").Replace("'", "\\'"); // linebreaks and apostrophes break the javascript
            Attributes["OnFocus"] = "javascript:DTB_OnFocus('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) + "','" + lTextToolTip + "')";
            // The bool is lower-cased so it reads as a JavaScript literal.
            Attributes["OnBlur"] = "javascript:DTB_OnBlur('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) + "'," + xToolTipInStatusB.ToString().ToLower() + ")";
            
            // With auto postback, the postback reference runs only when DTB_OnChange returns a
            // true value.
            if (xAutoPostBackB)
            {
                Attributes["OnChange"] = "javascript: if (DTB_OnChange('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) +
                    "')) { " + Page.GetPostBackEventReference(this, "") + "; };";
            }
            else
            {
                Attributes["OnChange"] = "javascript:DTB_OnChange('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) + "'); ";
            }
            // On IE 5 and later under Windows, a click explicitly sets the focus on the text box.
            if (xTrueBrowser.xIEB && xTrueBrowser.xWindowsB && xTrueBrowser.xVersion.CompareTo(new Version(5, 0)) > -1)
            {
                // This uses ClientID regardless of fUseClientIDB, because PDP_GetById receives it
                // directly.
                Attributes["onclick"] = "javascript: PDP_GetById('" + ClientID + "').focus();";
            }

            // Setup client-side parser
            if (fClientParserFunctionName.Length > 0)
            {
                // The startup script key includes ClientID, so each box registers its own parser
                // initialization once.
                RegisterScripts.RegisterStartupScript(Page, "DTBCPF" + ClientID, "DTB_Init('" + ((fTrueBrowser.fUseClientIDB) ? ClientID : UniqueID) +
                    "','" + fClientParserFunctionName + "');",true);
                Attributes["ExtFilter"] = fClientParserFilter;
            }
        }

        // Setup attributes at the component to support client processing
        protected virtual void SetupControlAttributes(ArrayList pCustomAttributes, string pRangeStartControlId, string pRangeEndControlId)
        {
            // Tells the client the part order. For example, a conversion pattern "dd/MM/yyyy"
            // becomes "DD MM YYYY".
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "DateOrder", fConversionFormatInfo.ShortDatePattern.Replace(xDateTimeFormatInfo.DateSeparator, " ").ToUpper());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "MonthNames", Convert.ToInt32(this.xAllowMonthNames).ToString());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "RngSId", pRangeStartControlId.ToString());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "RngEId", pRangeEndControlId.ToString());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "RngMD", xRangeMinDays.ToString());

            DateTime lToday = DateTime.Today;
            if (xTodaysDate != DateTime.MinValue)
                lToday = xTodaysDate;
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Today_Year", lToday.Year.ToString());
            // Months go to the client zero-based, so a date in March sends Today_Month as 2. The
            // Special, Min and Max months follow the same rule.
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Today_Month", Convert.ToString(lToday.Month - 1));
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Today_Day", lToday.Day.ToString());

            // An unset special, min or max date sends all three of its parts as empty strings.
            bool lSpecValuesB = xSpecialDate != DateTime.MinValue; // only assign one date
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Special_Year", lSpecValuesB ? xSpecialDate.Year.ToString() : "");
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Special_Month", lSpecValuesB ? Convert.ToString(xSpecialDate.Month - 1) : "");
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Special_Day", lSpecValuesB ? xSpecialDate.Day.ToString() : "");

            lSpecValuesB = xMinDate != DateTime.MinValue;
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Min_Year", lSpecValuesB ? xMinDate.Year.ToString() : "");
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Min_Month", lSpecValuesB ? Convert.ToString(xMinDate.Month - 1) : "");
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Min_Day", lSpecValuesB ? xMinDate.Day.ToString() : "");

            lSpecValuesB = xMaxDate != DateTime.MinValue;
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Max_Year", lSpecValuesB ? xMaxDate.Year.ToString() : "");
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Max_Month", lSpecValuesB ? Convert.ToString(xMaxDate.Month - 1) : "");
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Max_Day", lSpecValuesB ? xMaxDate.Day.ToString() : "");

            // Only the first character of the separator is sent, matching the server-side split.
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "DSep", xDateTimeFormatInfo.DateSeparator[0].ToString());

            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ErrFC", CommonFunctions.GetWebColor(xErrorForeColor));
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OrigFC", CommonFunctions.GetWebColor(ForeColor));
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ErrBC", CommonFunctions.GetWebColor(xErrorBackColor));
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OrigBC", CommonFunctions.GetWebColor(BackColor));

            // Boolean attributes are lower-cased to "true" or "false" for the client script.
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ErrAOC", xErrorAlertOnChangeB.ToString().ToLower());

            StringBuilder lCommandKeys = new StringBuilder();
            CreateKeyboardCommands(lCommandKeys);
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "CmdKeys", lCommandKeys.ToString());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "CntBrk", xCenturyBreak.ToString());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "FOErr", this.xFocusOnErrorB.ToString().ToLower());
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "InvalidMsg", xInvalidDateMsg);
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OCFN", xOnChangeFunctionName);
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ROPU", this.xReadOnlyAllowsPopupCalendarB.ToString().ToLower());
            // If DateTime.MaxValue goes through a culture date conversion, it will be outside a valid range.  
            // Do this special case, where the .NET Framework conversion is not done.
            string lMaxDateText = "";
            if (xMaxDate == DateTime.MinValue)
            {
                // DateTime.MaxValue is formatted only through DateTimeToString's own pattern call.
                // An unset xMinDate is formatted the same way, so the message shows
                // DateTime.MinValue's text as the lower bound.
                lMaxDateText = DateTimeToString(DateTime.MaxValue);
            }
            else
                lMaxDateText = DateTimeToString(xMaxDate);

            string lOutOfRangeMsg = string.Format(xOutOfRangeDateMsg, DateTimeToString(xMinDate), lMaxDateText);
            
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OutOfRangeMsg", lOutOfRangeMsg);
            // Every box starts with Dirty set to "false" on each render.
            CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Dirty", "false");

            if (pCustomAttributes != null)
            {
                // client side only.  Server side doesn't need it, since we can do ToString between ViewState
                // storage and render time.
                CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "LastText", "");
                CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "LastDate", "0");
            }
        }

        // Create the keyboards commands into the passed text.  Client side
        protected virtual void CreateKeyboardCommands(StringBuilder pAttributeText)
        {
            String lUnneededShortDateChar = GetUnneededShortDateCharacter();
            if (lUnneededShortDateChar != "d")
            {
                CommonFunctions.AddCommandKeys(pAttributeText, xPrevDayCommandKeys, 1, fTrueBrowser);
                CommonFunctions.AddCommandKeys(pAttributeText, xNextDayCommandKeys, 2, fTrueBrowser);
            }
            if (lUnneededShortDateChar != "M")
            {
                CommonFunctions.AddCommandKeys(pAttributeText, xPrevMonthCommandKeys, 3, fTrueBrowser);
                CommonFunctions.AddCommandKeys(pAttributeText, xNextMonthCommandKeys, 4, fTrueBrowser);
            }
            if (lUnneededShortDateChar != "y")
            {
                CommonFunctions.AddCommandKeys(pAttributeText, xPrevYearCommandKeys, 5, fTrueBrowser);
                CommonFunctions.AddCommandKeys(pAttributeText, xNextYearCommandKeys, 6, fTrueBrowser);
            }
            if (lUnneededShortDateChar != "y")
            {
                CommonFunctions.AddCommandKeys(pAttributeText, xTodayCommandKeys, 10, fTrueBrowser);
            }
            CommonFunctions.AddCommandKeys(pAttributeText, xSpecialCommandKeys, 14, fTrueBrowser);
            if (fContextMenu.Visible)
            {
                CommonFunctions.AddCommandKeys(pAttributeText, xHelpCommandKeys, 21, fTrueBrowser);
            }
        }

        // Create the ContextMenu
        protected virtual void CreateContextMenu()
        {
            // Design mode skips the menu entirely.
            if (!fInDesignModeB)
            {
                ArrayList lUserList = null;
                // A menu from markup keeps its items: they are cloned aside, cleared, and re-added
                // through SmartAdd after the predefined commands.
                if (fContextMenu == null)
                    fContextMenu = new NestedPredefinedContextMenu();
                else
                {
                    // save items for later
                    lUserList = (ArrayList)fContextMenu.xItems.Clone();
                    fContextMenu.xItems.Clear();
                }
                Controls.Add(fContextMenu);
                fContextMenu.ID = ID + "_CM";

                string lUnneededShortDateChar = GetUnneededShortDateCharacter();
                // Predefined commands are added with "{0}" tokens that SetupContextMenu fills in.
                // The IDs are 2 Today, 3 Special, Set, Popup, a separator, 10 and 11 for days, 12
                // and 13 for months, and 15 and 16 for years. Parts the subclass does not use get
                // no commands.
                if (lUnneededShortDateChar != "y")
                    fContextMenu.xItems.AddCommand(2, "{0}", "{0}", "{0}");

                fContextMenu.xItems.AddCommand(3, "{0}", "{0}", "{0}");
                fContextMenu.xItems.AddCommand((short)DateCommandIndex.Set, "Temp", "", ""); // placeholder, removed by CleanupContextMenu
                fContextMenu.xItems.AddCommand((short)DateCommandIndex.Popup, "{0}", "{0}", "{0}");
                fContextMenu.xItems.AddSeparator();
                if (lUnneededShortDateChar != "d")
                {
                    fContextMenu.xItems.AddCommand(10, "{0}", "{0}", "{0}");
                    fContextMenu.xItems.AddCommand(11, "{0}", "{0}", "{0}");
                }
                if (lUnneededShortDateChar != "M")
                {
                    fContextMenu.xItems.AddCommand(12, "{0}", "{0}", "{0}");
                    fContextMenu.xItems.AddCommand(13, "{0}", "{0}", "{0}");
                }
                if (lUnneededShortDateChar != "y")
                {
                    fContextMenu.xItems.AddCommand(15, "{0}", "{0}", "{0}");
                    fContextMenu.xItems.AddCommand(16, "{0}", "{0}", "{0}");
                }
                if (lUserList != null)
                {
                    foreach (Object lObject in lUserList)
                    {
                        fContextMenu.SmartAdd(lObject);
                    }
                }
            }
        }

        protected virtual void SetupContextMenu(string pStartRangeControlId, string pEndRangeControlId)
        {
            if (!fInDesignModeB)
            {
                // The menu is built only for browsers with context menu support, when either the
                // right-click menu or the help button is wanted and the box is Enabled and not
                // ReadOnly. Otherwise it is hidden.
                if (xTrueBrowser.xSupportsContextMenuB && 
                    (xEnableContextMenuB || xShowHelpButton) && Enabled && !ReadOnly)
                {
                    // With auto postback, each command script ends with DTB_OnBlur(..., true).
                    string lPostBackText = (xAutoPostBackB) ? "DTB_OnBlur('" + ClientID + "',true);" : "";
                    string lUnneededShortDateChar = GetUnneededShortDateCharacter();
                    if (lUnneededShortDateChar != "y")
                        fContextMenu.xItems.UpdateMenuCommandTokens(2, xTodayCommandName, xTodayCommandKeys, "DTB_AssignToday('" + ClientID + "');" + lPostBackText);
                    // Special is removed when no special date is set, and Popup when the popup or
                    // the browser can't show it. The remaining commands get their names, keys and
                    // scripts filled in.
                    if (xSpecialDate != DateTime.MinValue)
                        fContextMenu.xItems.UpdateMenuCommandTokens(3, xSpecialCommandName, xSpecialCommandKeys, "DTB_AssignSpecialDate('" + ClientID + "');" + lPostBackText);
                    else
                        fContextMenu.xItems.RemoveByID(3);
                    if (xShowPopupB && xTrueBrowser.xSupportsPopupsB && fTrueBrowser.xSupportsPopupCalendarB)
                        fContextMenu.xItems.UpdateMenuCommandTokens((short)DateCommandIndex.Popup, xPopupCommandName, xPopupCommandKeys, GetPopupCalendarScript(pStartRangeControlId, pEndRangeControlId));
                    else
                        fContextMenu.xItems.RemoveByID((short)DateCommandIndex.Popup);

                    if (lUnneededShortDateChar != "d")
                    {
                        fContextMenu.xItems.UpdateMenuCommandTokens(10, xPrevDayCommandName, xPrevDayCommandKeys, "DTB_IncDate('" + ClientID + "', false);" + lPostBackText);
                        fContextMenu.xItems.UpdateMenuCommandTokens(11, xNextDayCommandName, xNextDayCommandKeys, "DTB_IncDate('" + ClientID + "', true);" + lPostBackText);
                    }
                    if (lUnneededShortDateChar != "M")
                    {
                        fContextMenu.xItems.UpdateMenuCommandTokens(12, xPrevMonthCommandName, xPrevMonthCommandKeys, "DTB_AddMonth('" + ClientID + "', -1);" + lPostBackText);
                        fContextMenu.xItems.UpdateMenuCommandTokens(13, xNextMonthCommandName, xNextMonthCommandKeys, "DTB_AddMonth('" + ClientID + "', 1);" + lPostBackText);
                    }
                    if (lUnneededShortDateChar != "y")
                    {
                        // Year commands move the date by 12 months through DTB_AddMonth rather
                        // than having a year function of their own.
                        fContextMenu.xItems.UpdateMenuCommandTokens(16, xNextYearCommandName, xNextYearCommandKeys, "DTB_AddMonth('" + ClientID + "', 12);" + lPostBackText);
                        fContextMenu.xItems.UpdateMenuCommandTokens(15, xPrevYearCommandName, xPrevYearCommandKeys, "DTB_AddMonth('" + ClientID + "', -12);" + lPostBackText);
                    }


                    // Runs after the tokens are filled so the Set placeholder is gone before the
                    // menu renders.
                    CleanupContextMenu();

                    fContextMenu.Visible = true;
                    if (fContextMenu.Width.IsEmpty)
                        fContextMenu.Width = new Unit("180px"); // ensure the menu is wide enough

                    // A right click on the text box and a left click on the help control both open
                    // the menu. The help ID ID+"_Help" matches the IDs SetupHelpCommand assigns.
                    if (xEnableContextMenuB)
                        fContextMenu.xClickList.Add(ID, MouseButtonType.Right);
                    if (xShowHelpButton)
                        fContextMenu.xClickList.Add(ID + "_Help", MouseButtonType.Left);
                }
                else
                {
                    fContextMenu.Visible = false;
                }
            }
        }

        protected virtual void CleanupContextMenu()
        {
            // portion of initial context menu, remove since it has been replaced.
            fContextMenu.xItems.RemoveByID((short)DateCommandIndex.Set);
        }
        public virtual void BuildDefaultToolTip()
        {
            // The date pattern shows one letter per part: parts "DD", "MM", "YYYY" with "/" become
            // "D/M/Y".
            string lCommands = "";
            string lSeparator = xDateTimeFormatInfo.DateSeparator;

            string lDatePattern = fShortDatePartsA[0][0].ToString();
            for (int i = 1; i < fShortDatePartsA.Length; i++)
                lDatePattern = lDatePattern + lSeparator + fShortDatePartsA[i][0].ToString();

            if (xSupportsClientScriptingB)
            {
                // Today is listed even when years are unused, unlike the menu and key list.
                // Special is listed only when set. Popup is listed whenever xShowPopupB is true,
                // without the browser checks the menu uses.
                lCommands += GetCommandForToolTip(xTodayCommandName, xTodayCommandKeys);

                if (xSpecialDate != DateTime.MinValue)
                    lCommands += GetCommandForToolTip(xSpecialCommandName, xSpecialCommandKeys);

                string lUnneededShortDateChar = GetUnneededShortDateCharacter();
                if (lUnneededShortDateChar != "d")
                {
                    lCommands += GetCommandForToolTip(xNextDayCommandName, xNextDayCommandKeys);
                    lCommands += GetCommandForToolTip(xPrevDayCommandName, xPrevDayCommandKeys);
                }
                if (lUnneededShortDateChar != "M")
                {
                    lCommands += GetCommandForToolTip(xNextMonthCommandName, xNextMonthCommandKeys);
                    lCommands += GetCommandForToolTip(xPrevMonthCommandName, xPrevMonthCommandKeys);
                }
                if (lUnneededShortDateChar != "y")
                {
                    lCommands += GetCommandForToolTip(xNextYearCommandName, xNextYearCommandKeys);
                    lCommands += GetCommandForToolTip(xPrevYearCommandName, xPrevYearCommandKeys);
                }

                if (xShowPopupB)
                    lCommands += GetCommandForToolTip(xPopupCommandName, xPopupCommandKeys);
            }
            else
                lCommands = "n/a";

            // A carriage return breaks lines where the browser supports multi-line tooltips, and a
            // space is used elsewhere.
            string lBreak = (fTrueBrowser.xSupportsMultilineTooltipB) ? "\r" : " ";
            base.ToolTip = string.Format(xAutoToolTipMainPattern, lDatePattern, lCommands, lBreak);
        }
        /// <summary>
        /// Returns an empty string, which drops the command, when the name or keys are empty or no
        /// legal first key exists. Otherwise it fills the command pattern with the first key and
        /// the name. With the defaults, Today gives "[T] for Today. ".
        /// </summary>
        public virtual string GetCommandForToolTip(string pCommandName, string pCommandKeys)
        {
            if (pCommandName != "" && pCommandKeys != "")
            {
                string lBreak = (fTrueBrowser.xSupportsMultilineTooltipB) ? "\r" : " ";
                string lFirstCommandKey = CommonFunctions.GetFirstLegalCommandKey(pCommandKeys, fTrueBrowser);
                if (lFirstCommandKey != "")
                    return string.Format(xAutoToolTipCommandPattern, lFirstCommandKey, pCommandName, lBreak);

            }
            return "";
        }
        protected virtual void SetupHelpCommand()
        {
            // The same gates as the context menu's help click apply, so the button never appears
            // without a menu to open.
            if (xShowHelpButton && fTrueBrowser.xSupportsContextMenuB && Enabled && !ReadOnly)
            {
                // The non-breaking space separates the button from the text box and is the reason
                // the placeholder is made visible before choosing image or label.
                fHelpCommandButton.Controls.Add(new LiteralControl("&nbsp;"));
                fHelpCommandButton.Visible = true;  // need the &nbsp;
                xHelpButtonImageUrl = CommonFunctions.ValidateImageUrl(xHelpButtonImageUrl, fTrueBrowser);
                if (xHelpButtonImageUrl != "")
                {
                    System.Web.UI.WebControls.Image lCmdIcon = new System.Web.UI.WebControls.Image();
                    lCmdIcon.EnableViewState = false;
                    lCmdIcon.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(xHelpButtonImageUrl);
                    // Each control is added to the placeholder before its ID is set.
                    // SetupButtonPress gets the image's ClientID but an empty ID for the label.
                    lCmdIcon.ToolTip = string.Format(xHelpButtonToolTip, xHelpCommandName);
                    lCmdIcon.CssClass = xHelpButtonCSSClass;
                    lCmdIcon.ImageAlign = xHelpButtonImageAlign;
                    fHelpCommandButton.Controls.Add(lCmdIcon);
                    lCmdIcon.ID = ID + "_Help";
                    if (!fInDesignModeB)
                        CommonFunctions.SetupButtonPress(lCmdIcon.Attributes, lCmdIcon.ClientID, this.xHelpButtonCSSClass, this.xHelpButtonPressedCSSClass, xHelpButtonImageUrl);
                }
                else
                {
                    Label lLbl = new Label();
                    lLbl.EnableViewState = false;
                    fHelpCommandButton.Controls.Add(lLbl);
                    lLbl.Text = string.Format(xHelpButtonText, xHelpCommandName);
                    lLbl.CssClass = xHelpButtonCSSClass;
                    lLbl.ToolTip = string.Format(xHelpButtonToolTip, xHelpCommandName);
                    lLbl.ID = ID + "_Help";
                    if (!fInDesignModeB)
                        CommonFunctions.SetupButtonPress(lLbl.Attributes, "", this.xHelpButtonCSSClass, this.xHelpButtonPressedCSSClass, xHelpButtonImageUrl);
                }
            }

        }

        /// <summary>
        /// The colors are saved after base.OnLoad, so they reflect the page's settings at load.
        /// Error colors applied later are undone from these.
        /// </summary>
        protected override void OnLoad(EventArgs pE)
        {
            base.OnLoad(pE);
            fSavedForeColor = ForeColor;
            fSavedBackColor = BackColor;
        }
        // Can throw an exception
        public virtual void CleanupDateValue()
        {
            // Blank values don't get cleaned up.  If user types spaces, use trim and assign to text.
            if (Text.Trim() == "")
            {
                Text = "";
                return;
            }

            // A handler's non-MinValue result is accepted as is, reformatted through xDate, and
            // resets the colors.
            if (ServerParser != null)
            {
                DateTime lDate = ServerParser(this, Text, fLastDate);
                if (lDate != DateTime.MinValue)
                {
                    xDate = lDate;
                    this.ForeColor = fSavedForeColor;
                    this.BackColor = fSavedBackColor;
                    return;
                }
            }

            // Have to perform this or else there is a possible loss in the date entry. Example: 82504 can be mm/dd/yy or d/mm/yy
            if (Text.Length > 2)
            {
                // Separators are inserted only when the text has more than two characters and none
                // of the separator. The conversion pattern is used so the unused part is not
                // expected.
                if (Text.IndexOf(xDateTimeFormatInfo.DateSeparator[0].ToString()) == -1)
                    Text = AutoFillInDateSeparators(fConversionFormatInfo, Text);
            }

            // define todays date as work
            DateTime lToday = DateTime.Today;
            if (xTodaysDate != DateTime.MinValue)
                lToday = xTodaysDate;

            // convert to Year Month Day
            int lYear = 0;
            int lMonth = 0;
            int lDay = 0;
            string[] lParts = Text.Split(xDateTimeFormatInfo.DateSeparator[0]); // separate on the date separator
            try
            {
                int lDateIndex = 0; // current index for the lParts array
                int lPartsIndex = 0; // current index for the switch statement
                // Walks the pattern parts and text parts together. A pattern part with no matching
                // text part stays 0 and is filled from today below, and extra text parts are
                // ignored. Month and year consume a text part only while still unset.
                while (lPartsIndex < fShortDatePartsA.Length && lDateIndex < lParts.Length)
                {
                    switch (fShortDatePartsA[lPartsIndex][0])
                    {
                        case 'D':
                            // A blank day reaches Convert.ToInt32 and throws FormatException, so
                            // unlike month and year, a blank day is invalid. Days past the month's
                            // end are rejected by the DateTime constructor below.
                            lDay = Convert.ToInt32(lParts[lDateIndex]);
                            if (lDay <= 0)
                                throw new ArgumentOutOfRangeException("Day out of range.");

                            lDateIndex++;
                            break;

                        case 'M':
                            // A blank month means the current month. Otherwise
                            // ConvertToMonthNumber accepts digits or a month name, and the result
                            // must fall in 1 to 12.
                            if (lMonth == 0)
                            {
                                // a blank month uses the current month
                                if (lParts[lDateIndex] == "")
                                    lMonth = lToday.Month;
                                else
                                    lMonth = ConvertToMonthNumber(lParts[lDateIndex]);
                                if (lMonth > 12 || lMonth < 1)
                                    throw new ArgumentOutOfRangeException("Month out of range.");
                                lDateIndex++;
                            }
                            break;

                        case 'Y':
                            if (lYear == 0)
                            {
                                // a blank year uses the current year
                                if (lParts[lDateIndex] == "")
                                {
                                    lYear = lToday.Year;
                                }
                                else
                                    lYear = Convert.ToInt32(lParts[lDateIndex]);
                                // Years above 9999 are rejected. Years below 100 get a century
                                // from xCenturyBreak, so with the default of 50, 7 becomes 2007
                                // and 75 becomes 1975.
                                if (lYear > cYearLimit)
                                    throw new ArgumentOutOfRangeException("Year exceeds the limit of " + cYearLimit.ToString() + ".");
                                if (lYear < 100)
                                {
                                    if (this.xCenturyBreak == 0 || lYear < this.xCenturyBreak)
                                        lYear += 2000;
                                    else
                                        lYear += 1900;
                                }
                                lDateIndex++;
                            }
                            break;
                    }
                    lPartsIndex++;
                }
                // if year, month or day wasn't specified, set them to be the value from the current date
                if (lYear == 0)
                    lYear = lToday.Year;
                if (lMonth == 0)
                    lMonth = lToday.Month;
                // A missing day becomes 1 when the subclass does not use days, and today's day
                // otherwise.
                if (lDay == 0)
                {
                    if (GetUnneededShortDateCharacter() == "d")
                        lDay = 1;
                    else
                        lDay = lToday.Day;
                }

                // clean up the user's formatting
                xDate = new DateTime(lYear, lMonth, lDay);

                this.ForeColor = fSavedForeColor;
                this.BackColor = fSavedBackColor;
            }
            catch (Exception lException)
            {
                // Any failure, including ones from Convert or the DateTime constructor, sets the
                // error colors that are not Empty and throws ArgumentException with the original
                // exception as its inner one. The colors stay until a later success.
                if (!xErrorForeColor.IsEmpty)
                    this.ForeColor = xErrorForeColor;
                if (!xErrorBackColor.IsEmpty)
                    this.BackColor = xErrorBackColor;
                throw new ArgumentException("The date is invalid.", lException);
            }

        }

        protected virtual int ConvertToMonthNumber(string pMonthString)
        {
            // We're dealing with digits, so return right away.
            if (Char.IsDigit(pMonthString[0]))
                return Convert.ToInt32(pMonthString);

            int lStrLen = pMonthString.Length; // the supplied length
            pMonthString = pMonthString.ToUpper();
            string[] lMonths = fDateTimeFormatInfo.AbbreviatedMonthNames;

            // Upper-cased names are tried in calendar order and the first match wins. Input at
            // least as long as an abbreviation must start with it, and shorter input must be a
            // prefix of it. With English names, "SEPTEMBER" gives 9, and "JU" gives 6 because June
            // is checked before July. Empty entries are skipped.
            for (int i = 0; i < lMonths.Length; i++)
            {
                string lMonth = lMonths[i].ToUpper();
                if (lMonth.Length > 0)
                {
                    if (lStrLen >= lMonth.Length) // "Septermber" StartsWith "Sep", "January" StartsWith "Janu"
                    {
                        if (pMonthString.StartsWith(lMonth))
                            return i + 1;
                    }
                    else
                    {
                        if (lMonth.StartsWith(pMonthString))
                            return i + 1;
                    }
                }
            }

            throw new ArgumentException(pMonthString + " is not recognized as a valid month.");
        }

        // validation
        public virtual void TestMinMaxRange()
        {
            bool lError = false;
            // Empty text always passes. Unparsable text reads as MinValue through xDate, so it
            // fails whenever xMinDate is set but passes a max-only check.
            if (!xIsEmpty)
            {
                if (xMinDate != DateTime.MinValue && xDate < xMinDate)
                    lError = true;
                if (xMaxDate != DateTime.MinValue && xDate > xMaxDate)
                    lError = true;
            }
            if (lError)
            {
                // On error, the colors that are not Empty are applied and ArgumentException is
                // thrown. On success the saved colors come back, clearing any earlier error
                // coloring.
                if (!xErrorForeColor.IsEmpty)
                    this.ForeColor = xErrorForeColor;
                if (!xErrorBackColor.IsEmpty)
                    this.BackColor = xErrorBackColor;
                throw new ArgumentException("The date is out of range.");
            }
            else
            {
                this.ForeColor = fSavedForeColor;
                this.BackColor = fSavedBackColor;
            }
        }
        
        // Static methods
        public static string AutoFillInDateSeparators(DateTimeFormatInfo pDateTimeFormatInfo, string pOriginalText)
        {
            //  The date format determines how the separators are broken down.
            //  legal possibiliities:
            //      mm/yyyy
            //      dd/mm/yyyy
            //      mm/dd/yyyy  
            //      dd/mmm/yyyy
            //      mmm/dd/yyyy
            //      mm/yy
            //      dd/mm/yy
            //      mm/dd/yy  
            //      dd/mmm/yy
            //      mmm/dd/yy

            string lDatePattern = pDateTimeFormatInfo.ShortDatePattern.ToUpper();
            // The pattern is upper-cased and split on the first separator character, so the part
            // switch tests 'D', 'M' and 'Y'.
            string[] lPattern = lDatePattern.Split(pDateTimeFormatInfo.DateSeparator[0]);

            // count number of alphas
            int lNumAlphas = 0;
            bool lPassedLetters = false;
            // Only the first run of letters is counted, and counting stops at the first non-letter
            // after it. In "5MAR99" it counts 3 letters; digits before the letters don't stop it.
            for (int j = 0; j < pOriginalText.Length; j++)
            {
                if (Char.IsLetter(pOriginalText, j))
                {
                    lNumAlphas++;
                    lPassedLetters = true;
                }
                else if (lPassedLetters) // end of the text
                    break;
            }
            // setup lengths for separators
            int[] lLengths = new int[lPattern.Length];
            int i = 0;
            foreach (string lDatePart in lPattern)
            {
                // Days always take 2 characters. A month with letters takes as many characters as
                // were counted. A numeric month takes 2 when the text length is even and 1 when
                // odd, so 7 digits give a one-digit month.
                switch (lDatePart[0])
                {
                    case 'D':
                        lLengths[i] = 2;
                        break;
                    case 'M':
                        if (lNumAlphas != 0)
                            lLengths[i] = lNumAlphas;  // this would be a wrong answer is someone had mmmmm
                        else
                        {
                            if (pOriginalText.Length % 2 == 0)
                                lLengths[i] = 2;
                            else
                                lLengths[i] = 1;
                        }
                        break;
                    case 'Y':
                        // In a three-part pattern, text shorter than 5 leaves the year width at 0.
                        // Text of 5 or 6 characters gets a 2-digit year and text of 7 or more a
                        // 4-digit year. In two-part patterns, text of 5 or more characters gets a
                        // 4-digit year.
                        if (lPattern.Length == 3)
                        {
                            // in a three section pattern, expecting everything but a 4 digit year and trailing month
                            if (pOriginalText.Length >= 5)
                            {
                                if (pOriginalText.Length >= 7)
                                    lLengths[i] = 4;
                                else
                                    lLengths[i] = 2;
                            }
                        }
                        else if (pOriginalText.Length >= 5)
                            lLengths[i] = 4;
                        else
                            lLengths[i] = 2;
                        break;
                }
                i++;
            }
            string lSepChar = pDateTimeFormatInfo.DateSeparator[0].ToString();
            int lLastPos = 0;
            // Separators are inserted only between parts, and only where the position still falls
            // inside the text; each one shifts later positions by one. With "DD/MM/YYYY" and
            // "1234567", widths 2, 1 and 4 give "12/3/4567".
            for (i = 0; i < lPattern.Length - 1; i++)
            {
                if (lLengths[i] != 0)
                {
                    lLastPos += lLengths[i];
                    if (lLastPos < pOriginalText.Length)
                        pOriginalText = pOriginalText.Insert(lLastPos, lSepChar);
                    lLastPos++; // for the separator
                }
            }
            return pOriginalText;
        }


        protected override void Render(HtmlTextWriter writer)
        {
            // The base class renders the input. The children (popup, context menu, help
            // placeholder) render right after it, inside the positioned span when one was opened.
            bool lWrapSpan = false; 
            if (xAutoAbsPositionModeB && xTrueBrowser.xDIVSupportsAbsolutePositioningB)
            {
                string lStyle = Attributes["style"];
                if (lStyle != null)
                {
                    // "position:absolute", in any case and with or without spaces, triggers the
                    // wrapper span. The style then moves to the span so the children are
                    // positioned with the box.
                    if (lStyle.ToLower().Replace(" ", "").IndexOf("position:absolute") > -1)
                    {
                        lWrapSpan = true;
                        writer.Write("<span style='" + lStyle + "'>");
                        Attributes.Remove("style");
                    }
                }
            }
            base.Render(writer);

            RenderChildren(writer);
            if (lWrapSpan)
                writer.Write("</span>");
        }
        protected override void LoadViewState(Object pSavedState)
        {
            // Slot 0 holds the text, which the Text setter trims again. Slot 1 exists only when a
            // ServerParser handler was attached at save time, and it becomes fLastDate for the
            // next handler call.
            Object[] lState = (Object[])pSavedState;
            if (lState[0] != null)
                Text = (string)lState[0];
            if (lState.Length > 1 && lState[1] != null)
                fLastDate = (DateTime)lState[1];
        }

        protected override Object SaveViewState()
        {
            // The array has one slot, or two when a handler is attached. The second holds xDate,
            // whose getter already runs the handler through StringToDateTime.
            int lArrayLength = 1;
            if (ServerParser != null) lArrayLength++;
            
            Object[] lState = new Object[lArrayLength];
            lState[0] = Text;
            if (ServerParser != null) lState[1] = xDate;
            return lState;

        }
        // called when the work space repaints this via object.RenderAtDesignTime.
        public void RenderAtDesignTime()
        {
            // The design flag is set for one pass of CreateChildControls and OnPreRender and then
            // the popup's own design render. The finally block clears the flag even when a step
            // throws.
            try
            {
                fInDesignModeB = true;

                // The popup's children are cleared before each pass so repeated design repaints
                // don't keep adding content to it.
                if (fPopupCalendar != null)
                    fPopupCalendar.Controls.Clear(); // was building single calendar infinitely by repainting the popup.
                CreateChildControls();
                OnPreRender(EventArgs.Empty);

                fPopupCalendar.RenderAtDesignTime();
            }
            finally
            {
                fInDesignModeB = false;
            }
        }

    } // class 

}
