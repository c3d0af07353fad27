/*
 * Holds the design-time settings for the calendar's header buttons, command names and keys, and
 * footer Today and Special buttons, as properties of one partial class, each backed by its own
 * field. Getters return the field as stored. Setters normalize on the way in: strings are trimmed,
 * key lists are also upper-cased, the Close and Help horizontal placements turn Surround into
 * Right, and the jump size rejects values below one. The attributes feed the property grid:
 * Category groups entries, DefaultValue marks the value treated as unchanged, and
 * NotifyParentProperty(true) passes edits up to an owning property. Setters only assign; none of
 * them renders or raises events.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing.Design;

namespace GarlaNia.ObviVia {
   public partial class CS_Calendar : GarlaNia.PopupBaseClasses.PopupBasePanel, IPostBackEventHandler
   {
      /// <summary>
      /// DefaultValueAttribute does not set the property. It only tells the designer which value to
      /// leave out of markup and what Reset restores, so the backing field must start at
      /// NextToMonth for the two to agree.
      /// </summary>
      [
      Category("Header"),
      Description("Positions the Jump Back and Jump Forward Buttons in the header relative to the month and year label, either above, below or on the same row."),
      DefaultValue( HeaderButtonVertPlacement.NextToMonth),
      NotifyParentProperty(true)
      ]
      public HeaderButtonVertPlacement xJumpButtonVertPlacement {
         get {return fJumpButtonVertPlacement;}
         // Stored as given with no mapping, unlike the Close and Help horizontal placements, so
         // any HeaderButtonVertPlacement value is kept, including an int cast to the enum.
         set {fJumpButtonVertPlacement = value;}
      }

      [
      Category("Header"),
      Description("Adds and positions the Close/Cancel Button to the header."),
      DefaultValue(HeaderButtonHorzPlacement.None),
      NotifyParentProperty(true)
      ]
      public HeaderButtonHorzPlacement xCloseButtonHorzPlacement {
         get { return fCloseButtonHorzPlacement; }
         set {
            // Surround is not kept for this single button. Assigning Surround stores Right, so
            // reading the property straight after setting Surround returns Right. Every other
            // value, None included, is stored unchanged.
            if (value == HeaderButtonHorzPlacement.Surround) 
               fCloseButtonHorzPlacement = HeaderButtonHorzPlacement.Right;
            else
               fCloseButtonHorzPlacement = value; 
         }

      }

      /// <summary>
      /// This property defaults to AboveMonth, while the jump buttons default to NextToMonth. When
      /// changing either, keep the DefaultValue and the field's starting value equal.
      /// </summary>
      [
      Category("Header"),
      Description("Positions the Close Button in the header relative to the month and year label, either above, below or on the same row."),
      DefaultValue( HeaderButtonVertPlacement.AboveMonth),
      NotifyParentProperty(true)
      ]
      public HeaderButtonVertPlacement xCloseButtonVertPlacement {
         get {return fCloseButtonVertPlacement;}
         set {fCloseButtonVertPlacement = value;}
      }

      [
      Category("Header"),
      Description("Adds and positions the Help Button to the header."),
      DefaultValue(HeaderButtonHorzPlacement.None),
      NotifyParentProperty(true)
      ]
      public HeaderButtonHorzPlacement xHelpButtonHorzPlacement {
         get { return fHelpButtonHorzPlacement; }
         set {
            // Same mapping as the Close placement: Surround collapses to Right. A designer that
            // assigns Surround reads back Right, and because Right differs from the None default,
            // Right is what gets written to markup.
            if (value == HeaderButtonHorzPlacement.Surround) 
               fHelpButtonHorzPlacement = HeaderButtonHorzPlacement.Right;
            else
               fHelpButtonHorzPlacement = value; 
         }

      }

      [
      Category("Header"),
      Description("Positions the Help Button in the header relative to the month and year label, either above, below or on the same row."),
      DefaultValue( HeaderButtonVertPlacement.AboveMonth),
      NotifyParentProperty(true)
      ]
      public HeaderButtonVertPlacement xHelpButtonVertPlacement {
         get {return fHelpButtonVertPlacement;}
         set {fHelpButtonVertPlacement = value;}
      }

      /// <summary>
      /// The default is cast to short because DefaultValueAttribute compares its stored object with
      /// the property value through Equals, and a boxed int 12 never equals a boxed short 12.
      /// </summary>
      [
      Category("Commands"),
      Description("The number of months moved when the Jump Forward and Jump Back commands are used."),
      DefaultValue( (short) 12),
      NotifyParentProperty(true)
      ]
      public short xJumpBy {
         get { return fJumpBy; }
         set {
            // Zero and negatives are rejected before assignment, so a failed set leaves the
            // previous jump size in place. Because the type is short, accepted values run from 1
            // to 32767. Example: setting 6 stores 6, and setting 0 throws ArgumentException with
            // the field unchanged.
            if (value <= 0)
               throw new ArgumentException("Cannot pass 0 or a negative value to xJumpBy.");
            fJumpBy = value; 
         }

      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Previous and Next Month Buttons in the header. "),
      DefaultValue("CSCIncrementalButtons"),
      NotifyParentProperty(true)
      ]
      public string xIncrementalButtonCSSClass {
         get { return fIncrementalButtonCSSClass; }
         // Each string setter in this file calls Trim on the incoming value, so null is not
         // accepted and throws NullReferenceException before the field changes. Only outer white
         // space goes: " CSCMyButtons " is stored as "CSCMyButtons", and inner spaces are kept, so
         // "A B" still holds two class names.
         set { fIncrementalButtonCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Jump Back and Jump Forward Buttons in the header."),
      DefaultValue("CSCJumpButtons"),
      NotifyParentProperty(true)
      ]
      public string xJumpButtonCSSClass {
         get { return fJumpButtonCSSClass; }
         set { fJumpButtonCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Close Button in the header."),
      DefaultValue("CSCCloseButton"),
      NotifyParentProperty(true)
      ]
      public string xCloseButtonCSSClass {
         get { return fCloseButtonCSSClass; }
         set { fCloseButtonCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Help Button in the header."),
      DefaultValue("CSCHelpButton"),
      NotifyParentProperty(true)
      ]
      public string xHelpButtonCSSClass {
         get { return fHelpButtonCSSClass; }
         set { fHelpButtonCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Previous and Next Month Buttons in the header when the mouse is down on it."),
      DefaultValue("CSCIncrementalButtonsPressed"),
      NotifyParentProperty(true)
      ]
      public string xIncrementalButtonPressedCSSClass {
         // The pressed-state class is a separate string from the normal class, and the setter does
         // not combine the two, so each must hold a complete class name of its own.
         get { return fIncrementalButtonPressedCSSClass; }
         set { fIncrementalButtonPressedCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Jump Back and Forward Buttons in the header when the mouse is down on it."),
      DefaultValue("CSCJumpButtonsPressed"),
      NotifyParentProperty(true)
      ]
      public string xJumpButtonPressedCSSClass {
         get { return fJumpButtonPressedCSSClass; }
         set { fJumpButtonPressedCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Close Button in the header when the mouse is down on it."),
      DefaultValue("CSCCloseButtonPressed"),
      NotifyParentProperty(true)
      ]
      public string xCloseButtonPressedCSSClass {
         get { return fCloseButtonPressedCSSClass; }
         set { fCloseButtonPressedCSSClass = value.Trim(); }
      }

      [
      Category("Header"),
      Description("A Cascading Style Sheet name that is applied to the Help Button in the header when the mouse is down on it."),
      DefaultValue("CSCHelpButtonPressed"),
      NotifyParentProperty(true)
      ]
      public string xHelpButtonPressedCSSClass {
         get { return fHelpButtonPressedCSSClass; }
         set { fHelpButtonPressedCSSClass = value.Trim(); }
      }

      [
      Category("Commands"),
      Description("The name for the Previous Month command. It replaces the token {0} in xPrevMonthButtonText and xPrevMonthButtonToolTip."),
      DefaultValue("Previous Month"),
      NotifyParentProperty(true)
      ]
      public string xPrevMonthCommandName {
         // Trimmed like the other names. Because the description says this text replaces {0} in
         // the button text and tooltip, padding typed here would otherwise appear inside those
         // strings.
         get { return fPrevMonthCommandName; }
         set { fPrevMonthCommandName = value.Trim(); }
      }

      [
      Category("Commands"),
      Description("The name for the Next Month command. It replaces the token {0} in xNextMonthButtonText and xNextMonthButtonToolTip."),
      DefaultValue("Next Month"),
      NotifyParentProperty(true)
      ]
      public string xNextMonthCommandName {
         get { return fNextMonthCommandName; }
         set { fNextMonthCommandName = value.Trim(); }
      }

      [
      Category("Commands"),
      Description("The name for the Jump Back command. It replaces the token {0} in xJumpBackButtonText and xJumpBackButtonToolTip."),
      DefaultValue("Back {1} months"),
      NotifyParentProperty(true)
      ]
      public string xJumpBackCommandName {
         // This default carries a {1} placeholder, not {0}. The setter does no formatting and
         // stores the placeholder as plain text, to be filled wherever the name is formatted.
         get { return fJumpBackCommandName; }
         set { fJumpBackCommandName = value.Trim(); }
      }

      [
      Category("Commands"),
      Description("The name for the Jump Forward command. It replaces the token {0} in xJumpForwardButtonText and xJumpForwardButtonToolTip."),
      DefaultValue("Forward {1} months"),
      NotifyParentProperty(true)
      ]
      public string xJumpForwardCommandName {
         get { return fJumpForwardCommandName; }
         // Same as the Jump Back name: the default's {1} placeholder is stored untouched, and Trim
         // only strips outer white space around it.
         set { fJumpForwardCommandName = value.Trim(); }
      }

      [
      Category("Commands"),
      Description("The name for the Close command. It replaces the token {0} in xCloseButtonText and xCloseButtonToolTip."),
      DefaultValue("Close"),
      NotifyParentProperty(true)
      ]
      public string xCloseCommandName {
         get { return fCloseCommandName; }
         // Example: with the default tooltip "{0} without applying the selection", the name
         // "Close" yields "Close without applying the selection".
         set { fCloseCommandName = value.Trim(); }
      }

      [
      Category("Commands"),
      Description("The name for the Help command. It replaces the token {0} in xHelpButtonText and xHelpButtonToolTip."),
      DefaultValue("Help"),
      NotifyParentProperty(true)
      ]
      public string xHelpCommandName {
         get { return fHelpCommandName; }
         // Trimmed on set, so " Help " and "Help" store the same name and give the same
         // substituted tooltip, "Help - show commands" with the default tooltip.
         set { fHelpCommandName = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The text shown for the Previous Month Button. xPrevMonthCommandName will replace the token {0}."),
      DefaultValue("&lt;"),
      NotifyParentProperty(true)
      ]
      public string xPrevMonthButtonText {
         // The default is the HTML entity text "&lt;", not the character itself. The setter
         // neither encodes nor decodes, so text assigned here is kept exactly as typed apart from
         // trimming.
         get { return fPrevMonthButtonText; }
         set { fPrevMonthButtonText = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The text shown for the Next Month Button. xNextMonthCommandName will replace the token {0}."),
      DefaultValue("&gt;"),
      NotifyParentProperty(true)
      ]
      public string xNextMonthButtonText {
         get { return fNextMonthButtonText; }
         set { fNextMonthButtonText = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The text shown for the Jump Back Button. xJumpBackCommandName will replace the token {0}."),
      DefaultValue("&lt;&lt;"),
      NotifyParentProperty(true)
      ]
      public string xJumpBackButtonText {
         get { return fJumpBackButtonText; }
         // Defaults are doubled entities, so the jump buttons read as two arrows, next to the
         // single-entity Previous and Next defaults. The setter stores the text as typed after
         // trimming.
         set { fJumpBackButtonText = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The text shown for the Jump Forward Button. xJumpForwardCommandName will replace the token {0}."),
      DefaultValue("&gt;&gt;"),
      NotifyParentProperty(true)
      ]

      public string xJumpForwardButtonText {
         get { return fJumpForwardButtonText; }
         set { fJumpForwardButtonText = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The text shown for the Close Button. xCloseCommandName will replace the token {0}."),
      DefaultValue("[x]"),
      NotifyParentProperty(true)
      ]
      public string xCloseButtonText {
         get { return fCloseButtonText; }
         // The default "[x]" holds no {0} token, so changing xCloseCommandName leaves this text
         // unchanged unless a token is added here.
         set { fCloseButtonText = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The text shown for the Help Button. xHelpCommandName will replace the token {0}."),
      DefaultValue("?"),
      NotifyParentProperty(true)
      ]

      public string xHelpButtonText {
         get { return fHelpButtonText; }
         // The default "?" also holds no token, so the command name does not reach this text
         // unless {0} is written into it.
         set { fHelpButtonText = value.Trim(); }
      }

      [
      Category("Header"),
      Description("The horizontal alignment for text within the header cell containing the month and year."),
      DefaultValue(HorizontalAlign.Center),
      NotifyParentProperty(true)
      ]
      public HorizontalAlign xMonthYearHorizontalAlign {
         // Stored as given. The value is the Web Forms HorizontalAlign enum, so NotSet is also
         // accepted.
         get {return fMonthYearHorizontalAlign;}
         set {fMonthYearHorizontalAlign = value;}
      }

      [
      Category("Header"),
      Description("The vertical alignment for text within a cell of the Header."),
      DefaultValue(VerticalAlign.Middle),
      NotifyParentProperty(true)
      ]
      public VerticalAlign xHeaderVerticalAlign {
         // Stored unchanged, and also from the Web Forms enum, so VerticalAlign.NotSet is accepted
         // alongside Middle.
         get {return fHeaderVerticalAlign;}
         set {fHeaderVerticalAlign = value;}
      }

      [
      Category("Header"),
      Description("Determines a minimum height of the Header table. Use strings compatible with the Unit structure."),
      DefaultValue(""),
      NotifyParentProperty(true)
      ]
      public string xHeaderRowHeight {
         get {return fHeaderRowHeight;}
         // The setter does not parse with Unit, so a malformed string such as "abc" is accepted
         // here, and the empty default is kept as an empty string.
         set {fHeaderRowHeight = value.Trim();}
      }

      [
      Category("Header"),
      Description("Determines a minimum width of cells that contain Buttons in the header. Use strings compatible with the Unit structure."),
      DefaultValue("10px"),
      NotifyParentProperty(true)
      ]
      public string xHeaderButtonCellWidth {
         get {return fHeaderButtonCellWidth;}
         // Kept as text like "10px", with no conversion to Unit on set. Parsing, and any failure
         // from it, happens wherever the string is read.
         set {fHeaderButtonCellWidth = value.Trim();}
      }

      [
      Category("Header"),
      Description("Determines the width between paired Buttons: Previous and Next Month, Jump Back and Forward. Use strings compatible with the Unit structure."),
      DefaultValue("5px"),
      NotifyParentProperty(true)
      ]
      public string xHeaderButtonPairGap {
         get {return fHeaderButtonPairGap;}
         // Same handling as the cell width: the trimmed string, such as "5px", is stored without
         // validation.
         set {fHeaderButtonPairGap = value.Trim();}
      }

      [
      Category("Header"),
      Description("Determines the width between the left or right edge of the table and the nearest Button object to it. Use strings compatible with the Unit structure."),
      DefaultValue("3px"),
      NotifyParentProperty(true)
      ]
      public string xHeaderButtonInset {
         get {return fHeaderButtonInset;}
         // Trimmed and stored unparsed. " 3px " becomes "3px", while "3 px" keeps its inner space
         // because Trim only removes outer white space.
         set {fHeaderButtonInset = value.Trim();}
      }

      [
      Category("Header"),
      Description("A tool tip for the Previous Month Button. xPrevMonthCommandName will replace the token {0}."),
      DefaultValue("{0}"),
      NotifyParentProperty(true)
      ]
      public string xPrevMonthButtonToolTip {
         get { return fPrevMonthButtonToolTip; }
         // With the default "{0}", the whole tooltip is the command name. For example, with
         // "Previous Month" as the name, the tip reads "Previous Month".
         set { fPrevMonthButtonToolTip = value.Trim();}
      }

      [
      Category("Header"),
      Description("A tool tip for the Next Month Button. xNextMonthCommandName will replace the token {0}."),
      DefaultValue("{0}"),
      NotifyParentProperty(true)
      ]
      public string xNextMonthButtonToolTip {
         get { return fNextMonthButtonToolTip; }
         set { fNextMonthButtonToolTip = value.Trim();}
      }

      [
      Category("Header"),
      Description("A tool tip for the Jump Back Button. xJumpBackCommandName will replace the token {0}."),
      DefaultValue("{0}"),
      NotifyParentProperty(true)
      ]
      public string xJumpBackButtonToolTip {
         get { return fJumpBackButtonToolTip; }
         // Also "{0}" by default, so with the stock name the tip shows the name's {1} placeholder
         // text until that placeholder is filled.
         set { fJumpBackButtonToolTip = value.Trim();}
      }

      [
      Category("Header"),
      Description("A tool tip for the Jump Forward Button. xJumpForwardCommandName will replace the token {0}."),
      DefaultValue("{0}"),
      NotifyParentProperty(true)
      ]

      public string xJumpForwardButtonToolTip {
         get { return fJumpForwardButtonToolTip; }
         set { fJumpForwardButtonToolTip = value.Trim();}
      }

      [
      Category("Header"),
      Description("A tool tip for the Close Button. xCloseCommandName will replace the token {0}."),
      DefaultValue("{0} without applying the selection"),
      NotifyParentProperty(true)
      ]
      public string xCloseButtonToolTip {
         get { return fCloseButtonToolTip; }
         // Unlike the month tooltips, the default adds words after the token, so a custom value
         // that omits {0} drops the command name from the tip.
         set { fCloseButtonToolTip = value.Trim();}
      }

      [
      Category("Header"),
      Description("A tool tip for the Help Button. xHelpCommandName will replace the token {0}."),
      DefaultValue("{0} - show commands"),
      NotifyParentProperty(true)
      ]

      public string xHelpButtonToolTip {
         get { return fHelpButtonToolTip; }
         // Example: with the default, the name "Help" gives "Help - show commands". Trim removes
         // only white space at the ends of the template.
         set { fHelpButtonToolTip = value.Trim();}
      }

      [
      Category("Header"),
      Description("A Url to an image for the Previous Month Button. Overrides xPrevMonthButtonText."),
      DefaultValue("/aspnet_client/ObviVia/Appearance/LeftCmdBlue.png"),
      NotifyParentProperty(true)
      ]
      public string xPrevMonthButtonImageUrl {
         get { return fPrevMonthButtonImageUrl; }
         // Image URLs are trimmed only and never checked for existence or form. Each default
         // starts with "/", so it resolves from the site root, not from the page's folder.
         set { fPrevMonthButtonImageUrl = value.Trim();}
      }

      [
      Category("Header"),
      Description("A Url to an image for the Next Month Button. Overrides xNextMonthButtonText."),
      DefaultValue("/aspnet_client/ObviVia/Appearance/RightCmdBlue.png"),
      NotifyParentProperty(true)
      ]
      public string xNextMonthButtonImageUrl {
         get { return fNextMonthButtonImageUrl; }
         set { fNextMonthButtonImageUrl = value.Trim();}
      }

      [
      Category("Header"),
      Description("A Url to an image for the Jump Back Button. Overrides xJumpBackButtonText."),
      DefaultValue("/aspnet_client/ObviVia/Appearance/LeftCmd2Blue.png"),
      NotifyParentProperty(true)
      ]
      public string xJumpBackButtonImageUrl {
         get { return fJumpBackButtonImageUrl; }
         set { fJumpBackButtonImageUrl = value.Trim();}
      }

      [
      Category("Header"),
      Description("A Url to an image for the Jump Forward Button. Overrides xJumpForwardButtonText."),
      DefaultValue("/aspnet_client/ObviVia/Appearance/RightCmd2Blue.png"),
      NotifyParentProperty(true)
      ]

      public string xJumpForwardButtonImageUrl {
         get { return fJumpForwardButtonImageUrl; }
         set { fJumpForwardButtonImageUrl = value.Trim();}
      }

      [
      Category("Header"),
      Description("A Url to an image for the Close Button. Overrides xCloseButtonText."),
      DefaultValue("/aspnet_client/ObviVia/Appearance/CloseCmd.gif"),
      NotifyParentProperty(true)
      ]
      public string xCloseButtonImageUrl {
         // Same trimming rule: a value made only of spaces becomes "", which differs from the
         // non-empty default and so is written to markup.
         get { return fCloseButtonImageUrl; }
         set { fCloseButtonImageUrl = value.Trim();}
      }

      [
      Category("Header"),
      Description("A Url to an image for the Help Button. Overrides xHelpButtonText."),
      DefaultValue("/aspnet_client/ObviVia/Appearance/HelpCmd.gif"),
      NotifyParentProperty(true)
      ]
      public string xHelpButtonImageUrl {
         get { return fHelpButtonImageUrl; }
         set { fHelpButtonImageUrl = value.Trim();}
      }

      [
      Category("Commands"),
      Description("One or more keystrokes that will invoke the Previous Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
      DefaultValue("PAGEDOWN"),
      NotifyParentProperty(true)
      ]
      public string xPrevMonthCommandKeys {
         get { return fPrevMonthCommandKeys; }
         // Trim keeps the inner separators, then ToUpper applies the current culture. Example: "
         // esc  f1 " becomes "ESC  F1", keeping the double inner space. Symbols such as "?" pass
         // through unchanged.
         set { fPrevMonthCommandKeys = value.Trim().ToUpper(); }
      }

      [
      Category("Commands"),
      Description("One or more keystrokes that will invoke the Next Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
      DefaultValue("PAGEUP"),
      NotifyParentProperty(true)
      ]
      public string xNextMonthCommandKeys {
         get { return fNextMonthCommandKeys; }
         // Upper-casing on set means "pageup" and "PAGEUP" store the same string, so lower-case
         // input is accepted for any of the listed key terms.
         set { fNextMonthCommandKeys = value.Trim().ToUpper(); }
      }

      [
      Category("Commands"),
      Description("One or more keystrokes that will invoke the Jump Back command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
      DefaultValue("END"),
      NotifyParentProperty(true)
      ]
      public string xJumpBackCommandKeys {
         get { return fJumpBackCommandKeys; }
         // Several keys may share one string, e.g. "end j" becomes "END J". Splitting on spaces is
         // left to whatever reads the string.
         set { fJumpBackCommandKeys = value.Trim().ToUpper(); }
      }

      [
      Category("Commands"),
      Description("One or more keystrokes that will invoke the Jump Forward command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
      DefaultValue("HOME"),
      NotifyParentProperty(true)
      ]

      public string xJumpForwardCommandKeys {
         get { return fJumpForwardCommandKeys; }
         set { fJumpForwardCommandKeys = value.Trim().ToUpper(); }
      }

      [
      Category("Commands"),
      Description("One or more keystrokes that will invoke the Close command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
      DefaultValue("ESC"),
      NotifyParentProperty(true)
      ]
      public string xCloseCommandKeys {
         get { return fCloseCommandKeys; }
         // The default "ESC" is already upper case, so assigning it stores it as is. Letters typed
         // in lower case are raised, so "q" is stored as "Q".
         set { fCloseCommandKeys = value.Trim().ToUpper(); }
      }

      [
      Category("Commands"),
      Description("One or more keystrokes that will invoke the Help command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
      DefaultValue("?"),
      NotifyParentProperty(true)
      ]
      public string xHelpCommandKeys {
         get { return fHelpCommandKeys; }
         // The default "?" is a symbol, so ToUpper leaves it alone. Adding a letter, as in "? h",
         // stores "? H".
         set { fHelpCommandKeys = value.Trim().ToUpper(); }
      }


      [
      Category("Footer"),
      Description("Adds and positions the Today Button is shown in the footer."),
      DefaultValue(FooterRowPlacement.None),
      NotifyParentProperty(true)
      ]
      public FooterRowPlacement xTodayButtonPlacement {
         // Stored as given, with none of the Surround-to-Right mapping used for header buttons, so
         // every FooterRowPlacement value, None included, is kept.
         get {return fTodayButtonPlacement;}
         set {fTodayButtonPlacement = value;}
      }

      [
      Category("Commands"),
      Description("The Name shown of the Today command. Used in the Context menu. It replaces the {0} token in xTodayButtonText and xTodayButtonToolTip. It appears on the Today date cell as a tooltip."),
      DefaultValue("Today"),
      NotifyParentProperty(true)
      ]
      public string xTodayCommandName {
         get { return fTodayCommandName; }
         // Trimmed on set. Per its description, this name also serves the context menu and the
         // Today cell's tooltip, so outer spaces would show in each of those places.
         set { fTodayCommandName = value.Trim(); }
      }

      [
      Category("Footer"),
      Description("The text shown of the Today Button. xTodayCommandName will replace the token {0}."),
      DefaultValue("&nbsp;{0}&nbsp;"),
      NotifyParentProperty(true)
      ]
      public string xTodayButtonText {
         get { return fTodayButtonText; }
         // Trim does not touch the "&nbsp;" entities because they are ordinary characters, not
         // white space. Example: " &nbsp;{0}&nbsp; " is stored as "&nbsp;{0}&nbsp;", so the
         // padding around the name survives.
         set { fTodayButtonText = value.Trim(); }
      }

      [
      Category("Footer"),
      Description("The Url to an image for the Today Button. Overrides xTodayButtonText."),
      DefaultValue(""),
      NotifyParentProperty(true)
      ]
      public string xTodayButtonImageUrl {
         get { return fTodayButtonImageUrl; }
         // The empty default is stored as "", and a value of only spaces also becomes "". Per the
         // description, a non-empty URL takes precedence over the text.
         set { fTodayButtonImageUrl = value.Trim(); }
      }

      [
      Category("Footer"),
      Description("The tooltip for the Today Button. xTodayCommandName will replace the token {0}."),
      DefaultValue("Select today's date"),
      NotifyParentProperty(true)
      ]
      public string xTodayButtonToolTip {
         get { return fTodayButtonToolTip; }
         // The default holds no {0}, so renaming xTodayCommandName leaves this tooltip unchanged
         // unless a token is added.
         set { fTodayButtonToolTip = value.Trim();}
      }

      [
      Category("Footer"),
      Description("Adds and positions the Special Button is shown in the footer."),
      DefaultValue(FooterRowPlacement.None),
      NotifyParentProperty(true)
      ]
      public FooterRowPlacement xSpecialButtonPlacement {
         get {return fSpecialButtonPlacement;}
         // Stored unchanged, like the Today placement. This setting has no text, image, tooltip or
         // command-name companion among these properties.
         set {fSpecialButtonPlacement = value;}
      }


   }

}
