using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using GarlaNia.ObviVia;
namespace GarlaNia.CS_MenuControls
{

  /// <summary>
  /// Holds one command for a CS_Menu.
  /// </summary>
  public class MenuCommandItem
  {
    #region Public Properties

		/// <summary>
		/// Zero is the default, so an item created without an ID keeps command ID 0 and it is not
		/// written into the markup.
		/// </summary>
		[Category( "Appearance"),
		Description( "The command ID."),
		DefaultValue( (Int16) 0)]
    public Int16 xCommandID
    {
      get { return fCommandID; }
      set { fCommandID = value;}
    }

    [DefaultValue( "")]
    [Description( "The command label.")]
    [Category( "Appearance")]
    public string xCommandLabel
    {
      get { return fCommandLabel; }
      // Trim is called on the incoming value, so assigning null throws a NullReferenceException.
      set { fCommandLabel = value.Trim();}
    }

		[Category( "Appearance"),
		Description( "The keystroke for the command."),
		DefaultValue( "")]
    public string xCommandKey
    {
      get { return fCommandKey; }
      // The key is trimmed so that a blank value compares equal to "" in GetCommandKeys and counts
      // as no keystroke.
      set { fCommandKey = value.Trim();}
    }

    [DefaultValue( "")]
		[Description( "The client side javascript to invoke when the command is selected.")]
		[Category( "Appearance")]
    public string xOnClickScript
    {
      get { return fOnClickScript; }
      // Double quotes become single quotes, so a script holding a double-quoted string can be
      // embedded in a double-quoted attribute; "alert(\"x\")" is stored as "alert('x')".
      set { fOnClickScript = value.Trim().Replace("\"", "'");}
    }

    [Description( "Determines if this is a real command that runs a script or simply just documentation of keystrokes."),
    DefaultValue( false),
    Category( "Appearance")]
    public bool xHintCommandB
    {
      get { return fHintCommandB; }
      set { fHintCommandB = value;}
    }

    #endregion
    #region fields

    protected Int16 fCommandID = 0;
    protected string fCommandLabel = "";
    protected string fCommandKey = "";
    protected string fOnClickScript = "";
    protected bool fHintCommandB = false;

    #endregion

    #region Constructors
    /// <summary>
    /// Default constructor sets no properties atall. needed for
    /// serialization
    /// </summary>
    public MenuCommandItem()
      : base ()
    {	}

    /// <summary>
    /// Create MenuCommandItem with values to set
    /// </summary>
    /// <param name="pCommandID">Command ID</param>
    /// <param name="pCommandLabel">Command text</param>
    /// <param name="pCommandKey">Command keystroke</param>
    /// <param name="pOnClickScript">Command script</param>
    /// <param name="pHintCommandB">When true, the command only documents a keystroke</param>
    public MenuCommandItem(
      Int16 pCommandID,
      String pCommandLabel,
      string pCommandKey,
      string pOnClickScript,
      bool pHintCommandB
      ) : base ()
		{
      // Assignment goes through the setters, so trimming and quote replacement also apply here,
      // and a null string throws.
      xCommandID = pCommandID;
      xCommandLabel = pCommandLabel;
      xCommandKey = pCommandKey;
      xOnClickScript = pOnClickScript;
      xHintCommandB = pHintCommandB;
    }
#endregion

    #region Public Methods
    /// <summary>
    /// Returns the legal command keystroke for this instance in the given browser.
    /// Within each word, letters after the first are converted to lowercase.
    /// </summary>
    /// <param name="pTrueBrowser">Identifies the browser</param>
    /// <returns>The keystroke, or '' when none is usable in this environment.
    /// Hint commands return the keystroke as entered.
    /// </returns>
    public virtual string GetCommandKeys (TrueBrowser pTrueBrowser)
    {
      string sKey = fCommandKey;
      // Hint commands keep the keystroke as entered
      if (!this.xHintCommandB && sKey != "")
      {
        // A browser-specific lookup can yield an empty string, and the method then returns ""
        // rather than the raw key.
        sKey = CommonFunctions.GetFirstLegalCommandKey(fCommandKey, pTrueBrowser);
        if (sKey.Length > 0)
        {
          // Have proper start case for the characters: Ctrl-N
          bool bFirst = true;
          string sNewLabel = "";
          foreach (char c in sKey)
          {
            if (bFirst)
              sNewLabel += c;
            else
              sNewLabel += Char.ToLower(c);
            // A letter turns the flag off and any other character turns it on, so each run of
            // letters keeps its first letter; "CTRL+SHIFT+N" becomes "Ctrl+Shift+N".
            bFirst = !Char.IsLetter(c);
          }

          return sNewLabel;

        } else
          sKey = "";
      }
      return sKey;
    }
    #endregion

  }
}
