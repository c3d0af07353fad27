using System ; 
using System.ComponentModel;
using System.Drawing;
using System.Collections ;
using System.Drawing.Design ;
using System.Globalization ;
using System.Web ;
using System.Web.UI;
using System.Web.UI.WebControls ;
using System.Web.Security ;
using System.Text ;
using GarlaNia.UITypeEditorClasses ;
using GarlaNia.CS_MenuControls;
using GarlaNia.RegisterScriptsClasses;
using Image = System.Web.UI.WebControls.Image;

namespace GarlaNia.ObviVia {
	/// <summary>
	/// Base class of the TimeTextBox. May be inherited by other classes to create 
	/// a time entry control.
	/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/BaseClass' />
	[
	ControlBuilderAttribute( typeof(BaseTimeTextBoxControlBuilder) ),
	DesignerAttribute( typeof(BaseTimeTextBoxDesigner) ),
	ParseChildrenAttribute( false ),
	PersistChildrenAttribute( false )
	]

	public abstract class BaseTimeTextBox : System.Web.UI.WebControls.TextBox, ITrueBrowser {
		#region Enumerations

		/// <summary>
		/// Enumeration for the xShowCommandButtons property to show the command buttons to 
		/// assign hours and minutes easily.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/Body/*' />
			/// <seealso cref="xShowCommandButtons"/>
		public enum ShowCommandButtons
		{
			/// <summary>
			/// No command buttons are visible.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/None/*' />
			None
			,
			/// <summary>
			/// Only the Minute command buttons show.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/Minutes/*' />
			Minutes
			,
			/// <summary>
			/// Only the Hour command buttons show.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/Hours/*' />
			Hours
			,
			/// <summary>
			/// Both of the command buttons show.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/Both/*' />
			Both
		}

		/// <summary>
		/// Enumeration for the xShowSeconds property to decide how seconds, the third
		/// part of military time, will appear.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/ShowSeconds/*' />
			/// <seealso cref="xShowSeconds" />		
		public enum ShowSeconds
		{
			/// <summary>
			/// Seconds are never shown.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/ShowSeconds/No/*' />
			No 
			,
			/// <summary>
			/// Seconds are always shown, even as 00.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/ShowSeconds/Yes/*' />
			Yes
			,
			/// <summary>
			/// Seconds are only shown when they are not 00.
			/// </summary>
			/// <include file='Documentation/TimeTextBox.xml' path='DTB/ShowSeconds/NonZero/*' />
			NonZero
		} 

		#endregion


		#region Abstract Methods
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract int GetMaxLength() ; 
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract string GetShortTimePattern() ;
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract string GetLongTimePattern() ; 
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract bool IsMilitaryTime() ; 
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract bool IsTimeOfDay(); 
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract string GetDateTextBoxClientID() ; 
		/// <summary>
		/// Required for inherited classes to provide.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/Internal_BaseClasses/Abstract/*' />
		/// <returns></returns>
		protected abstract string GetDateTextBoxUniqueID() ; 
		#endregion

		// private variables
		/// <summary>
		/// Used internally and not intended for the public API. 
		/// Remembers the property value while in design mode.
		/// </summary>
		protected bool fInDesignModeB = false ; 
		/// <summary>
		/// Fore color saved during OnLoad to restore it after an error.
		/// </summary>
		protected Color fSavedForeColor ;
		/// <summary>
		/// Back color saved during OnLoad to restore it after an error.
		/// </summary>
		protected Color fSavedBackColor ;
		protected string fLicensing = "" ;
		/// <summary>
		/// TimeSpan.MinValue means no minimum; TestMinMaxRange and SetupControlAttributes both test
		/// for it.
		/// </summary>
		protected System.TimeSpan fMinTime = System.TimeSpan.MinValue ;
		/// <summary>
		/// TimeSpan.MinValue means no maximum, not the smallest time.
		/// </summary>
		protected System.TimeSpan fMaxTime = System.TimeSpan.MinValue ;
		protected ShowSeconds fShowSeconds = ShowSeconds.NonZero ;
		protected bool fShowHelpButton = false ;
		protected string fNowCommandName = "Now" ;
		protected string fNextMinuteCommandName = "Next Minute" ;
		protected string fPrevMinuteCommandName = "Previous Minute" ;
		protected string fNextHourCommandName = "Next Hour" ;
		protected string fPrevHourCommandName = "Previous Hour" ;
		private string fNowCommandKeys = "CTRL+N" ;
		/// <summary>
		/// Keys are separated by spaces, so this list holds two keys.
		/// </summary>
		private string fNextMinuteCommandKeys = "UP +" ;
		private string fPrevMinuteCommandKeys = "DOWN -" ;
		private string fNextHourCommandKeys = "PAGEUP" ;
		protected string fPrevHourCommandKeys = "PAGEDOWN" ;
		protected short fAddMinutes = 1 ;
		protected int fAutoRepeatSpeed1 = 500 ;
		protected int fAutoRepeatSpeed2 = 250 ;
		/// <summary>
		/// 0 turns rounding off. Any positive value must divide xAddMinutes, which OnPreRender
		/// checks.
		/// </summary>
		protected short fRoundUpMinutes = 0 ;
		protected string fHelpCommandName = "Help" ;
		private string fHelpCommandKeys = "? /" ;
		protected string fHelpButtonCSSClass = "DTBHelpButton" ;
		protected string fHelpButtonPressedCSSClass = "DTBHelpButtonPressed" ;
		protected string fHelpButtonText = "?" ;
		protected string fHelpButtonImageUrl = "/aspnet_client/ObviVia/Appearance/HelpCmd.gif" ;
		protected string fHelpButtonToolTip = "{0} - show commands" ;
		protected System.Web.UI.WebControls.ImageAlign fHelpButtonImageAlign = ImageAlign.NotSet ;
		protected ShowCommandButtons fShowCommandButtons = ShowCommandButtons.None ;
		protected string fNextCommandImageUrl = "/aspnet_client/ObviVia/Appearance/UpArrow1.gif" ;
		protected string fPrevCommandImageUrl = "/aspnet_client/ObviVia/Appearance/DnArrow1.gif" ;
		private string fInvalidTimeMsg = "The time is invalid." ;
		private string fOutOfRangeTimeMsg = "The time must be between {0} and {1}." ;
		private bool fErrorAlertOnChangeB = false ;
		private bool fFocusOnErrorB = true ;
		private Color fErrorForeColor = Color.Empty ;
		private Color fErrorBackColor = Color.Empty ;
		protected bool fEnableContextMenuB = true ;
		private bool fAutoToolTipB = true ;
		protected string fAutoToolTipCommandPattern = "[{0}] for {1}. " ;
		protected string fAutoToolTip24HrExplanation = "{0}. Example: {1}" ;
		protected string fAutoToolTip12HrExplanation = "{0} and {1}. Example: {2} and {3}" ;
		protected string fAutoToolTipMainPattern = "Time format: {0}.{2}Shortcut keys: {1}" ;
		private bool fToolTipInStatusB = false ;
		private bool fSmartColumnsB = true ;
		protected bool fAutoPostBackB = false ;
		/// <summary>
		/// Null until xDateTimeFormatInfo is first read.
		/// </summary>
		protected System.Globalization.DateTimeFormatInfo fDateTimeFormatInfo = null ;
		private bool fSupportsClientScriptingB = false ;
		protected bool fAutoAbsPositionModeB = true ;
		/// <summary>
		/// Null until xTrueBrowser is first read; CreateChildControls reads it early.
		/// </summary>
		protected TrueBrowser fTrueBrowser = null ;
		protected string fOnChangeFunctionName = "" ;
		/// <summary>
		/// This comes from markup through AddParsedSubObject, or is created in CreateContextMenu
		/// outside design mode.
		/// </summary>
		protected GarlaNia.CS_MenuControls.NestedPredefinedContextMenu fContextMenu = null ;
		protected PlaceHolder fHelpCommandButton = null ;
		protected Table fIncCommandTable = null ;
		protected Image fSpacer = null ;
		#region Licensing
		/// <summary>
		/// A list of Licensing Codes that licenses this component
		/// to run on this machine. If this optional property isn't set the
		/// control will only run at design mode. When running at 
		/// design time, a serial number is not required.
		/// </summary>
		/// <include file='Documentation/Parts.xml' path='DTB/Licensing_/*' />
		[Category("Default")
		,Description("The serial number(s) associated with your licenses for this product. Leave blank for Trial licenses. See instructions for others.")
		]
		public virtual string xLicensing {
			get {return fLicensing ;}
			set {fLicensing = value ;}
		} // xLicensing
		#endregion

		#region Regular Properties


		#region xTimeSpan
		/// <summary>
		/// The current time. This property gets and sets the TimeSpan that the user
		/// enters in this control.
		/// </summary>
		/// <remarks>
		/// Returns TimeSpan.MinValue when the saved text is an empty string.
		/// 
		/// Setting this to TimeSpan.MinValue will clear the textbox.
		/// </remarks>
		/// <exception cref="ArgumentException">The text in the time text box is not correctly formatted.</exception>
		/// <seealso cref="SetEmpty">SetEmpty</seealso>
		[
		Category("Data"),
		Bindable(true),
		Description("The time of day that you are editing."),
		TypeConverter(typeof(DurationConverter)),
		MergableProperty(false)
		]
		public virtual TimeSpan xTimeSpan {
			// Any parse failure also yields TimeSpan.MinValue, so an invalid entry reads the same
			// as an empty one. Use xIsValidTimeB to tell them apart.
			get {
				try {
					if (Text != "")
						return this.StringToTimeSpan(Text) ;
					else 
						return System.TimeSpan.MinValue ;
				} //try
				catch (Exception ) {
					return System.TimeSpan.MinValue ;
				} // catch 
			} //get
			// TimeSpan.MinValue clears the box. A value that cannot be formatted also leaves the
			// box empty instead of throwing.
			set { 
				try {
					if (value != System.TimeSpan.MinValue)
						base.Text = this.TimeSpanToString(value) ;
					else 
						base.Text = "" ;
				} //try
				catch (Exception ) {
					base.Text = "" ;
				}
			} // set
		} // xTimeSpan
		#endregion

		#region xTotalSeconds
		/// <summary>
		///  This property gets/sets the TimeSpan in total seconds. This property
		/// reads the xTimeSpan property and converts the value to seconds used by the element.
		/// </summary>
		/// <remarks>
		/// Returns -1 when the saved text is an empty string.
		/// </remarks>
		/// <exception cref="ArgumentException">The text in the time text box is not correctly formatted.</exception>
		/// <exception cref="ArgumentException">You have entered a negative value</exception>
		[Category("Data")
		,Description("The time represented in total seconds.") 
		,Bindable(true) 
		,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ,DefaultValue(typeof(long), "-1"), MergableProperty(false)]
		public long xTotalSeconds {
			get {
				if (this.xTimeSpan != System.TimeSpan.MinValue)
					return this.xTimeSpan.Ticks / 10000000 ;
				else 
					return -1 ;
			} //get
			set {
				// Negatives are refused so that -1 stays reserved as the empty marker returned by
				// the getter.
				if (value < 0) 
					throw new ArgumentException("Cannot use a negative value for xSeconds.") ;
				// Example: 5445 seconds becomes 1:30:45.
				this.xTimeSpan = System.TimeSpan.FromSeconds(System.Convert.ToDouble(value)) ;
			} // set
		}
		#endregion

		#region xTimeDouble
		/// <summary>
		///  This property gets/sets the TimeSpan in decimal format. This property
		/// reads the xTimeSpan property and converts the value to decimal format used by the element.
		/// </summary>
		/// <remarks>
		/// Returns -1 when the saved text is an empty string.
		/// The time is in hours.
		/// </remarks>
		/// <exception cref="ArgumentException">The text in the time text box is not correctly formatted.</exception>
		/// <exception cref="ArgumentException">You have entered a negative value</exception>
		[
		Category("Data")
		,Description("The time represented in total seconds.") 
		,Bindable(true) 
		,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) 
		,DefaultValue(typeof(double), "-1"), MergableProperty(false)
		]
		public double xTimeDouble {
			get {
				if (this.xTimeSpan != System.TimeSpan.MinValue)
					return this.xTimeSpan.TotalHours ;
				else 
					return -1 ;
			} //get
			set {
				// Example: 2.25 becomes 2:15:00. Display then follows TimeSpanToString, so a time
				// of day drops whole days.
				this.xTimeSpan = System.TimeSpan.FromHours(value) ;
			} // set
		}
		#endregion

		#region Hidden Properties

		/// <summary>
		/// Changes the way Text works, not allowing anything more than the time to be in it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public override string Text {
			get {return base.Text ;}
			set {
				// don't accept more than the time.
				base.Text = value.Trim() ;
			} //set
		} // Text

		/// <summary>
		/// Returns true when the control's Text property is empty.
		/// xTimeSpan, xTotalSeconds and xTimeDouble will return MinValue and -1.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/xIsEmpty/*' />
			/// <seealso cref="SetEmpty" />
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual bool xIsEmpty { 
			get {
				// Trimmed again because base.Text is also assigned directly in several places,
				// bypassing the trimming setter.
				return this.Text.Trim().Length == 0 ;
			} // get
		} // xIsEmpty

		/// <summary>
		/// Returns true if the current date entered is a legal time.
		/// </summary>
		/// <remarks>
		/// Does not test for compliance with xRoundUpMinutes, xMinTime or xMaxTime
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual bool xIsValidTimeB { 
			get {
				try {
					if (this.Text != "") {
						// The result is discarded; only whether parsing throws matters. Empty text
						// counts as valid.
						StringToTimeSpan(Text) ; // no return false if there is an exception.
					} // if
					return true ;
				} // try
				catch (Exception ) {
					return false ;
				} // catch
			} // get
		} // xIsValidTimeB
		/// <summary>
		/// Normalizes the time to remove the date from it.
		/// </summary>
		/// <param name="pTime">The time to convert. This uses CommonFunctions.NormalizeTime, so a string is a valid input.</param>
		/// <returns>Normalized time (no date)</returns>
		public virtual DateTime NormalizeTime(Object pTime) {
			return CommonFunctions.NormalizeTime(pTime, this.xDateTimeFormatInfo) ;
		} // NormalizeTime

		#endregion
		/// <summary>
		/// TimeSpan of the time to consider to be the earliest possible time. Default is TimeSpan.MinValue.
		/// When xTimeSpan, xTotalSeconds or xHours are less then TimeSpan returned, an error occurs.
		/// </summary>
		/// <remarks>
		/// Time values are treated independently of xDateTimeFormatInfo.Calendar.
		/// 
		/// Care should be taken not to have an invalid TimeSpan, where the hour property is 24 or more and the 
		/// days property is a negative value. This will cause an exception when the date is displayed. This may
		/// happen by accident. The constructor for TimeSpan will not make it invalid.
		/// </remarks>
		[
		Category("Data")
		,Description("Determines a minimum time span allowed in the text box.")
		,TypeConverter(typeof(DurationConverter))
		,DefaultValue(typeof(System.TimeSpan), "")
		]
		public virtual System.TimeSpan xMinTime {
			get {return this.fMinTime;}
			set {fMinTime = value;}
		}
		/// <summary>
		/// TimeSpan of the time to consider to be the latest possible time. Default is TimeSpan.MinValue.
		/// When xTimeSpan, xTotalSeconds or xHours are more then TimeSpan returned, an error occurs.
		/// </summary>
		/// <remarks>
		/// Time values are treated independently with xDateTimeFormatInfo.Calendar.
		/// 
		/// Care should be taken not to have an invalid TimeSpan, where the hour property is 24 or more and the 
		/// days property is a negative value. This will cause an exception when the date is displayed. This may
		/// happen by accident. The constructor for TimeSpan will not make it invalid.
		/// </remarks>
		[TypeConverter(typeof(DurationConverter))
		,DefaultValue(typeof(System.TimeSpan), "")
		,Category("Data")
		,Description("Determines a maximum time span allowed in the text box.")
		]
		public virtual System.TimeSpan xMaxTime {
			get {return this.fMaxTime;}
			set {fMaxTime = value;}
		}

		/// <summary>
		/// Enumeration which determines how seconds are embedded in the text as part of the military format.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/ShowSeconds/*' />
			/// <seealso cref="ShowSeconds" />
		[Category("Behavior")
		,Description("Determines how seconds are shown.") 
		,DefaultValue(ShowSeconds.NonZero)
		]
		public virtual ShowSeconds xShowSeconds {
			get { return this.fShowSeconds; }
			set { this.fShowSeconds = value;}
		}

		/// <summary>
		/// When true, it adds an command button on the right side come to activate the context menu.
		/// The command options will be added to it.
		/// </summary>
		[
		Category("Help Button"),
		Description("Adds the Help command button."),
		DefaultValue(false)
		]
		public virtual bool xShowHelpButton {
			get {return fShowHelpButton;}
			set {fShowHelpButton = value ;}
		}

		#region Commands
		/// <summary>
		/// Now command name on the context menu and the default tooltip.
		/// </summary>
		[
		Category("Commands"),
		Description("The name for the Now command as it will appear in the context menu and default tooltip."),
		DefaultValue("Now")
		]
		public virtual string xNowCommandName {
			get {return fNowCommandName;}
			set {fNowCommandName = value.Trim() ;}
		}
		/// <summary>
		/// Next Minute command name on the context menu and the default tooltip.
		/// </summary>
		[
		Category("Commands"),
		Description("The name for the Next Minute command as it will appear in the context menu and default tooltip."),
		DefaultValue("Next Minute")
		]
		public virtual string xNextMinuteCommandName {
			get {return fNextMinuteCommandName;}
			set {fNextMinuteCommandName = value.Trim() ;}
		}
		/// <summary>
		/// Previous Minute command name on the context menu and the default tooltip.
		/// </summary>
		[
		Category("Commands"),
		Description("The name for the Previous Minute command as it will appear in the context menu and default tooltip."),
		DefaultValue("Previous Minute")
		]
		public virtual string xPrevMinuteCommandName {
			get {return fPrevMinuteCommandName;}
			set {fPrevMinuteCommandName = value.Trim() ;}
		}
		/// <summary>
		/// Next Hour command name on the context menu and the default tooltip.
		/// </summary>
		[
		Category("Commands"),
		Description("The name for the Next Month command as it will appear in the context menu and default tooltip."),
		DefaultValue("Next Hour")
		]
		public virtual string xNextHourCommandName {
			get {return fNextHourCommandName;}
			set {fNextHourCommandName = value.Trim() ;}
		}
		/// <summary>
		/// Previous Hour command name on the context menu and the default tooltip.
		/// </summary>
		[
		Category("Commands"),
		Description("The name for the Previous Month command as it will appear in the context menu and default tooltip."),
		DefaultValue("Previous Hour")
		]
		public virtual string xPrevHourCommandName {
			get {return fPrevHourCommandName;}
			set {fPrevHourCommandName = value.Trim() ;}
		}
		/// <summary>
		/// Keystroke(s) to invoke the Now command.
		/// </summary>
		[
		Category("Commands"),
		Description(@"One or more keystrokes that will invoke the Now command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		DefaultValue("CTRL+N")
		]
		public virtual string xNowCommandKeys {
			get {return fNowCommandKeys;}
			// Keys are upper-cased, so "ctrl+n" is stored as "CTRL+N". An empty string gives the
			// command no shortcut.
			set {fNowCommandKeys = value.Trim().ToUpper() ;}
		}
		/// <summary>
		/// Keystroke(s) to invoke the Next Minute command.
		/// </summary>
		[
		Category("Commands"),
		Description(@"One or more keystrokes that will invoke the Next Minute command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		DefaultValue("UP +")
		]
		public virtual string xNextMinuteCommandKeys {
			get {return fNextMinuteCommandKeys;}
			set {fNextMinuteCommandKeys = value.Trim().ToUpper() ;}
		}
		/// <summary>
		/// Keystroke(s) to invoke the Previous Minute command.
		/// </summary>
		[
		Category("Commands"),
		Description(@"One or more keystrokes that will invoke the Previous Minute command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		DefaultValue("DOWN -")
		]
		public virtual string xPrevMinuteCommandKeys {
			get {return fPrevMinuteCommandKeys;}
			set {fPrevMinuteCommandKeys = value.Trim().ToUpper() ;}
		}
		/// <summary>
		/// Keystroke(s) to invoke the Next Hour command.
		/// </summary>
		[
		Category("Commands"),
		Description(@"One or more keystrokes that will invoke the Next Hour command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		DefaultValue("PAGEUP")
		]
		public virtual string xNextHourCommandKeys {
			get {return fNextHourCommandKeys;}
			set {fNextHourCommandKeys = value.Trim().ToUpper() ;}
		}
		/// <summary>
		/// Keystroke(s) to invoke the Previous Hour command.
		/// </summary>
		[
		Category("Commands"),
		Description(@"One or more keystrokes that will invoke the Previous Hour command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		DefaultValue("PAGEDOWN")
		]
		public virtual string xPrevHourCommandKeys {
			get {return fPrevHourCommandKeys;}
			set {fPrevHourCommandKeys = value.Trim().ToUpper() ;}
		}
		/// <summary>
		/// The number of minutes added or subtracted by the Next Minute and Prev Minute commands.
		/// Must be greater than 0.
		/// </summary>
		[
		Category("Commands"),
		Description("The number of minutes to add or subtract when using the Next Minute or Prev Minute command."),
		DefaultValue(typeof(short), "1")
		]
		public virtual short xAddMinutes {
			get {return fAddMinutes;}
			set {
				// Zero and negatives are refused. OnPreRender also requires a multiple of
				// xRoundUpMinutes.
				if (value > 0)
					fAddMinutes = value ;
				else
					throw new ArgumentException("xAddMinutes must be greater than 0.") ;
			}
		}
		/// <summary>
		/// Milliseconds between each change for the first 5 increments while a command button is pressed.
		/// Must be greater than 0.
		/// </summary>
		[
		Category("Command Buttons"),
		Description("The number of milliseconds between each change in the field when a increment command button is pressed. This applies to the first 5 increments. Then it switches to xAutoRepeatSpeed2."),
		DefaultValue(500)
		]
		public virtual int xAutoRepeatSpeed1 {
			get {return fAutoRepeatSpeed1;}
			set {
				if (value > 0)
					fAutoRepeatSpeed1 = value ;
				else
					throw new ArgumentException("xAutoRepeatSpeed1 must be greater than 0.") ;
			}
		}
		/// <summary>
		/// Milliseconds between each change after the first 5 increments while a command button is pressed.
		/// Must be greater than 0.
		/// </summary>
		[
		Category("Command Buttons"),
		Description("The number of milliseconds between each change in the field when a increment command button is pressed. This applies after the first 5 increments which were handled by xAutoRepeatSpeed1."),
		DefaultValue(250)
		]
		public virtual int xAutoRepeatSpeed2 {
			get {return fAutoRepeatSpeed2;}
			set {
				if (value > 0)
					fAutoRepeatSpeed2 = value ;
				else
					throw new ArgumentException("xAutoRepeatSpeed2 must be greater than 0.") ;
			}
		}
		/// <summary>
		/// Rounds times up to the nearest number of minutes given here. 0 turns off rounding.
		/// </summary>
		/// <seealso cref="ApplyRounding" />
		[
		Category("Behavior"),
		Description("Allows the time validation round times up to the nearest X minutes."),
		DefaultValue(typeof(short), "0")
		]
		public virtual short xRoundUpMinutes {
			get {return fRoundUpMinutes;}
			set {
				// 0 is allowed and switches rounding off; negatives are refused.
				if (value >= 0)
					fRoundUpMinutes = value ;
				else
					throw new ArgumentException("xRoundUpMinutes must be greater than or equal to 0.") ;
			}
		}
		#endregion

		/// <summary>
		/// Help command name on the context menu. The default tooltip uses this as well.
		/// The default is "Help".
		/// </summary>
		[
		Category("Help Button"),
		Description("The name for the Help command. It will replace the token {0} in xHelpButtonText and xHelpButtonToolTip."),
		DefaultValue("Help") 
		]
		public virtual string xHelpCommandName {
			get {return fHelpCommandName;}
			set {fHelpCommandName = value.Trim() ;}
		}
		/// <summary>
		/// Keystroke(s) to invoke the Help command. 
		/// </summary>
		/// <include file='Documentation/KeystrokeDefinition.xml' path='CS_Menus/xCommandKeys/*' />
	/// <seealso cref="PredefinedContextMenu"/>

		[
		Category("Help Button"),
		Description(@"One or more keystrokes that will invoke the Help command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		DefaultValue("?") 
		]
		public virtual string xHelpCommandKeys { 
			get { return fHelpCommandKeys;}
			set {fHelpCommandKeys = value.Trim().ToUpper() ;}
		}
		/// <summary>
		/// CSS for the Help command. Default is "DTBHelpButton".
		/// It contains:
		/// <code>
		/// &lt;style&gt;
		/// .DTBHelpButton {
		/// 	BACKGROUND-COLOR: #005EBC;
		/// 	COLOR: white;
		/// 	CURSOR:	hand;
		/// 	FONT: bold 8pt verdana,helvetica,sans-serif; 
		/// 	PADDING: 0px;
		/// 	PADDING-RIGHT:4px;
		/// 	PADDING-LEFT:4px;
		/// 	BORDER-BOTTOM: 1px inset;
		/// 	BORDER-LEFT: 1px outset;
		/// 	BORDER-RIGHT: 1px inset;
		/// 	BORDER-TOP: 1px outset;
		/// }
		/// &lt;/style&gt;
		/// </code>
		/// Image Urls are supported:
		/// "/aspnet_client/ObviVia/Appearance/helpcmd.gif"
		/// </summary>
		[
		Category("Help Button"),
		Description("A Cascading Style Sheet name that is applied to the Help command button."),
		DefaultValue("DTBHelpButton")
		]
		public virtual string xHelpButtonCSSClass {
			get {return fHelpButtonCSSClass;}
			set {fHelpButtonCSSClass = value.Trim() ;}
		}
		/// <summary>
		/// CSS for the Help command when the mouse's left button is down. Default is "DTBHelpButtonPressed".
		/// It contains:
		/// <code>
		/// &lt;style&gt;
		/// .DTBHelpButtonPressed {
		/// 	BACKGROUND-COLOR: #005EBC ;
		/// 	COLOR: white ;
		/// 	CURSOR:	hand ;
		/// 	FONT: bold 8pt verdana,helvetica,sans-serif; 
		/// 	PADDING: 0px ;
		/// 	PADDING-RIGHT:4px ;
		/// 	PADDING-LEFT:4px ;
		/// 	BORDER-BOTTOM: 1px outset ;
		/// 	BORDER-LEFT: 1px inset ;
		/// 	BORDER-RIGHT: 1px outset ;
		/// 	BORDER-TOP: 1px inset ;
		/// } 
		/// &lt;/style&gt;
		/// </code>
		/// Image Urls are supported:
		/// "/aspnet_client/ObviVia/Appearance/helpcmdpressed.gif"
		/// </summary>
		[
		Category("Help Button"),
		Description("A Cascading Style Sheet name that is applied to the Help command button when the mouse is down on it."),
		DefaultValue("DTBHelpButtonPressed") 
		]
		public virtual string xHelpButtonPressedCSSClass {
			get {return fHelpButtonPressedCSSClass;}
			set {fHelpButtonPressedCSSClass = value.Trim() ;}
		}
		/// <summary>
		/// Text shown on the Help command button. If xHelpButtonImageUrl is worked, it is displayed instead of 
		/// this and xHelpButtonText is ignored.
		/// </summary>
		[
		Category("Help Button"),
		Description(@"The text shown for the Help command. xHelpCommandName will replace the token {0}."),
		DefaultValue("?")
		]
		public virtual string xHelpButtonText {
			get {return fHelpButtonText;}
			set { fHelpButtonText = value.Trim();}
		}
		/// <summary>
		/// An Image URL which will be used instead of xHelpButtonText on the Help command button.
		/// Can be virtual or abosolute path. If set to "", xHelpButtonText will be shown.
		/// If the path is not correct, then xHelpButtonText will be shown.
		/// 
		/// Sample uses: "/aspnet_client/ObviVia/Appearance/HelpCmd.gif",
		/// "/aspnet_client/ObviVia/Appearance/HelpCmdPressed.gif".
		/// 
		/// As part of SP3, the New DatePackage comes with additional images for the same functions as this property.
		/// They are located in the /Appearance directory. Sample images are HelpCmdPink.gif, and HelpCmdPinkPressed.gif.
		/// </summary>
		/// <seealso cref="CommonFunctions.ValidateImageUrl">CommonFunctions.ValidateImageUrl</seealso>
		[
		Category("Help Button"),
		Description("A Url to an image for the Help Command. Overrides xHelpButtonText."),
		DefaultValue("/aspnet_client/ObviVia/Appearance/HelpCmd.gif")
		]
		public virtual string xHelpButtonImageUrl {
			get {return fHelpButtonImageUrl;}
			set {fHelpButtonImageUrl = value.Trim() ;}
		}
		/// <summary>
		/// Tooltip of the Help command button. If xHelpButtonImageUrl is worked, it is shown on the image
		/// , else it is shown on top of xHelpButtonText.
		/// The string inherits {0}, which represents the xHelpCommandName. 
		/// "{0} - show commands" becomes "Help - show commands" in English.
		/// </summary>
		[
		Category("Help Button"),
		Description(@"A tool tip for the Help command. xHelpCommandName will replace the token {0}."),
		DefaultValue("{0} - show commands")
		]
		public virtual string xHelpButtonToolTip {
			get {return fHelpButtonToolTip;}
			set {fHelpButtonToolTip = value.Trim() ;}
		}
		/// <summary>
		/// Enumeration that determines the alignment of the Help command button
		/// ,only when it is an image. See xHelpButtonImageUrl.
		/// </summary>
		[
		Category("Help Button"),
		Description("The alignment of the Help command button when it is an image."), 
		DefaultValue(ImageAlign.NotSet)
		]
		public virtual System.Web.UI.WebControls.ImageAlign xHelpButtonImageAlign { 
			get {return fHelpButtonImageAlign ; }		
			set { fHelpButtonImageAlign = value;}
		}

		/// <summary>
		/// Controls the visibility of the increment and decrement command buttons
		/// on the side of the text box.
		/// </summary>
		[
		Category("Command Buttons")
		, Description("Determines the visibility of buttons to inc/dec minutes and hours.")
		,DefaultValue(ShowCommandButtons.None)
		]
		public ShowCommandButtons xShowCommandButtons {
			get { return this.fShowCommandButtons ;}
			set { this.fShowCommandButtons = value ;}
		}

		#region xNextCommandImageUrl / xPrevCommandImageUrl
		/// <summary>
		/// A Url to the image for the Next Minute and Next Hour buttons.
		/// </summary>
		/// <seealso cref="xShowCommandButtons" />
		/// <seealso cref="CommonFunctions.ValidateImageUrl">CommonFunctions.ValidateImageUrl</seealso>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/Images/*' />
			/// <seealso cref="xPrevCommandImageUrl" />
		[
		Category("Command Buttons")
		, Description("A Url to an image for the Next Minute and Next Hour buttons.")
		,DefaultValue("/aspnet_client/ObviVia/Appearance/UpArrow1.gif")
		]
		public virtual string xNextCommandImageUrl {
			get { return fNextCommandImageUrl ;}
			set { fNextCommandImageUrl = value.Trim() ;}
		} // xNextCommandImageUrl
		/// <summary>
		/// A Url to the image for the Prev Minute and Prev Hour buttons.
		/// </summary>
		/// <seealso cref="xShowCommandButtons" />
		/// <seealso cref="CommonFunctions.ValidateImageUrl">CommonFunctions.ValidateImageUrl</seealso>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/CommandButtons/Images/*' />
			/// <seealso cref="xNextCommandImageUrl" />
		[
		Category("Command Buttons")
		, Description("A Url to an image for the Prev Minute and Prev Hour buttons.")
		,DefaultValue("/aspnet_client/ObviVia/Appearance/DnArrow1.gif")
		]
		public virtual string xPrevCommandImageUrl {
			get { return fPrevCommandImageUrl ; }
			set { fPrevCommandImageUrl = value.Trim() ;}
		} // xPrevCommandImageUrl
		#endregion
		#endregion

		#region Error Properties

		/// <summary>
		/// Message passed to the client-side message box when the user has entered an invalid time.
		/// </summary>
		/// <include file='Documentation/Parts.xml' path='CleanAndVal/Errors/InvalidMsg/*' />
			/// <seealso cref="xOutOfRangeTimeMsg" />
		[
		Category("Error Handling"),
		Description("Message in a client side alert when the user has entered an invalid time."),
		DefaultValue("The time is invalid.")
		]
		public virtual string xInvalidTimeMsg { 
			get { return this.fInvalidTimeMsg; }
			set { fInvalidTimeMsg = value.Trim() ; }
		}
		/// <summary>
		/// Message passed to the client-side message box when the user entered a time out of xMinTime and xMaxTime.
		/// </summary>
		/// <include file='Documentation/Parts.xml' path='CleanAndVal/Errors/OutOfRangeMsg/*' />
			/// <seealso cref="xInvalidTimeMsg" />
		[
		Category("Error Handling"),
		Description("Message in a client side alert when the user has entered a time outside of xMinTime and xMaxTime."),
		DefaultValue("The time must be between {0} and {1}.")
		]
		public virtual string xOutOfRangeTimeMsg { 
			get { return this.fOutOfRangeTimeMsg; }
			set { fOutOfRangeTimeMsg = value.Trim() ; }
		}
		/// <summary>
		/// If true, an error condition will show an alert box.
		/// </summary>
		/// <remarks>
		/// This uses the OnChange event to do the verification. Make sure you have
		/// programmed a Client-side OnChange event.
		/// </remarks>
		[
		Category("Error Handling"),
		Description("Displays validation error feedback during the onchange event."),
		DefaultValue(false)
		]
		public virtual bool xErrorAlertOnChangeB {
			get {return fErrorAlertOnChangeB;}
			set {fErrorAlertOnChangeB = value ;}
		}
		/// <summary>
		/// If set to true, the TimeTextBox will try to set focus back to itself for any error.
		/// This is shown even if another TimeTextBox or DateTextBox causes the refocus to happen.
		/// </summary>
		/// <remarks>
		/// The default is true. You can use this with xRequired to force the user to enter a value at all times.
		/// </remarks>
		[
		Category("Error Handling"),
		Description("Sets focus on and selects this field when it is invalid."),
		DefaultValue(true)
		]
		public virtual bool xFocusOnErrorB { 
			get {return fFocusOnErrorB;}
			set {fFocusOnErrorB = value;}
		}




		/// <summary>
		/// The Fore color for the text when an error occurs.
		/// </summary>
		[
		Category("Error Handling"),
		Description("The fore color of the text when an error is detected.")
		]
		public virtual Color xErrorForeColor {
			get { return this.fErrorForeColor; }
			set {fErrorForeColor = value ;}
		}
		/// <summary>
		/// The Background color for the text when an error occurs.
		/// </summary>
		[
		Category("Error Handling"),
		Description("The background color of the text when an error is detected.")
		]
		public virtual Color xErrorBackColor {
			get {return fErrorBackColor;}
			set {this.fErrorBackColor = value ;} 
		}
		#endregion
		#region Context Menu, Hot Keys and ToolTip
		/// <summary>
		/// Disables the right-click context menu and proactively blocks it. 
		/// If false, a browser's context menu may appear in it's place.
		/// </summary>
		/// <include file='Documentation/KeystrokeDefinition.xml' path='CS_Menus/xEnableContextMenu/*' />
		[
		 Category("Context Menu")
		,DefaultValue(true)
		]
		public virtual bool xEnableContextMenuB {
			get {return fEnableContextMenuB;}
			set {this.fEnableContextMenuB = value ;}
		}

		/// <summary>
		/// When true, it will create a ToolTip and assign it to the control. The ToolTip will
		/// explain how to use the hot keys.
		/// </summary>
		/// <include file='Documentation/KeystrokeDefinition.xml' path='CS_Menus/xEnableContextMenu/*' />
			/// <seealso cref="BuildDefaultToolTip" />
		[
		Category("Tool Tip")
		,Description("Assigns a tooltip for you that identifies the date format and keystrokes.")
		,DefaultValue(true)
		]
		public virtual bool xAutoToolTipB {
			get {return fAutoToolTipB ; }
			set {fAutoToolTipB = value ;}
		}
		/// <summary>
		/// When using xAutoToolTipB or BuildDefaultToolTip, each command is embedded into this string.
		/// There are {0} for the key and {1} for the command name.
		/// 
		/// Default="[{0}] for {1}. "
		/// </summary>
		[
		Category("Tool Tip")
		, Description("When using xAutoToolTipB or BuildDefaultToolTip, each command is embedded into this string.")
		, DefaultValue("[{0}] for {1}. ")
		]
		public virtual string xAutoToolTipCommandPattern {
			get { return fAutoToolTipCommandPattern;}
			set { fAutoToolTipCommandPattern = value;}
		}
		/// <summary>
		/// The 24 hour explanation for the xAutoToolTipMainPattern token {0}.
		/// There is {0} for the time format string and {1} for an example.
		/// 
		/// Default="{0}. Example: {1}"
		/// </summary>
		[
		Category("Tool Tip")
		, Description("When using xAutoToolTipB or BuildDefaultToolTip, this shows the time format in military time.")
		, DefaultValue("{0}. Example: {1}")
		]
		public virtual string xAutoToolTip24HrExplanation {
			get { return fAutoToolTip24HrExplanation;}
			set { fAutoToolTip24HrExplanation = value;}
		}
		/// <summary>
		/// The 12 hour explanation for the xAutoToolTipMainPattern token {0}.
		/// There is {0} for the time format string, {1} for the PM designator and an example.
		/// 
		/// Default="{0} and {1}. Example: {2} and {3}"
		/// </summary>
		[
		Category("Tool Tip")
		, Description("When using xAutoToolTipB or BuildDefaultToolTip, this shows the time format in 12 hr (AM/PM) time.")
		, DefaultValue("{0} and {1}. Example: {2} and {3}")
		]
		public virtual string xAutoToolTip12HrExplanation {
			get { return fAutoToolTip12HrExplanation;}
			set { fAutoToolTip12HrExplanation = value;}
		}
		/// <summary>
		/// When using xAutoToolTipB or BuildDefaultToolTip, defines how the tooltip is assembled.
		/// Use {0} for the EditTimeFormat, {1} for the days and commands and
		/// {2} for the line feed characters (space or carriage return).
		/// 
		/// Default="Time format: {0}.{2}Shortcut keys: {1}"
		/// </summary>
		[
		Category("Tool Tip")
		, Description("When using xAutoToolTipB or BuildDefaultToolTip, defines how the tooltip is assembled. Use {0} for date format and {1} for all commands.")
		, DefaultValue("Time format: {0}.{2}Shortcut keys: {1}")
		]
		public virtual string xAutoToolTipMainPattern {
			get { return fAutoToolTipMainPattern;}
			set { fAutoToolTipMainPattern = value;}
		}

		/// <summary>
		/// Overrides the TextBox.ToolTip property to add in the key descriptions. 
		/// Assigning a ToolTip will override xAutoToolTipB.
		/// </summary>
		/// <include file='Documentation/KeystrokeDefinition.xml' path='CS_Menus/xHotKeys/*' />
		/// <seealso cref="xAutoToolTipB" />
		[
		Category("Tool Tip")
		,Description("Assignment overrides the xAutoToolTipB property.")
		]
		public override string ToolTip { 
			get {return base.ToolTip ; }
			set {
				// Don't assume the developer wants to hot keys to explain the tooltip.
				// Turn off the automatic functionality and let the developer take control.
				if (this.xAutoToolTipB && value.Trim() != "") 
					this.xAutoToolTipB = false ;
				base.ToolTip = value.Trim();
			}
		}

		/// <summary>
		/// When true, it takes the tooltip and displays it in the status bar.
		/// </summary>
		/// <remarks>
		/// The ToolTip will be enclosed in an onfocus and onblur event.
		/// </remarks>
		[
		Category("Tool Tip")
		,Description("Show the ToolTip in the status bar.")
		,DefaultValue(false)
		]
		public virtual bool xToolTipInStatusB {
			get {return this.fToolTipInStatusB; }
			set {this.fToolTipInStatusB = value ;}
		}
		#endregion

		#region Appearance
		/// <summary>
		/// This overrides the Columns property to import settings from IE, only at design time and only when set to 0.
		/// </summary>
		[
		Category("Appearance")
		,Description("Determines if the Columns property is set automatically based on LongTimePattern or ShortTimePattern or you control it.")
		,DefaultValue(true)
		]
		public virtual bool xSmartColumnsB {
			get {return this.fSmartColumnsB ;}
			set {fSmartColumnsB = value ;}
		}
		/// <summary>
		/// <p class="properties">When the size is not set to empty, then xSmartColumnsB is set to false automatically.
		/// This saves the column size in the object. Set xSmartColumnsB=true to get it back.</p>
		/// </summary>
		/// <remarks>
		/// This property overrides the Columns property and adds functionality to it. 
		/// This applies to the design-time property browser.
		/// 
		/// When you change the Columns property at design-time, it will update the Columns property at runtime
		/// to always be more than the minimum size of the <see cref="ShortTimePattern">ShortTimePattern</see> and <see cref="LongTimePattern">LongTimePattern</see>.
		/// To turns this off set <see cref="xSmartColumnsB">xSmartColumnsB=false</see>.
		/// </remarks>
		///  <seealso cref="xSmartColumnsB" />
		public override int Columns {
			get { return base.Columns ;}
			set { 
				// Only a real change turns off xSmartColumnsB. OnPreRender assigns base.Columns
				// directly so that its own sizing does not flip the flag.
				if (value != base.Columns) {
					base.Columns = value ;
					this.xSmartColumnsB = false ;
				} // if 
			} // set
		} // Columns


		/// <summary>
		/// This overrides the MaxLength to be hidden in the property browser and preset for the
		/// width of the time. Changing this will result in an exception when the control executes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable(false)]
		public override int MaxLength {
			get {
				return base.MaxLength ;
			} //get
			set {
				base.MaxLength = value ;
			} // set
		} // MaxLength

		#endregion 
		#region Behavior

		[Category("Behavior"),DefaultValue(false)
		,Description("Replaces the TextBox.AutoPostBack property to integrate the same concept into this control. When true, an onchange event submits the page.")
		]
		public virtual bool xAutoPostBackB {
			get { return fAutoPostBackB ; }
			set { fAutoPostBackB = value ;}
		}
		#endregion 
		#region Data
		/// <summary>
		/// Format information for translating the entered date to a .NET DateTime.
		/// See CalendarCommonFunctions.CreateLegalDateTime for the logic on this. It is there
		/// because the DateTextBox has the same problem.
		/// </summary>
		/// <seealso cref="CalendarCommonFunctions.CreateLegalDateTime">CalendarCommonFunctions.CreateLegalDateTime</seealso>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable(false)
		]
		public virtual System.Globalization.DateTimeFormatInfo xDateTimeFormatInfo { 
			get {
				// The current culture is captured on first read. From then on, parsing, formatting
				// and the client attributes all use this same instance.
				if (fDateTimeFormatInfo == null) 
					this.xDateTimeFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat ;
				return this.fDateTimeFormatInfo; 
			} //get
			set { fDateTimeFormatInfo = value ; }
		} // xDateTimeFormatInfo
		#endregion 


		#region Help
		/// <summary>
		/// Indicates if client scripting is supported.  Can be used to extend the control
		/// when client scripting is not supported.
		/// 
		/// Read only, computed AFTER Rendering.
		/// During Rendering, the value may be incorrect or change.
		/// </summary>
		[ 
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool xSupportsClientScriptingB { 
			get {return fSupportsClientScriptingB ;}
		} // xSupportsClientScriptingB

		/// <summary>
		/// When true, and the Style property contains "position: absolute", an enclosing span tag is created
		/// which uses the location portion of the Style property. This permits you to reposition the entire control as one unit.
		/// Default is true. 
		/// </summary>
		[
		 Category("Behavior")
		, Description("When true and the Style property contains 'position:absolute', it encloses all elements of the control in an absolutely positioned <span> tag.")
		, DefaultValue(true)
		]
		public bool xAutoAbsPositionModeB {
			get {return fAutoAbsPositionModeB;}
			set {fAutoAbsPositionModeB = value;}
		}
		/// <summary>
		/// Returns the TrueBrowser object.
		/// </summary>
		/// <seealso cref="TrueBrowser">TrueBrowser</seealso>
		/// <seealso cref="CommonFunctions.GetTrueBrowser">CommonFunctions.GetTrueBrowser</seealso>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public virtual TrueBrowser xTrueBrowser { 
			get {
				// Created lazily from Page, so Page must be set before the first read. Methods
				// that use fTrueBrowser directly rely on CreateChildControls having read this
				// first.
				if (fTrueBrowser == null) 
					fTrueBrowser = CommonFunctions.GetTrueBrowser(this.Page) ;
				return fTrueBrowser;
			} // get
		} // xTrueBrowser
		#endregion
		#region Extensions

		/// <summary>
		/// The xOnChange client-side event will call the function name assigned here
		/// after its validation has finished.  
		/// </summary>
		/// <include file='Documentation/Parts.xml' path='Extensions/xOnChange/*' />
		/// Apply the function name as a string here.
		[
		Category("Behavior"),
		Description("Extend the client side onchange event with a function. Supply the function name here. See the documentation for the function parameters."),
		DefaultValue("")
		]
		public virtual string xOnChangeFunctionName {
			get {return this.fOnChangeFunctionName ; }
			set {fOnChangeFunctionName = value.Trim();}
		} // xOnChangeFunctionName

		#endregion

		#region Nested Items

		
		/// <summary>
		/// Several classes:
		/// <list type="number">
		/// <item><description><see
		///  cref="GarlaNia.CS_MenuControls.NestedContextMenu">NestedContextMenu</see> -- Allows you to
		/// place any number of menu items and separators within it. This is generic to the predefined
		/// ones.</description></item>
		/// <item><description><see
		///  cref="GarlaNia.CS_MenuControls.NestedPredefinedContextMenu">NestedPredefinedContextMenu</see> 
		/// -- The DTB adds functionality to this to display menu items specific to its black box, such as ending sessions.
		/// This is placed into elements as nested content.
		/// </description></item>
		/// </list>
		/// </summary>
		/// <value>An instance of the Context Menu object used by the control.</value>
		[
		 Category("Context Menu"),
		 Description("The context menu for the TextBox and the Help button."),
		 TypeConverter(typeof(PropertyGridTypeConverter)),
		 PersistenceMode(PersistenceMode.InnerProperty),
		 Editor(typeof(PropertyGridUITypeEditor),typeof(UITypeEditor)),
		 MergableProperty(false),
		 NotifyParentProperty(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public GarlaNia.CS_MenuControls.CS_Menu xContextMenu {
			get { 
				// save this when the property browser is open and the object is asked out.
				this.EnsureChildControls() ;
				return fContextMenu ;
			}
		}

		#endregion

		#region Hidden Properties 
		/// <summary>
		/// Hidden property: uses textbox when TimeTextBox rendered, uses hidden field for Date when DateTime rendered.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override TextBoxMode TextMode {
			// Always single-line, and there is no setter, so markup cannot change it.
			get {return TextBoxMode.SingleLine ; }
		} // TextMode
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override int Rows { 
			get {return base.Rows; }
		}
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override bool Wrap { 
			get {return base.Wrap ; }
			// Any assigned value is ignored and Wrap is forced to true.
			set {base.Wrap = true ;}
		}
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override bool AutoPostBack {
			get {return base.AutoPostBack ;}
			// Always forced off. xAutoPostBackB does this job through the OnChange script, which
			// posts back only after client validation passes.
			set { base.AutoPostBack = false ;}
		}
		#endregion 

		#region Overrides

		/// <summary>
		/// It replaces the normal menu with its own NestedContextMenu.
		/// </summary>
		/// <param name="pObject"></param>
		protected override void AddParsedSubObject(object pObject) {
			// A context menu nested in the markup becomes this control's menu instead of a plain
			// child. Its ID is derived from this control's ID.
			if (pObject is GarlaNia.CS_MenuControls.NestedPredefinedContextMenu) {
				fContextMenu = (GarlaNia.CS_MenuControls.NestedPredefinedContextMenu)pObject ;
				fContextMenu.ID = this.ID + "_CM" ;
			} //if
			else {
				base.AddParsedSubObject(pObject) ;
			}
		} // AddParsedSubObject		 
		#endregion 
		/// <summary>
		/// Sets the control to Empty.
		/// </summary>
		/// <seealso cref="xIsEmpty" />
		public virtual void SetEmpty() {
			base.Text = "" ;
		}

		#region Calculations and Conversions

		/// <summary>
		/// Creates a time from components.
		/// </summary>
		/// <param name="pHours">Whole number of hours</param>
		/// <param name="pMinutes">Whole number of minutes</param>
		/// <param name="pSeconds">Whole number of seconds</param>
		/// <returns></returns>
		public virtual System.TimeSpan ConvertToTimeSpan(int pHours, int pMinutes, int pSeconds) {
			// Hours of 24 or more are moved into days. 27 hours gives 1 day and 3 hours.
			int lDays = pHours / 24 ;
			pHours = pHours % 24 ;
			return new TimeSpan(lDays, pHours, pMinutes, pSeconds, 0) ;
		} // ConvertToTimeSpan
		/// <summary>
		/// Use the GetShortTimePattern and GetLongTimePattern format to format the
		/// output string for the entered time.
		/// </summary>
		/// <param name="pTimeSpan">The TimeSpan to convert to a string</param>
		/// <returns></returns>
		public virtual string TimeSpanToString(System.TimeSpan pTimeSpan) {
			DateTime lTime ;
			// For a time of day, any Days component is discarded and the time is formatted on
			// today's date. 1.02:30 shows the same as 2:30.
			if (this.IsTimeOfDay()) {
				// convert to today's date at this time
				lTime = DateTime.Today ;
				lTime = new DateTime(lTime.Year, lTime.Month, lTime.Day, pTimeSpan.Hours, pTimeSpan.Minutes, pTimeSpan.Seconds) ;
				// Seconds use the long pattern when xShowSeconds is Yes, or when it is NonZero and
				// the seconds are not zero. Otherwise the short pattern is used.
				if (xShowSeconds == ShowSeconds.Yes || (xShowSeconds == ShowSeconds.NonZero && pTimeSpan.Seconds != 0))
					return lTime.ToString(xDateTimeFormatInfo.LongTimePattern, xDateTimeFormatInfo) ;
				else 
					return lTime.ToString(xDateTimeFormatInfo.ShortTimePattern, xDateTimeFormatInfo) ;
			} //if
			else {
				// For a duration, TimeSpan.MinValue is the empty sentinel and renders as an empty
				// string.
				if (pTimeSpan == System.TimeSpan.MinValue)
					return ""  ;

				string lPattern = "";
				string lR;
				if (xShowSeconds == ShowSeconds.Yes || (xShowSeconds == ShowSeconds.NonZero && pTimeSpan.Seconds != 0))
					lPattern = this.GetLongTimePattern() ;
				else 
					lPattern = this.GetShortTimePattern() ;
				// Only the first character of TimeSeparator is used. This keeps output in step
				// with the parser and the key filter, which also use only that character.
				string lTimeSep = this.xDateTimeFormatInfo.TimeSeparator[0].ToString();

				// Days are folded into the hour count so durations of a day or more stay readable.
				// One day and 2:05 becomes "26:05". The hours are never zero-padded.
				int lHrTotal = (24 * pTimeSpan.Days) + pTimeSpan.Hours;

				lR = lHrTotal.ToString() + lTimeSep;
				// Minutes are zero-padded only when the pattern contains "mm". Five minutes shows
				// as "05" under "H:mm" and as "5" under "H:m".
				if (pTimeSpan.Minutes < 10 && lPattern.IndexOf("mm") > -1 )
					lR = lR + "0" + pTimeSpan.Minutes.ToString();
				else
					lR += pTimeSpan.Minutes.ToString();

				// Seconds are padded under "ss", unpadded under a single "s", and left out
				// entirely when the pattern has no "s".
				if (pTimeSpan.Seconds < 10 && lPattern.IndexOf("ss") > -1)
					lR = lR + lTimeSep + "0" + pTimeSpan.Seconds.ToString();
				else if (lPattern.IndexOf("s") > -1)
					lR = lR + lTimeSep + pTimeSpan.Seconds.ToString();
				return lR;
			} // else
			
		} // TimeSpanToString
		/// <summary>
		/// Converts the text shown in the TextBox/Calendar into a TimeSpan.
		/// </summary>
		/// <param name="pText">The text from the TextBox>/param>
		/// <returns></returns>
		/// <exception cref="ArgumentException">The text is badly encoded</exception>
		public virtual TimeSpan StringToTimeSpan(string pText) {
			if (IsTimeOfDay()) {
				// Blank text maps to the TimeSpan.MinValue sentinel. Without this check, the parse
				// would throw on blank text.
				if (pText.Trim() == "") 
					return TimeSpan.MinValue ;

				// Any date part in the text is parsed and then thrown away; only TimeOfDay is
				// kept. Text that does not parse throws a FormatException.
				System.DateTime lDT = Convert.ToDateTime(pText, xDateTimeFormatInfo) ;
				return lDT.TimeOfDay ;
			}
			else {
				return 
					CommonFunctions.ConvertStringToDuration(pText, xDateTimeFormatInfo) ;
			} // else
		} // StringToTimeSpan
		#endregion





		#region Rendering
		/// <summary>
		/// Creates the child controls used to render the command buttons and 
		/// base class items.
		/// </summary>
		protected override void CreateChildControls() {
			// Make sure the TrueBrowser object created NOW, so it can catch any
			// referencing problems. TrueBrowser object needs a 
			// reference to this TextBox. Asking it now from within this
			// method will trigger that reference.
			TrueBrowser lTrueBrowser = this.xTrueBrowser ;

			// The order here fixes the order of Controls, which RenderChildren writes out after
			// the text box: menu first, then spacer and button table, then the help placeholder.
			this.CreateContextMenu() ;
			this.CreateIncCommandButtons() ;
			this.CreateHelpCommandButton() ;
		}

		/// <summary>
		/// Creates the Help command button at the start of the control.
		/// </summary>
		protected virtual void CreateHelpCommandButton() {
			fHelpCommandButton = new PlaceHolder();
			// Starts hidden; SetupHelpCommand shows it only when the help button applies.
			fHelpCommandButton.Visible = false ;
			this.Controls.Add(fHelpCommandButton);
		} // CreateHelpCommandButton
		/// <summary>
		/// Create the increment and decrement command buttons if desired.
		/// </summary>
		protected virtual void CreateIncCommandButtons() {
			// Always create the spacer it overcomes Netscape problems of div resizing.
			fSpacer = new Image() ;
			this.Controls.Add(fSpacer);
			fSpacer.Visible = false ;
			fSpacer.EnableViewState = false ; // If this result sticks in the view state when 
			// Designer takes over and the postback finally reacts to an empty Style property, it
			// will fail because of this image input.

			// Create commands buttons
			fIncCommandTable = new Table() ;
			fIncCommandTable.Visible = false ;
			fIncCommandTable.CellPadding = 0 ;
			fIncCommandTable.CellSpacing = 0 ;
			fIncCommandTable.Style["left"] = "0px" ;
			fIncCommandTable.Style["top"] = "0px" ;
			fIncCommandTable.Style["position"] = "absolute" ;
			// The table starts hidden in the browser. The TMTB_Init startup script is registered
			// only when the buttons are shown.
			fIncCommandTable.Style["visibility"] = "hidden" ;
			fIncCommandTable.Style["width"] = "10px" ;
			// needs to be 3 digits or netscape scrolls the text box.
			fIncCommandTable.Style["z-index"] = "29000" ; // arbitrary.
			this.Controls.Add(fIncCommandTable);
		} // CreateIncCommandButtons
		/// <summary>
		/// Renders all the components in this control.
		/// </summary>
		/// <param name="pE"></param>
		protected override void OnPreRender(EventArgs pE) {
			if (fInDesignModeB == false) {
				// The license is checked only outside design mode. fContextMenu exists here
				// because child controls are created before PreRender.
				ControlLicensing.CheckLicense(fLicensing, this);
				fContextMenu.xLicensing = xLicensing ;
			} // if
			// ID must not be null to make the events work.
			if (fInDesignModeB == false && this.ID == null) {
				// An ID is required because the menu, spacer, button and help element IDs and the
				// client script calls are all built from it.
				throw new Exception("Please assign the ID property to this TimeTextBox control.") ;
			} // if

            if (fInDesignModeB) {
				// Assume support so everything gets rendered at design time.
				fSupportsClientScriptingB = true ;
			} //if
			else {
				// This flag decides below whether any script, attributes or events are emitted.
				// BuildDefaultToolTip also reads it, so it must be set first.
				fSupportsClientScriptingB = xTrueBrowser.xSupportsJavaScript1_2B ;
			} // else
			if (! fInDesignModeB) {
				// CleanupMinMax is an empty hook in this class. It runs before the format info is
				// read, because an override may change xDateTimeFormatInfo.
				this.CleanupMinMax() ;
			}
			// after clean up since it may change xDateTimeFormatInfo
			if (xDateTimeFormatInfo != null) {
				// MaxLength never changes, so its safe to assume the format is set
				// in the constructor.
				int lMaxLength = this.GetMaxLength() ;
				// MaxLength always comes from the subclass, so any value assigned through the
				// hidden property is overwritten here.
				this.MaxLength = lMaxLength;

				if (xSmartColumnsB) {
					// base.Columns is used so the Columns override does not switch off
					// xSmartColumnsB.
					base.Columns = lMaxLength ;
					if (fTrueBrowser.xIEB && fTrueBrowser.xMacB) {
						// IE Mac uses an additional space.
						base.Columns += 1 ;
					} // if
				} // if

			}
			if (xAutoToolTipB && !fInDesignModeB) {
				// The tooltip must be built before SetupEvents, which copies it into the focus
				// handler for the status bar.
				BuildDefaultToolTip() ;
			}


			string lDateClientID = this.GetDateTextBoxClientID() ;

			// Setup increment and decrement command buttons
			this.SetupHelpCommand() ;
			this.SetupIncCommandButtons(lDateClientID) ;

			// xAddMinutes must be a whole multiple of xRoundUpMinutes. With 15, steps of 15, 30 or
			// 45 pass, while 10 throws because 10 % 15 is 10.
			if (xRoundUpMinutes > 0 && xAddMinutes % xRoundUpMinutes != 0) {
				throw new System.ArgumentException("With xRoundUpMinutes assigned, xAddMinutes must be the same or a multiple of xRoundUpMinutes on control ID " + this.ID + ".") ;
			}
			base.OnPreRender(pE);

			// Without client scripting nothing below is emitted. The server-side properties and
			// child controls still render.
			if (fInDesignModeB || !xSupportsClientScriptingB)
				return ;

			RegisterScripts.PrepareControl(this) ;
			CommonFunctions.RegisterGlobalScriptFile(this.Page) ;
			CommonFunctions.RegisterScriptFile(this.Page, "TimeTextBox.js", "PBC_TMTB_ScriptFile") ;

	
			// Don't call Init if we are not rendering the command buttons, as its saving space.
			if (xShowCommandButtons != ShowCommandButtons.None && xTrueBrowser.xSupportsTimeArrowButtonsB) {
				// The key is built from ClientID, so each control registers its init script once.
				RegisterScripts.RegisterStartupScript(this.Page, this.ClientID + "_Init" , "TMTB_Init('" + this.ClientID + "');", true) ;
			} // if
			
			
			// Setup the context menu to always keep it working no matter what the state of
			// its visibility is.  It could be false in design mode, but registered at 
			// run-time.
			this.SetupContextMenu(lDateClientID) ;

			// Events must be added after the object updates itself because of tooltips.
			this.SetupEvents(lDateClientID) ;

			System.Collections.ArrayList lCustomAttributes = null ;
			// A null list means attributes go straight onto the element. A non-null list collects
			// them for WriteCustomAttributes on browsers without custom attribute support.
			if (fTrueBrowser.xSupportsCustomAttributesB == false)
				lCustomAttributes = new System.Collections.ArrayList() ;
			this.SetupControlAttributes(lCustomAttributes) ;
			CommonFunctions.WriteCustomAttributes(this, lCustomAttributes) ;
			CommonFunctions.SetupBrowser(this, fTrueBrowser) ;
		}
		/// <summary>
		/// Cleans up the min/max values based on the ShortTimePattern and the
		/// min time to see if they should be rounded up a day. Only used during NON-designmode.
		/// </summary>
		protected virtual void CleanupMinMax() {
		}


		/// <summary>
		/// Assigns various events to all its components.
		/// </summary>
		protected virtual void SetupEvents(string pDateClientID) {
			// Browsers that do not use ClientID get UniqueID for both this box and the date box.
			if (!fTrueBrowser.fUseClientIDB)
				// must replace the CLientID argument as part of SP1.
				pDateClientID = this.GetDateTextBoxUniqueID() ;
			// Assign these event regardless of enabled, because we may need to change
			// enabled at run time.
			// always call these events, and if enabled is false, they'll do nothing.
			this.Attributes["onKeyDown"] = "javascript:return(TMTB_OnKeyDown('" + (fTrueBrowser.fUseClientIDB ? this.ClientID : this.UniqueID) + "', '" + pDateClientID + "',event));" ;
			this.Attributes["onKeyPress"] = "javascript:return(TMTB_OnKeyPress('" + (fTrueBrowser.fUseClientIDB ? this.ClientID : this.UniqueID) + "', '" + pDateClientID + "',event));" ;

			// Setup the onfocus to save the color for restoring after an error.
			string lToolTip = "" ;
			if (xToolTipInStatusB)
				lToolTip = this.ToolTip.Replace("\r", " ").Replace("'", "\\'") ; // may have been built dynamically 
			this.Attributes["OnFocus"] = "javascript:TMTB_OnFocus('" + (fTrueBrowser.fUseClientIDB ? this.ClientID : this.UniqueID) + "','" + lToolTip + "');" ;
			// The boolean is lower-cased so it becomes a JavaScript literal.
			this.Attributes["OnBlur"] = "javascript:TMTB_OnBlur('" + (fTrueBrowser.fUseClientIDB ? this.ClientID : this.UniqueID) + "'," + xToolTipInStatusB.ToString().ToLower() + ");" ;
 
			// onchange controls the xAutoPostBackB feature and the xErrorAlert
			if (xAutoPostBackB == true) {
				// The postback runs only when TMTB_OnChange returns true.
				this.Attributes["OnChange"] = "javascript: if (TMTB_OnChange('" + (fTrueBrowser.fUseClientIDB ? this.ClientID : this.UniqueID) + "','" + pDateClientID + "')) { " + 
					this.Page.GetPostBackEventReference(this , "") + "; };" ;
			} else {
				this.Attributes["OnChange"] = "javascript:TMTB_OnChange('" + (fTrueBrowser.fUseClientIDB ? this.ClientID : this.UniqueID) + "','" + pDateClientID + "'); " ;
			}
				// forcing the focus to jump into the control explicitly because
			// of other browser's context menus having their own focus goobering.
			
			// Use the new calculated date, because it may be the TimeTextBox.
			// Only for versions of msie 5.0 and later on windows. This fixes IE problems.
			if (this.xTrueBrowser.xIEB && this.xTrueBrowser.xWindowsB  &&   this.xTrueBrowser.xVersion.CompareTo(new Version(5, 0))>-1)  {
				this.Attributes["onclick"] = "javascript: PDP_GetById('" + this.ClientID + "').focus();" ;
			}
		} 
		/// <summary>
		/// Create the attributes that hold the properties used during onclick time.
		/// </summary>
		/// <param name="pCustomAttributes">== null to use the regular method</param>
		/// <returns></returns>
		protected virtual void SetupControlAttributes(System.Collections.ArrayList pCustomAttributes) {
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ShPtn", this.GetShortTimePattern()) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "LPtn", this.GetLongTimePattern()) ;
			bool lMilTm = this.IsMilitaryTime() ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "MilTm", lMilTm.ToString().ToLower()) ;
			// The client receives the enum as a number: No is 0, Yes is 1, NonZero is 2.
			// Reordering ShowSeconds changes what is sent.
			int lShSec = Convert.ToInt32(xShowSeconds) ;
			CommonFunctions.AddCustomAttribute(this,  pCustomAttributes, "ShSec", lShSec.ToString()) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "TSep", xDateTimeFormatInfo.TimeSeparator[0].ToString()) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "AM", xDateTimeFormatInfo.AMDesignator) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "PM", xDateTimeFormatInfo.PMDesignator) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "KeyFilters", GetKeyFilters()) ;


			// Minutes are sent as seconds, so xAddMinutes of 5 becomes "300".
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "AddSec", Convert.ToString(xAddMinutes * 60)) ;
			// Also sent in seconds; 0 means no rounding.
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Round", Convert.ToString(xRoundUpMinutes * 60)) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Spd1", Convert.ToString(xAutoRepeatSpeed1)) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Spd2", Convert.ToString(xAutoRepeatSpeed2)) ;

			bool lLimitSetB = this.xMinTime != TimeSpan.MinValue ;
			// Limits are sent in whole seconds, so 1:30 becomes "5400". An unset minimum is sent
			// as "0" and an unset maximum as "".
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Min", lLimitSetB ? Convert.ToString(xMinTime.Ticks / TimeSpan.TicksPerSecond) : "0") ;

			lLimitSetB = this.xMaxTime != TimeSpan.MinValue ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Max", lLimitSetB ? Convert.ToString(xMaxTime.Ticks / TimeSpan.TicksPerSecond) : "") ;

			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ErrFC", CommonFunctions.GetWebColor(this.xErrorForeColor)) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OrigFC", CommonFunctions.GetWebColor(this.ForeColor)) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ErrBC", CommonFunctions.GetWebColor(this.xErrorBackColor)) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OrigBC", CommonFunctions.GetWebColor(this.BackColor)) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "ErrAOC", xErrorAlertOnChangeB.ToString().ToLower()) ;

			StringBuilder lSB = new System.Text.StringBuilder() ;
			this.CreateKeyboardCommands(lSB) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "CmdKeys", lSB.ToString() ) ;

			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "FOErr", xFocusOnErrorB.ToString().ToLower()) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "InvalidMsg", xInvalidTimeMsg) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OCFN", xOnChangeFunctionName) ;
			// formatting the min and max times with token {0} and {1} done in Javascript.
			string lMinTime = "" ;
			if (xMinTime == System.TimeSpan.MinValue)
				lMinTime = this.TimeSpanToString(System.TimeSpan.Zero) ;
			else 
				lMinTime = TimeSpanToString(xMinTime) ;

			string lMaxTime = "" ;
			// With no maximum, the message uses TimeSpan.MaxValue as formatted by
			// TimeSpanToString. For a duration that is 256204778 hours and 48 minutes.
			if (xMaxTime == System.TimeSpan.MinValue)
				lMaxTime = TimeSpanToString(TimeSpan.MaxValue) ;
			else 
				lMaxTime = TimeSpanToString(xMaxTime) ;
			// A custom xOutOfRangeTimeMsg may use only {0} and {1}; any higher token makes
			// string.Format throw.
			string lMsg = string.Format(this.xOutOfRangeTimeMsg, lMinTime, lMaxTime) ;
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OutOfRangeMsg", lMsg) ;


			// Use the !ok state because the flag will +1 before it returns true when OK.
			CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "Dirty", "false") ;
			// LastText and LastTime are added only on the collected-list path.
			if (pCustomAttributes != null) {
				// save the Date portion and the time.
				CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "LastText", "") ; // track last edit.
				CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "LastTime", "0") ; // track last edit.
			} // if

		} // SetupControlAttributes
		/// <summary>
		/// Writes out all the keyboard hot keys.
		/// </summary>
		///  <param name="pAttributeText"></param>
		/// <include file='Documentation/KeystrokeDefinition.xml' path='CS_Menus/Definition/*' />
		protected virtual void CreateKeyboardCommands(System.Text.StringBuilder pAttributeText) {
				// write into this attribute now before
				// Command ID must be greater than 0, so +1 to all tab numbers.

				CommonFunctions.AddCommandKeys(pAttributeText, this.xPrevMinuteCommandKeys, 1, this.fTrueBrowser) ;
				// The numbers are the command IDs passed to AddCommandKeys: 1 and 2 for minutes, 3
				// and 4 for hours, 10 for Now and 21 for Help.
				CommonFunctions.AddCommandKeys(pAttributeText, this.xNextMinuteCommandKeys, 2, this.fTrueBrowser) ;
				CommonFunctions.AddCommandKeys(pAttributeText, xPrevHourCommandKeys, 3, this.fTrueBrowser) ;
				CommonFunctions.AddCommandKeys(pAttributeText, this.xNextHourCommandKeys, 4, this.fTrueBrowser) ;
				if (IsTimeOfDay())
					CommonFunctions.AddCommandKeys(pAttributeText, xNowCommandKeys, 10, this.fTrueBrowser) ;
				// fContextMenu.Visible is set in SetupContextMenu, which OnPreRender runs before
				// this. The Help key is registered only when the menu can open.
				if (fContextMenu.Visible)
					CommonFunctions.AddCommandKeys(pAttributeText,  this.xHelpCommandKeys, 21, this.fTrueBrowser) ; // Give some room in case a large context menu comes soon.
		} // CreateKeyboardCommands
		
		/// <summary>
		/// Returns the set of keyfilters.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetKeyFilters() {
			// Typing is filtered to digits, the period and the first separator character.
			return "0123456789." + this.xDateTimeFormatInfo.TimeSeparator[0] ;
		} // GetKeyFilters
		/// <summary>
		/// Creates tht context menu and adds in the base items.
		/// </summary>
		protected virtual void CreateContextMenu(){
			// Don't waste time with it at design time.
			if (fInDesignModeB == false) {
				// Save the current tokens which may have been set by the developer.
				System.Collections.ArrayList lBackup = null ;
				if (fContextMenu == null)
					fContextMenu = new NestedPredefinedContextMenu() ;
				else {
					// Items parsed from markup are copied, the list is cleared, the defaults are
					// added first, and the copies are added back after them.
					lBackup = (System.Collections.ArrayList) fContextMenu.xItems.Clone();
					// Clear the old default ones, because we'll put them back in.
					fContextMenu.xItems.Clear() ;
				}
				this.Controls.Add(fContextMenu);
				fContextMenu.ID = this.ID + "_CM" ;

				//Make the order of these items match this code's numbering scheme..
				// so that the keyboard's documentation makes sense.
				if (IsTimeOfDay())
					fContextMenu.xItems.AddCommand(50, "{0}", "{0}", "{0}") ;
				fContextMenu.xItems.AddCommand(60, "{0}", "{0}", "{0}") ;
				fContextMenu.xItems.AddCommand(61, "{0}", "{0}", "{0}") ;
				fContextMenu.xItems.AddCommand(62, "{0}", "{0}", "{0}") ;
				fContextMenu.xItems.AddCommand(63, "{0}", "{0}", "{0}") ;

				// Put the old ones back in.
				if (lBackup != null)
					foreach(Object lO in lBackup)
						fContextMenu.SmartAdd(lO) ;
			} //if
		} // CreateContextMenu

		/// <summary>
		/// Does all the context menu activities, including assigning
		/// the NOW command.
		/// </summary>
		/// <include file='Documentation/KeystrokeDefinition.xml' path='CS_Menus/Definition/*' />
		protected virtual void SetupContextMenu(string pDateClientID) {
			// We still want to create it, even if xEnableContextMenuB is false, because
			// on the client-side, we may turn it on. We won't enable the right-click mouse action, we'll just
			// load it here and put the detect for the right click on the object.
			if (fInDesignModeB == false) {
				// setup the context menu.
				if (fTrueBrowser.xSupportsContextMenuB == true) {
					// No context menu is used otherwise.
					if ((xEnableContextMenuB == true) || xShowHelpButton) {
						// Don't let a context menu show on a readonly/disabled control.
						if (this.Enabled == true && this.ReadOnly == false) {
							// call no matter what, so it hides now times.
							string lClientID = this.ClientID;
							
							// This matches the condition under which item 50 was added in
							// CreateContextMenu.
							if (IsTimeOfDay()) {
								this.fContextMenu.xItems.UpdateMenuCommandTokens(50, xNowCommandName, xNowCommandKeys,
									"TMTB_AssignNow('" + lClientID + "','" + pDateClientID + "');"
									) ;
							} // if

							// Steps are sent in seconds; the decrement is formed by prefixing "-"
							// to the text.
							string lSeconds = Convert.ToString(xAddMinutes*60);
							this.fContextMenu.xItems.UpdateMenuCommandTokens(60, xPrevMinuteCommandName, this.xPrevMinuteCommandKeys,
								"TMTB_AddSeconds('" + lClientID + "','" + pDateClientID + "', -" + lSeconds +");") ;
							this.fContextMenu.xItems.UpdateMenuCommandTokens(61, xNextMinuteCommandName, this.xNextMinuteCommandKeys,
								"TMTB_AddSeconds('" + lClientID + "','" + pDateClientID + "', " + lSeconds +");") ;
							this.fContextMenu.xItems.UpdateMenuCommandTokens(62, xPrevHourCommandName, this.xPrevHourCommandKeys,
								"TMTB_AddSeconds('" + lClientID + "','" + pDateClientID + "', -3600);") ;
							this.fContextMenu.xItems.UpdateMenuCommandTokens(63, xNextHourCommandName, this.xNextHourCommandKeys, 
								"TMTB_AddSeconds('" + lClientID + "','" + pDateClientID + "', 3600);") ;
							fContextMenu.Visible = true ;

							// A width is given only when none was set in markup.
							if (fContextMenu.Width.IsEmpty == true)
								fContextMenu.Width = new Unit("180px") ;

							// A right-click opens the menu from the text box. A left-click opens
							// it from the help element, whose ID "_Help" must match the one set in
							// SetupHelpCommand.
							if (xEnableContextMenuB)
								fContextMenu.xClickList.Add(this.ID, MouseButtonType.Right) ;
							if (xShowHelpButton)
								fContextMenu.xClickList.Add(this.ID + "_Help", MouseButtonType.Left) ;
						} // if
						else {
							// The menu is hidden for disabled or read-only controls, so the Help
							// key is not registered either.
							fContextMenu.Visible = false ;
						}
					} // if enabled
					else {
						fContextMenu.Visible = false ;
					}
				} // if
				else {
					fContextMenu.Visible = false ;
				}
			} //designmode
		} // SetupContextMenu
		
		/// <summary>
		/// Put the full default tooltip with all commands and keystrokes to
		/// show the developer what is available.
		/// </summary>
		/// <include file='Documentation/Parts.xml' path='Utilities/BuildDefaultToolTip/Body/*' />
		/// <seealso cref="OnPreRender">OnPreRender</seealso>
		public virtual void BuildDefaultToolTip () {
			string lCommandsS = "" ;
			string lAmPmS = "" ;
			string lTimeFormatS = "" ;

			// Both NonZero and Yes show the long pattern, because seconds may appear.
			if (this.xShowSeconds == ShowSeconds.No)
				lTimeFormatS = this.GetShortTimePattern() ;
			else 
				lTimeFormatS = this.GetLongTimePattern() ;

			if (IsMilitaryTime()) {
				// Sample duration used only to show an example in the tooltip.
				TimeSpan lTS = new TimeSpan(0, 14, 34, 56) ;
				lAmPmS = string.Format(xAutoToolTip24HrExplanation, lTimeFormatS, this.TimeSpanToString(lTS)) ;
			} // if
			else {
				string lAM = lTimeFormatS ;

				// This reads fDateTimeFormatInfo directly, so xDateTimeFormatInfo must have been
				// read first; OnPreRender does so. "tt" takes the full designator and "t" its
				// first character.
				if (lAM.IndexOf("tt")>-1)
					lAM = lAM.Replace("tt", this.fDateTimeFormatInfo.AMDesignator) ;
				else if (lAM.IndexOf("t") > -1) {
					if (this.fDateTimeFormatInfo.AMDesignator.Length>0)
						lAM = lAM.Replace("t", this.fDateTimeFormatInfo.AMDesignator[0].ToString()) ;
					else 
						lAM = lAM.Replace("t", "") ;
				} // if

				string lPM = lTimeFormatS ;
				if (lPM.IndexOf( "tt" )>-1)
					lPM = lPM.Replace("tt", this.fDateTimeFormatInfo.PMDesignator) ;
				else if (lPM.IndexOf("t") > -1) {
					if (this.fDateTimeFormatInfo.PMDesignator.Length>0)
						lPM = lPM.Replace("t", this.fDateTimeFormatInfo.PMDesignator[0].ToString()) ;
					else 
						lPM = lPM.Replace("t", "") ;
				} // if

				// Morning and afternoon samples, 5:12:44 and 14:34:56.
				TimeSpan lTS = new TimeSpan(0, 5, 12, 44) ;
				TimeSpan lTP = new TimeSpan(0, 14, 34, 56) ;
				

				lAmPmS =  string.Format(xAutoToolTip12HrExplanation, lAM, lPM, TimeSpanToString(lTS), this.TimeSpanToString(lTP)) ;
			} // else

			// Shortcut keys are listed only when the browser runs script; otherwise the text "n/a"
			// is shown.
			if (this.xSupportsClientScriptingB) {
				if (IsTimeOfDay()) 
					lCommandsS += GetCommandForToolTip(xNowCommandName, xNowCommandKeys) ;
				lCommandsS += GetCommandForToolTip(xNextMinuteCommandName,  xNextMinuteCommandKeys) ;
				lCommandsS += GetCommandForToolTip(xPrevMinuteCommandName,  xPrevMinuteCommandKeys) ;
				lCommandsS += GetCommandForToolTip(xNextHourCommandName,  xNextHourCommandKeys) ;
				lCommandsS += GetCommandForToolTip(xPrevHourCommandName,  xPrevHourCommandKeys) ;
			} // if
			else 
				lCommandsS = "n/a" ; // not supported, so we cannot show the commands.

			// A carriage return splits lines only where multi-line tooltips are supported;
			// elsewhere a space is used.
			string lLineFeed = (fTrueBrowser.xSupportsMultilineTooltipB ? "\r" : " ") ;

			// base.ToolTip is written so the override does not turn xAutoToolTipB off.
			base.ToolTip = string.Format(xAutoToolTipMainPattern, lAmPmS, lCommandsS, lLineFeed);

		} // BuildDefaultToolTip
		/// <summary>
		/// Called by BuildDefaultTooptip to give the formattd string for each command.
		/// </summary>
		/// <include file='Documentation/Parts.xml' path='Utilities/BuildDefaultToolTip/GetCommand/*' />
		/// <param name="pCommandName">Name of the Command (such as "Next")</param>
		/// <param name="pCommandKeys">Keystrokes mapped to the command</param>
		/// <returns></returns>
		public virtual string GetCommandForToolTip(string pCommandName, string pCommandKeys) { 
			// A command with an empty name or empty keys is left out. The line feed is passed as
			// {2} for custom patterns.
			if (pCommandName != "" && pCommandKeys != "") {
				string lLineFeed = (fTrueBrowser.xSupportsMultilineTooltipB ? "\r" : " ") ;
				// Only the first key the browser can use is shown; an empty result leaves the
				// command out.
				string lCommandS = CommonFunctions.GetFirstLegalCommandKey(pCommandKeys, fTrueBrowser);
				if (lCommandS != "")
					return string.Format(xAutoToolTipCommandPattern, lCommandS, pCommandName, lLineFeed) ;
			} // if
			return "" ;
		} // GetCommandForToolTip

		
		/// <summary>
		/// Puts out the increment/decrement command buttons
		/// </summary>
		protected virtual void SetupIncCommandButtons(string pDateClientID) {
			// these are ALWAYS setup so that we can switch them on at runtime.
			if (fTrueBrowser.xSupportsTimeArrowButtonsB && this.Enabled  && this.ReadOnly == false 
					&& this.xShowCommandButtons != ShowCommandButtons.None ) {
				// The spacer and table already exist from CreateIncCommandButtons. Here they are
				// only made visible and filled.
				fSpacer.Visible = true ;
				fSpacer.Height = new Unit("1px");
				fSpacer.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot("/aspnet_client/ObviVia/Appearance/spacer.gif") ;
				fSpacer.ID = this.ID + "_Spacer" ;

				// Image Urls are used for speed.
				string lNextImgUrl = CommonFunctions.ValidateImageUrl(xNextCommandImageUrl, fTrueBrowser) ;
				string lPrevImgUrl = CommonFunctions.ValidateImageUrl(xPrevCommandImageUrl, fTrueBrowser) ;

				// No support for Font styled buttons here.  Force images.
				if (lNextImgUrl == "" || lPrevImgUrl == "")
					throw new ArgumentException("When showing the command buttons, xNextCommandImageUrl and xPrevCommandImageUrl both must be assigned to valid URLs.") ;

				lNextImgUrl = CommonFunctions.ConvertUrlWithSiteRoot(lNextImgUrl) ;
				lPrevImgUrl = CommonFunctions.ConvertUrlWithSiteRoot(lPrevImgUrl) ;
				string lNextImgUrlPressed = CommonFunctions.GetPressedImageUrl(lNextImgUrl);
				string lPrevImgUrlPressed = CommonFunctions.GetPressedImageUrl(lPrevImgUrl);

				fIncCommandTable.Visible = true ;
				fIncCommandTable.ID = this.ID + "_Btns" ;
				// Row one holds the "next" buttons and row two the "previous" buttons. When both
				// kinds show, the hour column comes before the minute column.
				TableRow lRow = new TableRow() ;
				fIncCommandTable.Rows.Add(lRow);
				TableRow lRow2 = new TableRow() ;
				fIncCommandTable.Rows.Add(lRow2);

				if (xShowCommandButtons != ShowCommandButtons.Minutes) {
					GetCommandBtnImage(lRow, lNextImgUrl, lNextImgUrlPressed, xNextHourCommandName, this.ID + "_IncHr", 3600, pDateClientID) ;
					GetCommandBtnImage(lRow2, lPrevImgUrl, lPrevImgUrlPressed, xPrevHourCommandName, this.ID + "_DecHr", -3600, pDateClientID) ;
				} // if
				if (xShowCommandButtons != ShowCommandButtons.Hours) {
					// Steps are in seconds, so xAddMinutes of 5 moves by 300.
					GetCommandBtnImage(lRow, lNextImgUrl, lNextImgUrlPressed, xNextMinuteCommandName, this.ID + "_IncMn", xAddMinutes * 60, pDateClientID);
					GetCommandBtnImage(lRow2, lPrevImgUrl, lPrevImgUrlPressed, xPrevMinuteCommandName, this.ID + "_DecMn", -xAddMinutes  * 60, pDateClientID);
				} // if

			} // if
		}
		/// <summary>
		/// Puts out a specific image for a command button.
		/// </summary>
		/// <param name="pRow">row to add into</param>
		/// <param name="pUrl">image url</param>
		/// <param name="pPressedUrl">Image url when mouse is down on it.</param>
		/// <param name="pTooltip">ToolTip for button</param>
		/// <param name="pID">ID for the image</param>
		/// <param name="pSeconds">Seconds to increment or decrement for an onclick event</param>
		/// <param name="pDateClientID">ClientID for the correct HTML textbox (could be the TimeTextBox or the DateTimeTextBox</param>
		protected virtual void GetCommandBtnImage(TableRow pRow, string pUrl, string pPressedUrl, string pTooltip, string pID, int pSeconds, string pDateClientID) {
			TableCell lCell = new TableCell() ;
			pRow.Cells.Add(lCell);
			Image lImage = new Image();
			lImage.EnableViewState = false ;
			lImage.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(pUrl);
			lImage.ToolTip = pTooltip;
			lCell.Controls.Add(lImage);
			// The ID is set before ClientID is read in the handler strings below, so the client
			// references match the rendered element.
			lImage.ID = pID ;
			if (fInDesignModeB == false) {
				lImage.Attributes["onmousedown"] = "javascript: TMTB_ClickDown('" + this.ClientID + "','" + pDateClientID + "'," + 
					pSeconds.ToString() 
					+ ",'" + lImage.ClientID + "','" + pPressedUrl + "');" ;
				lImage.Attributes["ondblclick"] = "javascript: TMTB_AddSeconds('" + this.ClientID + "','" + pDateClientID + "'," + pSeconds.ToString() + ");" ;
				// The unpressed image is also restored when the pointer leaves while the button is
				// held.
				lImage.Attributes["onmouseup"] = "javascript: TMTB_ClickUp('" + lImage.ClientID + "','" + pUrl + "');" ;
				lImage.Attributes["onmouseout"] = "javascript: TMTB_ClickUp('" + lImage.ClientID + "','" + pUrl + "');" ;
			} // if 

		} // GetCommandBtnImage
		/// <summary>
		/// Setup the help command button depending on xShowHelpButton.
		/// </summary>
		protected virtual void SetupHelpCommand() {
			if (this.xShowHelpButton && fTrueBrowser.xSupportsContextMenuB   && this.Enabled  && this.ReadOnly == false) {
				// Needed for MSIE Mac so it renders the element even without text after it.
				fHelpCommandButton.Controls.Add(new LiteralControl("&nbsp;")); 

				fHelpCommandButton.Visible = true ;

				// The validated result is written back to the property, so an unusable URL becomes
				// "" and the text label is used instead.
				xHelpButtonImageUrl = CommonFunctions.ValidateImageUrl(xHelpButtonImageUrl, this.fTrueBrowser) ;
				if (xHelpButtonImageUrl != "") {
					Image lImage = new Image();
					lImage.EnableViewState = false ;
					lImage.ImageUrl = CommonFunctions.ConvertUrlWithSiteRoot(xHelpButtonImageUrl);
					lImage.ToolTip = string.Format(xHelpButtonToolTip, xHelpCommandName);
					lImage.CssClass = xHelpButtonCSSClass ;
					lImage.ImageAlign = xHelpButtonImageAlign;

					fHelpCommandButton.Controls.Add(lImage);
					// This ID is the one the menu's left-click list waits on.
					lImage.ID = this.ID + "_Help" ;

					if (fInDesignModeB == false) {
						CommonFunctions.SetupButtonPress(lImage.Attributes, lImage.ClientID, xHelpButtonCSSClass, xHelpButtonPressedCSSClass, xHelpButtonImageUrl) ;
					} //if

				} // if
				else {
					Label lLabel = new Label() ;
					lLabel.EnableViewState = false ;
					fHelpCommandButton.Controls.Add(lLabel);
					lLabel.Text = string.Format( xHelpButtonText, xHelpCommandName) ;
					lLabel.CssClass = xHelpButtonCSSClass ;
					lLabel.ToolTip = string.Format(xHelpButtonToolTip, xHelpCommandName);
					lLabel.ID = this.ID + "_Help" ;

					if (fInDesignModeB == false) {
						CommonFunctions.SetupButtonPress(lLabel.Attributes,  "", xHelpButtonCSSClass, xHelpButtonPressedCSSClass, xHelpButtonImageUrl) ;
					} //if
				}
			} // if
		} // SetupHelpCommand
		#endregion //Rendering 

		/// <summary>
		/// Save the state when the page first loads so we can restore it after
		/// an error.
		/// </summary>
		/// <param name="pE"></param>
		protected override void OnLoad(EventArgs pE) {
			base.OnLoad(pE);
			// The colors are captured on every load. CleanupTimeValue and TestMinMaxRange restore
			// them after an error clears.
			fSavedForeColor = this.ForeColor ;
			fSavedBackColor = this.BackColor ;
		}



		#region Calculation
		/// <summary>
		/// Converts a non-standard date string into the standard format.
		/// This class does not cover 24:00:00 to 00:00:00 or AM/PM checking.
		/// It simply normalizes the format so TimeSpan works correctly.
		/// </summary>
		/// <seealso cref="CultureInfoForTimeTextBox">CultureInfoForTimeTextBox</seealso>
		public virtual void CleanupTimeValue() {
			// Convert .'s to :'s, fix up AM/PM and convert 12:00:00 AM to 0000:00:00
			// Verify that the numbers are reasonable.

			// Discard unwated formats that would be left in the Text property.

			if (Text.Trim() == "") {
				// Blank input is stored as empty text and is not treated as an error.
				base.Text = "" ;
			} else {
				try {
					// Success restores the saved colors. The Text setter also trims the cleaned
					// result.
					Text = GetCleanedUpTimeString(Text, true) ;
					this.ForeColor = this.fSavedForeColor ;
					this.BackColor = this.fSavedBackColor ;
				} // try
				catch (Exception lE) {
					if (this.xErrorForeColor != Color.Empty)
						this.ForeColor = this.xErrorForeColor; 
					if (this.xErrorBackColor != Color.Empty)
						this.BackColor = this.xErrorBackColor ; 
					// The error colors are applied only when set. The original exception is kept
					// as the inner exception.
					throw new ArgumentException("The time is invalid.", lE ) ;
				} // catch
			} // else
		} // CleanupTimeValue

		/// <summary>
		/// Translates an non-standard time string into the standard format
		/// for TimeSpan.
		/// 
		/// It does not support changing between military and AM/PM.
		/// </summary>
		/// <param name="pTimeStr"></param>
		/// <param name="pUseAutoFillB">When true, then autofill time separators for
		///  2 digits and 4 digits.</param>
		/// <returns></returns>
		public virtual string GetCleanedUpTimeString(string pTimeStr, bool pUseAutoFillB) {
			// Yank out all non digits and numbers ahead of time.
			string pStr = pTimeStr.Trim().ToUpper() ;

			// PM is detected anywhere in the upper-cased input, before the digits are filtered
			// out. "2:30 pm" therefore counts as PM. An empty PMDesignator never counts as PM,
			// because IndexOf("") would match every string.
			bool lIsPM = this.xDateTimeFormatInfo.PMDesignator.Length > 0 
				&& pStr.IndexOf(this.xDateTimeFormatInfo.PMDesignator.ToUpper()) > -1 ; 

			char lTimeSep = xDateTimeFormatInfo.TimeSeparator[0] ;
			// A period is read as a decimal point only when the culture's separator is not a
			// period. When the separator is '.', periods are ordinary separators and the
			// decimal-hours path below can never run.
			bool lTimeSepB = lTimeSep != '.';

			// convert string into a fractal number OR a list of numbers without
			// decimals.

			bool lSecondsHasPeriodB = false,
				lSecondsHasTimeSepB = false,
				lSecondsHasNumbersB = false ;

			// Give some initial space.
			StringBuilder lNewStr = new StringBuilder(40) ;
			// permit numbers, a decimal and a TimeSeparator. Chop everything
			// when it hits another char.
			for (int i=0; i<pStr.Length; i++) {
				// Only digits, '.' and the first separator character are kept, and scanning stops
				// at the first other character. "2:30 PM" becomes "2:30", and PM was already
				// detected above.
				char lCh = pStr[i] ;
				if (lCh >= '0' && lCh <= '9') {
					lNewStr.Append(lCh) ;
					lSecondsHasNumbersB = true ;
				}
				else if (lCh == '.') {
					if (lTimeSepB == true) {
						if (lSecondsHasPeriodB == true) {
							// A second period is rejected only in decimal mode. When '.' is the
							// separator, any number of periods pass through here.
							throw new ArgumentException("Illegal format. There are multiple periods in " + Text + ".") ;
						}
					}
					lNewStr.Append(lCh) ;
					lSecondsHasPeriodB = true ;
				} // if
				else if (lCh == lTimeSep) {
					lNewStr.Append(lCh) ;
					lSecondsHasTimeSepB = true ;
				} // else if
				else 
					break; 
			} // if
			pStr = lNewStr.ToString() ;
			// Empty is what it is
			if (lSecondsHasNumbersB == false)
				return "";

			if (lTimeSepB == true) {
				// Mixing a decimal point and a separator, as in "1.5:30", has no single meaning,
				// so it is rejected.
				if (lSecondsHasPeriodB == true) {
					if (lSecondsHasTimeSepB)
						throw new ArgumentException("Illegal format. Contains both a period and time separator in " + Text + ".") ;
				}
			}
			// and a period decimal point. We need to make sure that there's not 
			// multiple decimal points.

			int lHour = 0, lMinute = 0, lSecond = 0 ;			
			if (lTimeSepB == true && lSecondsHasPeriodB == true) {
				// Decimal input such as "1.5" is split into hours, minutes and seconds by
				// ConvertDecimalToHMS instead of by separators.
				CommonFunctions.ConvertDecimalToHMS(Convert.ToDecimal(pStr), out lHour, out lMinute, out lSecond) ;
			} // if
			else {
				// Separators are filled in only for three or more digits with no separator typed.
				// "930" becomes "9:30" and "93045" becomes "9:30:45". "11" stays as an hour count
				// of 11.
				if (pUseAutoFillB && pStr.Length > 2 && lSecondsHasTimeSepB == false) {
					pStr = AutoFillInTimeSeparators(this.xDateTimeFormatInfo, pStr) ;
				}
				string[] lStrs = pStr.Split(new char [] {lTimeSep});
				// Hours have no upper bound here; values of 24 or more become days below. An
				// empty part, as in ":30" or "9:", makes Convert.ToInt32 throw a FormatException,
				// which CleanupTimeValue turns into an ArgumentException.
				lHour = Convert.ToInt32(lStrs[0]) ;
				if (lStrs.Length > 1) {
					lMinute = Convert.ToInt32(lStrs[1]) ;
					// Minutes and seconds must stay below 60. "9:75" is rejected rather than
					// carried into the hour.
					if (lMinute >= 60)
						throw new ArgumentException("Illegal time. Minutes must be within 0 to 59.") ;
				} // if
				if (lStrs.Length > 2) {
					lSecond = Convert.ToInt32(lStrs[2]) ;
					if (lSecond >= 60)
						throw new ArgumentException("Illegal time. Seconds must be within 0 to 59.") ;
				} // if
			} // else
				
			// PM adds 12 only below noon, so "2:15 PM" gives 14:15 and "14:15 PM" stays 14:15.
			// Without PM in 12-hour mode, 12 means midnight, so "12:15" gives 0:15. In military
			// time 12 is left alone.
			if (lIsPM && lHour < 12)
				lHour += 12 ;
			else if (lIsPM == false && IsMilitaryTime() == false && lHour == 12)
				lHour = 0 ;

			// Example: 27 hours gives 1 day and 3 hours. TimeSpanToString then shows 3:00 for a
			// time of day, because the day is dropped, and 27:00 for a duration.
			TimeSpan lTS = new TimeSpan( lHour/24, lHour % 24, lMinute, lSecond) ;
			return TimeSpanToString(lTS) ;
		} // GetCleanedUpTimeString
		/// <summary>
		/// Expands the TimeSpans and formats them for human reaction. 
		/// Tests the curret value of xTimeSpan is between the min and max ranges.
		/// </summary>
		/// <exception cref="ArgumentException">Date is outside of range</exception>
		public virtual void TestMinMaxRange() {
			bool lOutOfRangeB = false ;

			// Empty text is never out of range. Unparsable text reads as TimeSpan.MinValue, so it
			// fails a set minimum and passes a set maximum.
			if (this.xIsEmpty == false) {
				// TimeSpan.MinValue in xMinTime or xMaxTime means that limit is off.
				if (xMinTime != TimeSpan.MinValue && xTimeSpan < xMinTime) {
					lOutOfRangeB = true ;
				} // if 
				if (xMaxTime != TimeSpan.MinValue && xTimeSpan > xMaxTime) {
					lOutOfRangeB = true ;
				} 
			} // if

			if (lOutOfRangeB == true) {
				if (this.xErrorForeColor != Color.Empty)
					this.ForeColor = this.xErrorForeColor; 
				if (this.xErrorBackColor != Color.Empty)
					this.BackColor = this.xErrorBackColor ; 
				throw new ArgumentException("The time is out of range.") ;
			} // if
			else {
				// On a pass, the colors saved in OnLoad are restored. This clears any error colors
				// from an earlier failure.
				this.ForeColor = this.fSavedForeColor ;
				this.BackColor = this.fSavedBackColor ;
			}
		} // TestMinMaxRange 

		/// <summary>
		/// Converts a two or four digit time format without a time
		/// separator and turns it into a standard format with a time separator.
		/// 
		/// "11" becomes "11:00"
		/// "1100" becomes "11:00"
		/// 
		/// This can be overridden by culture specific time formats.
		/// </summary>
		/// <param name="pDateTimeFormatInfo"></param>
		/// <param name="pOriginalText"></param>
		/// <returns></returns>
		public static string AutoFillInTimeSeparators(System.Globalization.DateTimeFormatInfo pDateTimeFormatInfo, 
				string pOriginalText) {
			// assume an even text size and make two parts.
			string lPart1 = (pOriginalText.Length % 2 == 0) ? pOriginalText.Substring(0, 2) : pOriginalText.Substring(0,1) ;
			string lPart2 = pOriginalText.Substring(lPart1.Length, 2) ;
			string lPart3 = "" ;
			// Everything after the minutes becomes seconds regardless of length. "1234567" gives
			// "1:23:4567", which the seconds check in GetCleanedUpTimeString then rejects.
			int lLengthLeft = pOriginalText.Length - (lPart1.Length + lPart2.Length) ;
			if (lLengthLeft > 0) 
				lPart3 = pOriginalText.Substring(lPart1.Length + lPart2.Length, lLengthLeft) ;
			// Set it to the correct culture.
			// Fix up the text format.
			char lSep = pDateTimeFormatInfo.TimeSeparator[0];

			// Only the first character of TimeSeparator is used, the same character the parser
			// splits on.
			if (lPart3 == "")
				return lPart1 + lSep + lPart2 ;
			else 
				return lPart1 + lSep + lPart2 + lSep + lPart3 ;
		} // AutoFillInTimeSeparators 
		#endregion 

		

		/// <summary>
		/// Rounds up the time to the nearest time when the time is not 0 and
		/// xRoundUpMinutes is greater than 0.
		/// 
		/// Documentation reads the current property value to handle the 
		/// correct display of the sample.
		/// </summary>
		/// <include file='Documentation/TimeTextBox.xml' path='DTB/xRoundUpMinutes/HowItWorks/*' />
			/// <seealso cref="xRoundUpMinutes" />		
		public void ApplyRounding() {
			// Rounding runs only on non-empty, parsable text with xRoundUpMinutes above 0.
			// Otherwise the text is left untouched.
			if (this.xIsEmpty == false && this.xIsValidTimeB && fRoundUpMinutes > 0) {
				// Round off the minutes.
				long lSeconds = this.xTotalSeconds ;
				long lIncrement = fRoundUpMinutes * 60 ;
				// Rounding is always upward. Example: with 15 minutes, 1:07:30 is 4050 seconds;
				// 4050 % 900 = 450, so it becomes 4500 seconds, which is 1:15:00. An exact
				// multiple such as 1:15:00 stays unchanged.
				long lMod = lSeconds % lIncrement;
				if (lMod != 0) { 
					// xTotalSeconds drops fractional seconds before rounding. The result may lie
					// past xMaxTime, since the range is not checked again here.
					this.xTotalSeconds = lSeconds + (lIncrement - lMod) ;
				} // if
			} // if
		} // ApplyRounding
		#region server control caching
		/// <summary>
		/// Renders the control taking care of absolute divs.
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(System.Web.UI.HtmlTextWriter writer) {
			bool lDivB = false ;
			// "position:absolute" is matched in any case and with or without spaces.
			if (this.xAutoAbsPositionModeB && this.xTrueBrowser.xDIVSupportsAbsolutePositioningB) {
				// search for the element that has the style to find the div name.
				string lStyle = this.Attributes["style"] ;
				if (lStyle != null && lStyle.ToLower().Replace(" ", "").IndexOf(@"position:absolute") > -1) {
					// must enclose the element into an absolute container.
					lDivB= true ;
					writer.Write("<span style='" + lStyle + "'>") ;
					// The style moves to the span, so the text box and its child buttons are
					// positioned as one unit.
					this.Attributes.Remove("style");
				} // if
			} // if

			// uses this not the base to support design mode props.
			base.Render(writer);
			// To support nested controls.
			this.RenderChildren(writer) ;

			if (lDivB)
				writer.Write("</span>") ;

		} // Render 
		/// <summary>
		/// Restores the Text of the control from the view state.
		/// </summary>
		/// <param name="pSavedState"></param>
		protected override void LoadViewState(object pSavedState) {
			object[] lState = (object[]) pSavedState ;

			// Only slot 0 (the text) is read. This must stay in step with SaveViewState.
			if (lState[0] != null)
				base.Text = (string) lState[0] ;
		} // LoadViewState
	
		/// <summary>
		/// Saves the Text of the control into the view state.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState() {
			object[] lState = new object[1] ;
			// Only the text is kept. base.SaveViewState is not called, so other view-state values
			// of the base TextBox are not carried across postbacks.
			lState[0] = this.Text ;
			return lState ;
		} // SaveViewState

		#endregion
		/// <summary>
		/// Called only by the designer to allow TrueBrowser and other objects
		/// to have enough info during design time to render themselves.
		/// </summary>
		/// <exclude />
		public void RenderAtDesignTime() {
			try {
				// The flag is cleared in finally, so a failure during the design-time pass cannot
				// leave later runtime calls in design mode.
				fInDesignModeB = true ;
				this.CreateChildControls() ;
				this.OnPreRender(EventArgs.Empty) ;
			} finally {
				fInDesignModeB = false ;
			}
		} // RenderAtDesignTime 
	} // BaseTimeTextBox
}
