using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Reflection;
using System.Collections;
using System.Configuration;
using System.Text;
using GarlaNia.RegisterScriptsClasses;
using System.Web;
using System.IO;
using System.Drawing;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// CommonFunctions provides important static functions that are used by
  /// all controls.
  /// </summary>
  public class CommonFunctions
  {
    /// <summary>
    /// Converts the passed Color object to an HTML attribute
    /// value.  It converts Color.LightGray to "LightGrey" because of the differences
    /// among web browsers in how they recognize the same named color.
    /// </summary>
    /// <param name="pColor">The color to derive the value from.</param>
    /// <returns>String</returns>
    public static string GetWebColor(Color pColor)
    {
      if (pColor.IsEmpty)
        return "";
      else
      {
        if (pColor == Color.LightGray)
          return "LightGrey";
        else
        {
          if (pColor.IsNamedColor)
            return pColor.Name;
          else
            return "#" + pColor.Name.ToUpper().Substring(2, 6);
        }           
      }
    }

    protected static Hashtable fTrueBrowsers = new Hashtable();
    /// <summary>
    /// GetTrueBrowser instantiate the TrueBrowser object which describes the browser 
    /// including populating all of its properties.  It will look in a Hashtable cache
    /// first, based on the HTTP_USER_AGENT
    /// </summary>
    /// <param name="pPage">If you have a Page object, pass it here.  Otherwise pass Null</param>
    /// <returns>TrueBrowser</returns>
    public static TrueBrowser GetTrueBrowser(Page pPage)
    {
      TrueBrowser vTrueBrowser = null;

      // if HttpContext.Current is null, this must be being called from a Windows Forms
      // application like what VS.NET does.  Just return a blank TrueBrowser. 
      // Don't get any TrueBrowser properties - you don't need them which is why
      // its called from VS.NET.
      if ( HttpContext.Current == null )
        return new TrueBrowser();

      if (pPage == null)
        pPage = (System.Web.UI.Page) HttpContext.Current.Handler;

      // pPage can be Null only if its not being accessed from a Web Page, like
      // with the Panel Designer.  TrueBrowser is just not needed for that.
      if (pPage == null)
        return new TrueBrowser();

      string vUserAgent = pPage.Request.ServerVariables["HTTP_USER_AGENT"];
      if (vUserAgent != null && vUserAgent.Length > 5)
        vUserAgent = vUserAgent.ToLower();
      else
        vUserAgent = "blank/1.0";
        

      // First look in the cache.
      vTrueBrowser = (TrueBrowser) fTrueBrowsers[vUserAgent];
      if (vTrueBrowser == null)
      {
        // Cache it with a lock
        lock (fTrueBrowsers)
        {
          vTrueBrowser = (TrueBrowser) fTrueBrowsers[vUserAgent];
          if (vTrueBrowser == null)
          {
            vTrueBrowser = new TrueBrowser(pPage.Request);
            fTrueBrowsers.Add(vUserAgent, vTrueBrowser);
          }
        }
      }
      return vTrueBrowser;
    }

 
		// CONTROLS THAT WORK WITH ONLY ONE DATE

    /// <summary>
    /// NormalizeDate() is called by a Server Control that has a single date, and
    /// needs to convert a Date object to a DateTime object. It can convert several
    /// object types to a DateTime object, and uses the DateTimeFormatInfo to convert 
    /// a string representation of the date.
    /// </summary>
    /// <param name="pDate"></param>
    /// <param name="pDateTimeFormatInfo"></param>
    /// <returns></returns>
    public static System.DateTime NormalizeDate(object pDate, DateTimeFormatInfo pDateTimeFormatInfo)
    {
      DateTime vDate = System.DateTime.MinValue;
      if (pDate != null)
      {
        if (pDate is System.DateTime)
        {
          vDate = (DateTime) pDate;
        }
        else if (pDate is String)
        {
          string vDateAsString = ((string) pDate).Trim();
          if (vDateAsString != "")
          {
            // convert it to a date object 

            // This conversion version is for string. Why is this overload different?
            // Because you can set your date server control's DateFormat to a 
            // culture or country different than where you live.  You need to use
            // its values.  This will be the same culture as the server anyway.
            // because the default value is DateTimeFormatInfo.CurrentInfo, which 
            // relies on the current culture from CultureInfo.  What I use as default in 
            // my constructor.

            try
            {
              
              vDate = System.Convert.ToDateTime(pDate, pDateTimeFormatInfo);
            }
            catch (Exception)
            {}

          }
        }

				// If there is a need to support additional date object types, then
				// add the code that converts to a DateTime object as an else-if
				// statement above.
      }
      return vDate;
    }
		// END CONTROLS THAT WORK WITH ONLY ONE DATE

    // CONTROLS THAT WORK WITH ONLY ONE TIME

    /// <summary>
    /// NormalizeTime() is called by a Server Control that has a single time, and
    /// needs to convert a object to a DateTime object. It can convert several
    /// object types to a DateTime object, and uses the DateTimeFormatInfo to convert 
    /// a string representation of the time.  The date portion of the DateTime object
    /// is set to today.
    /// </summary>
    /// <param name="pTime"></param>
    /// <param name="pDateTimeFormatInfo"></param>
    /// <returns></returns>
    public static System.DateTime NormalizeTime(object pTime, DateTimeFormatInfo pDateTimeFormatInfo)
    {
      DateTime vTime = System.DateTime.MinValue;
      if (pTime != null)
      {
        if (pTime is System.DateTime)
        {
          vTime = (DateTime) pTime;
        }
        else if (pTime is System.TimeSpan)
        {
          vTime = System.DateTime.Today;
          vTime = new DateTime(vTime.Year, vTime.Month, vTime.Day, 
            ((TimeSpan) pTime).Hours, ((TimeSpan) pTime).Minutes, 
            ((TimeSpan) pTime).Seconds);
        }
        else if (pTime is double)
        {
          vTime = System.DateTime.Today;
          double vValue = (double) pTime;
          int vHours;
          int vMinutes;
          int vSeconds;
          ConvertDecimalToHMS(System.Convert.ToDecimal(vValue), out vHours, 
            out vMinutes, out vSeconds);
          vTime = new DateTime(vTime.Year, vTime.Month, vTime.Day, vHours, 
            vMinutes, vSeconds);
        }
        else if (pTime is decimal)
        {
          vTime = System.DateTime.Today;
          decimal vValue = (decimal) pTime;
          int vHours;
          int vMinutes;
          int vSeconds;
          ConvertDecimalToHMS(vValue, out vHours, 
            out vMinutes, out vSeconds);
          vTime = new DateTime(vTime.Year, vTime.Month, vTime.Day, vHours, 
            vMinutes, vSeconds);
        }
        else if (pTime is String)
        {
          string vTimeAsString = ((string) pTime).Trim();
          if (vTimeAsString != "")
          {
            // convert it to a date object 
            // Only the time portion is needed

            // This conversion version is for string. Why is this overload different?
            // Because you can set your date server control's DateFormat to a 
            // culture or country different than where you live.  You need to use
            // its values.  This will be the same culture as the server anyway.
            // because the default value is DateTimeFormatInfo.CurrentInfo, which 
            // relies on the current culture from CultureInfo.  What I use as default in 
            // my constructor.

            try
            {
              vTime = System.Convert.ToDateTime(pTime, pDateTimeFormatInfo);
            }
            catch (Exception)
            {}

          }
        }
				// If there is a need to support additional date object types, then
				// add the code that converts to a DateTime object as an else-if
				// statement above.


      }
      return vTime;
    }

    /// <summary>
    /// This takes a Decimal value and converts it to hours, minutes and seconds.
    /// Its based in NormalizeTime() above.
    /// </summary>
    /// <param name="pDecimal"></param>
    /// <param name="pHours"></param>
    /// <param name="pMinutes"></param>
    /// <param name="pSeconds"></param>
    public static void ConvertDecimalToHMS(decimal pDecimal, out int pHours, out int pMinutes, out int pSeconds)
    {
      pHours = System.Convert.ToInt32(Decimal.Truncate(pDecimal));
      decimal vSeconds = (pDecimal - pHours) * 3600;
      int vTotalSeconds = System.Convert.ToInt32(Decimal.Truncate(vSeconds));
      pMinutes = vTotalSeconds / 60;
      pSeconds = vTotalSeconds % 60;
    }

    // END CONTROLS THAT WORK WITH ONLY ONE TIME


    // TIMESPAN
    /// <summary>
    /// ConvertStringToDuration converts a string value to a TimeSpan object. The format
    /// can be decimal or like 4:22:01.  If editing a format value, the format can 
    /// have Days in it, 4:22:01:33, or have a decimal in it 10:22:01.3433.  
    /// </summary>
    /// <param name="pTime"></param>
    /// <param name="pDTFI"></param>
    /// <returns></returns>
    public static TimeSpan ConvertStringToDuration(string pTime, DateTimeFormatInfo pDTFI)
    {
      string vTime = pTime.Trim();
      if (vTime.Length == 0)
        return System.TimeSpan.MinValue;
      int vDays = 0, vHours = 0, vMinutes = 0, vSeconds = 0;

      // A decimal point is decimal hours only where there is no time separator; 10:22:01.3433
      // has fractional seconds.
      if (vTime.IndexOf(".") > -1 && vTime.IndexOf(pDTFI.TimeSeparator[0]) == -1)
        ConvertDecimalToHMS(System.Convert.ToDecimal(vTime), out vHours, out vMinutes, out vSeconds);
      else
      {
        string[] vParts = vTime.Split(pDTFI.TimeSeparator[0]);
        // Four parts lead with days: 4:22:01:33.
        if (vParts.Length > 3)
        {
          vDays = System.Convert.ToInt32(vParts[0]);
          vParts = new string[] { vParts[1], vParts[2], vParts[3] };
        }

        if (vParts.Length > 0)
          if (vParts[0].Length > 0)
          {
            vHours = System.Convert.ToInt32(vParts[0]);
            if (vHours < 0)
              throw new ArgumentException("Hours must be 0 or a positive number.");
          }
        if (vParts.Length > 1)
          if (vParts[1].Length > 0)
          {
            vMinutes = System.Convert.ToInt32(vParts[1]);
            if (vMinutes < 0 || vMinutes > 59)
              throw new ArgumentException("Minutes must be 0 to 59");
          }
        if (vParts.Length > 2)
          if (vParts[2].Length > 0)
          {
            vSeconds = System.Convert.ToInt32(Decimal.Truncate(System.Convert.ToDecimal(vParts[2], CultureInfo.InvariantCulture)));
            if (vSeconds < 0 || vSeconds > 59)
              throw new ArgumentException("Seconds must be 0 to 59");
          }
      }

      vDays += vHours / 24;
      vHours = vHours % 24;

      return new System.TimeSpan(vDays, vHours, vMinutes, vSeconds);
    }
    // END TIMESPAN


    // CACHING
    private static string fSiteRoot = null;
    /// <summary>
    /// Contains a site root, or the empty string "".
    /// It looks for a pdp:SiteRoot value in the web.config if the first time its
    /// accessed.  If not found, it assigns "".  It caches this value. 
    /// To manually set the cache, assign to xSiteRoot.
    /// </summary>
    public static string xSiteRoot
    {
      get
      {
        if (fSiteRoot == null)
        {
          string vSiteRoot = System.Configuration.ConfigurationSettings.AppSettings["PDP_SiteRoot"];
          if (vSiteRoot != null)
            CommonFunctions.xSiteRoot = vSiteRoot;
          else
            fSiteRoot = "";
        }
        return fSiteRoot;
      }
      set
      {
        if (value.EndsWith("/"))
          fSiteRoot = value.Substring(0, value.Length - 1);
        else
          fSiteRoot = value;
      }
    }

    private static string fAppearancePath = null;
    /// <summary>
    /// Contains a Virtual Path to an appearance folder, or the empty string "".
    /// It looks for a pdp:AppearancePath value in the web.config if the first time its
    /// accessed.  If not found, it assigns "".  
    /// To manually set the cache, assign to xAppearancePath.
    /// </summary>
    public static string xAppearancePath
    {
      get
      {
        if (fAppearancePath == null)
        {
          string vFolderOnly = System.Configuration.ConfigurationSettings.AppSettings["PDP_AppearanceVirtualPath"];
          if (vFolderOnly != null)
          {
            CommonFunctions.xAppearancePath = ApplyAppPath(vFolderOnly);
          }
          else
            fAppearancePath = "";
        }
        return fAppearancePath;
      }
      set
      {
        if (value.EndsWith("/"))
          fAppearancePath = value.Substring(0, value.Length - 1);
        else
          fAppearancePath = value;
      }
    }
    
    // utility functions
    private const string cDefaultAppearancesPath = "/aspnet_client/obvivia/appearance/";
    /// <summary>
    /// ConvertUrlWithSiteRoot() checks to see if an Url should have a Site Root added,
    /// if the Site Root was found in the web.config setting PDP_SiteRoot.
    /// </summary>
    /// <param name="pUrl">The URL string to be converted.</param>
    /// <returns>string - the converted URL.  Only if it starts with "/"
    /// and there is a xSiteRoot., that is where it will change the URL. Otherwise
    /// it returns the original URL.</returns>
    public static string ConvertUrlWithSiteRoot(string pUrl)
    {
			bool vStartsWithSlash = pUrl.StartsWith("/");
			// The product's own folder is named in lower case; any other URL keeps its case.
			if (pUrl.ToLower().StartsWith("/aspnet_client"))
				pUrl = pUrl.ToLower();

			// First, check for the aspnet_client standard location. This improves
			// the performance, by avoiding any file look ups
			if (vStartsWithSlash && ! pUrl.StartsWith("/aspnet_client"))
			{
				// starts with "/" and is not an aspnet_client print, so it needs a site root
				return xSiteRoot + pUrl;
			}

			// if its found either in a standard or custom appearance folder,
			// convert it to the custom folder.
			//------------------------------------------------------------
			if (xAppearancePath != "" && pUrl.StartsWith(cDefaultAppearancesPath))
			{
				// starts with PDP's appearances folder, and a custom path is set, 
				// so use the custom path instead.
				return xAppearancePath + pUrl.Substring(cDefaultAppearancesPath.Length-1, pUrl.Length - cDefaultAppearancesPath.Length +1);
			}
			//------------------------------------------------------------

			return pUrl;
			
    }

    public static void SetupBrowser(System.Web.UI.WebControls.WebControl pThisControl, 
      TrueBrowser pTrueBrowser)
    {
      // IF browser doesn't support getElementById or document.all
      // then this is Netscape 4.78 and we need to inject a formname
      // so it knows who is calling it
      if (pTrueBrowser.xSupportsGetElementByIdB == false && 
        pTrueBrowser.xSupportsDocument_AllB == false &&
        ! pThisControl.Page.IsClientScriptBlockRegistered("NS4FormName") )
      {
        // Now walk thru the current object to find the owning <form>
        Control vOwnerControl = pThisControl;
        string vFormName = "";
        while (vOwnerControl != null && vFormName == "")
        {
          if (vOwnerControl is System.Web.UI.HtmlControls.HtmlForm)
            vFormName = vOwnerControl.ClientID;
          else
            vOwnerControl = vOwnerControl.Parent;
        }

        RegisterScripts.RegisterClientScriptBlock(pThisControl.Page, "NS4FormName", 
          "<script language=JavaScript>\n<!--\n  " + 
          "gPDP_FormName = '" + vFormName + "';\n // -->\n</script>", false, 1);
      }
    }

    /// <summary>
    /// AddCustomAttributes() is a function called by the Server Control to add an attribute
    /// to the HTML tag at design time.
    /// If an arraylist is passed, when the page isn't being rendered, AddCustomAttributes() will build
    /// a JavaScript command to write. Otherwise, it places the attribute directly into
    /// the control's Attributes collection for rendering.
    /// </summary>
    /// <param name="pControl">The control that owns the attribute call</param>
    /// <param name="pAttributes">The array holding the JavaScript commands. If Null, then pControl.Attributes is accessed</param>
    /// <param name="pAttributeName">The Attribute name</param>
    /// <param name="pAttributeValue">The Attribute value</param>
    public static void AddCustomAttribute(WebControl pControl, ArrayList pAttributes, String pAttributeName, String pAttributeValue)
    {
      if (pAttributes == null)
      {
        if (pControl is ITrueBrowser && ((ITrueBrowser) pControl).xTrueBrowser.xSafariB)
          pAttributeName = pAttributeName.Replace("_", "");

        pControl.Attributes[pAttributeName] = pAttributeValue;
      }
      else
      {
        string vAttrString = "var " + pControl.ClientID + "_" + pAttributeName
          + "='" +  pAttributeValue.Replace("'", @"\'")+ "';";
        pAttributes.Add(vAttrString);
      }
    }

    /// <summary>
    /// WriteCustomAttributes renders the given JavaScript to the HTML page.
    /// </summary>
    /// <param name="pControl">The control that owns the attribute call. Passed in 
    /// support of get the Page object, and the unique ID for the <script> section.</param>
    /// <param name="pAttributes">The array holding the JavaScript commands. If Null, then 
    /// nothing is rendered.</param>
    public static void WriteCustomAttributes(WebControl pControl, ArrayList pAttributes)
    {
      if (pAttributes != null)
      {
        // RichWebControlBase class has an OnPreRender that triggers this to output
        // all of the attributes gathered during DesignTime. They need be output in
        // their own set of script tags.
        StringBuilder vAttributes = new StringBuilder(5000);
        vAttributes.Append("<script language=JavaScript>\r<!--\r");
        int vLineCounter=0;
        foreach(string vCmd in pAttributes)
        {
          vAttributes.Append(vCmd);
          if (vLineCounter == 5)
          {
            // make it easier to read the HTML
            vAttributes.Append("\r");
            vLineCounter = 0;
          }
          else vLineCounter++;
        }

        vAttributes.Append("\r // -->\r</script>");
        RegisterScripts.RegisterClientScriptBlock(pControl.Page, "Attributes" + pControl.ClientID, vAttributes.ToString(), false, 2);
      }
    }

    /// <summary>
    /// FindID() looks for a control with a given ID (case insensitive) and returns its client-side ID.  
    /// It looks in the immediate container object and then works 
    /// it way up making that containing object the next object to
    /// search in.
    /// </summary>
    /// <param name="pControl">Start of the Search</param>
    /// <param name="pID">Searching for a control with an ID that matches.</param>
    /// <returns>string - if there is a matching ID. Otherwise returns the empty string.</returns>
    public static string FindID(Control pControl, string pID)
    {
      string vID = "";
      if (pID != "")
      {
        Control vLocatedControl = FindControlByID(pControl, pID);
        if (vLocatedControl != null)
          vID = vLocatedControl.ClientID;
      }
      return vID;
    }

    /// <summary>
    /// FindControlByID() looks for a control with a given ID (case insensitive) and returns it.  
    /// It looks in the immediate Nameing container object and then works 
    /// it way up making that containing object the next object to
    /// search in.
    /// </summary>
    /// <remarks>
    /// If an uplevel search occurs, at least 2 DataGrid controls may need to be passed
    /// through without hitting a match. This is a limitation of the system, since
    /// an InputControl inside a DataGrid control should only reference a peer InputControl.
    /// </remarks>
    /// <param name="pControl">Starting point for the search</param>
    /// <param name="pID">ID of the control we are looking for.</param>
    /// <returns></returns>
    public static Control FindControlByID(Control pControl, string pID)
    {
      Control vFoundControl = null;
      if (pID != "")
      {
        Control vSearchInControlContainer = pControl.NamingContainer;
        while (vFoundControl == null && vSearchInControlContainer != null)
        {
          Control vSearchControl = vSearchInControlContainer.FindControl(pID);
          if (vSearchControl != null)
            vFoundControl = vSearchControl;
          else
          {
            vSearchInControlContainer = vSearchInControlContainer.Parent;
            if (vSearchInControlContainer != null)
              vSearchInControlContainer = vSearchInControlContainer.NamingContainer;
          }
        }
      }
      return vFoundControl;
    }

    /// <summary>
    /// SetupMonthArrays() is called by TextBoxDate to ensure the Javascript arrays
    /// are declared for custom culture settings.
    /// </summary>
    /// <param name="pPage"></param>
    /// <param name="pDateTimeFormatInfo"></param>
    public static void SetupMonthArrays(Page pPage, DateTimeFormatInfo pDateTimeFormatInfo)
    {
      if (! RegisterScripts.IsClientScriptBlockRegistered(pPage, "PDP_Months"))
      {
        StringBuilder vScriptString = new StringBuilder(2000);
        vScriptString.Append("var PDP_Months = new Array(");
        for (int i = 0; i < 12; i++)
        {
          vScriptString.Append("'" + pDateTimeFormatInfo.MonthNames[i] + "'");
          if (i != 11)
            vScriptString.Append(", ");
        }
        vScriptString.Append(");\n");

        vScriptString.Append("var PDP_AbbrevMonths = new Array(");
        for (int i = 0; i < 12; i++)
        {
          vScriptString.Append("'" + pDateTimeFormatInfo.AbbreviatedMonthNames[i] + "'");
          if (i != 11)
            vScriptString.Append(", ");
        }
        vScriptString.Append(");\n");
        RegisterScripts.RegisterClientScriptBlock(pPage, "PDP_Months", 
          vScriptString.ToString(), true, 100);
      }
    }

    /// <summary>
    /// SetupWeekDayArrays() is called by TextBoxDate to ensure the Javascript arrays
    /// are declared for custom culture settings.
    /// </summary>
    /// <param name="pPage"></param>
    /// <param name="pDateTimeFormatInfo"></param>
    public static void SetupWeekDayArrays(Page pPage, DateTimeFormatInfo pDateTimeFormatInfo)
    {
      if (! RegisterScripts.IsClientScriptBlockRegistered(pPage, "PDP_DaysOfWeek"))
      {
        StringBuilder vScriptString = new StringBuilder(2000);
        vScriptString.Append("var PDP_DaysOfWeek = new Array(");
        for (int i = 0; i < 7; i++)
        {
          vScriptString.Append("'" + pDateTimeFormatInfo.DayNames[i] + "'");
          if (i != 6)
            vScriptString.Append(", ");
        }
        vScriptString.Append(");\n");

        vScriptString.Append("var PDP_AbbrevDaysOfWeek = new Array(");
        for (int i = 0; i < 7; i++)      
        {
          vScriptString.Append("'" + pDateTimeFormatInfo.AbbreviatedDayNames[i] + "'");
          if (i != 6)
            vScriptString.Append(", ");
        }
        vScriptString.Append(");\n");
        RegisterScripts.RegisterClientScriptBlock(pPage, "PDP_DaysOfWeek", 
          vScriptString.ToString(), true, 100);
      }
    }

    /// <summary>
    /// GetFirstLegalCommandKey() finds and returns the first command key value in the Command
    /// Keys string that is legal.  This tests to see if its a single character, or if its
    /// in pTrueBrowser.xOnKeyDownExtendedKeys
    /// </summary>
    /// <param name="pCommandKeys"></param>
    /// <param name="pTrueBrowser"></param>
    /// <returns></returns>
    public static string GetFirstLegalCommandKey(string pCommandKeys, TrueBrowser pTrueBrowser)
    {
			if (pCommandKeys != "")
			{
				// I've split the string apart by spaces; so I can easily test 
				// each key string
				string[] vKeys = pCommandKeys.Split(' ');
			
				for (int vLoop1 = 0; vLoop1 < vKeys.Length; vLoop1++)
				{
					// Convert the Key String to something that's easy to use in JScript.
					bool vIsCtrlB;
					bool vIsShiftB;
					string vKeyStringParsed = ParseKeyString(vKeys[vLoop1], out vIsCtrlB, out vIsShiftB);

					switch (vKeyStringParsed)
					{
						case "SPACE":
							return vKeys[vLoop1];
						default: 
							if (vKeyStringParsed.Length == 1 || pTrueBrowser.xOnKeyDownExtendedKeys.IndexOf(vKeyStringParsed) != -1)
								return vKeys[vLoop1];
						break;
					}
				}
			}
    	return "";

    }

    /// <summary>
    /// AddCommandKeys() converts the xCommandKeys string containing words like "LEFT" and "UP"
    /// into a string of commands that JavaScript can process reliably.
    /// </summary>
    /// <param name="pAttributeText"></param>
    /// <param name="pCommandKeys"></param>
    /// <param name="pCommandId"></param>
    /// <param name="pTrueBrowser"></param>
    public static void AddCommandKeys(StringBuilder pAttributeText, string pCommandKeys, short pCommandId, TrueBrowser pTrueBrowser)
    {
      if (pCommandKeys != "")
      {
				// I've split the string apart by spaces; so I can easily test 
				// each key string
				string[] vKeys = pCommandKeys.Split(' ');
			
				for (int vLoop1 = 0; vLoop1 < vKeys.Length; vLoop1++)
				{

					// Convert the Key String to something that's easy to use in JScript.
					bool vIsCtrlB = false;
					bool vIsShiftB = false;
					string vKeyStringParsed = ParseKeyString(vKeys[vLoop1], out vIsCtrlB, out vIsShiftB);
					string vJSKeyNum = "";

					if (vKeyStringParsed.Length == 1)
					{
						vJSKeyNum = vKeyStringParsed;
					}
					else if (vKeyStringParsed == "SPACE")
					{
						// Special case a SPACE, since the original string is parsed as a space
						// delimited string. It just won't work otherwise.
						vJSKeyNum = " ";
					}
					else if (pTrueBrowser.xOnKeyDownExtendedKeys.IndexOf(vKeyStringParsed) != -1)
					{
						switch (vKeyStringParsed)
						{
								// convert to a "#" number.  Its a different number than
								// the window.event.keyCode value
							case "ENTER":
								vJSKeyNum = "#13";
								break;
							case "ESC":
								vJSKeyNum = "#27";
								break;
							case "PAGEUP":
								vJSKeyNum = "#33";
								break;
							case "PAGEDOWN":
								vJSKeyNum = "#34";
								break;
							case "HOME":
								vJSKeyNum = "#36";
								break;
							case "END":
								vJSKeyNum = "#35";
								break;
							case "LEFT":
								vJSKeyNum = "#37";
								break;
							case "UP":
								vJSKeyNum = "#38";
								break;
							case "RIGHT":
								vJSKeyNum = "#39";
								break;
							case "DOWN":
								vJSKeyNum = "#40";
								break;
							case "DELETE":
								vJSKeyNum = "#46";
								break;
						}

						if (vKeyStringParsed[0] == 'F')
						{
							// F-keys need the F1 number added to it
							int vNumber = System.Convert.ToInt16(vKeyStringParsed.Substring(1, vKeyStringParsed.Length - 1));
							vJSKeyNum = "#" + System.Convert.ToString(vNumber + 112 - 1);
						}
					}

					if (vJSKeyNum != "")
					{
						if (vIsCtrlB)
							vJSKeyNum += "C";
						if (vIsShiftB)
							vJSKeyNum += "S";
						pAttributeText.Append("{");
						pAttributeText.Append(vJSKeyNum + "|" + pCommandId.ToString());
						pAttributeText.Append("}");
					}
				}
			}
    }

    /// <summary>
    /// Parses a key string as passed from the property set.
    /// The pKeyString can contain the extra option modifiers "CTRL+" and "SHIFT+".
    /// It assumes the names "SPACE" etc. are in key and returns it as "SPACE".
    /// </summary>
    /// <param name="pKeyString"></param>
    /// <param name="pIsCtrlB">True if the CTRL option was found on the key</param>
    /// <param name="pIsShiftB">True if the SHIFT option was found on the key</param>
    /// <returns></returns>
    protected static string ParseKeyString(string pKeyString, out bool pIsCtrlB, out bool pIsShiftB)
    {
      string vKeyString = "";
      pIsCtrlB = false;
      pIsShiftB = false;

      string[] vKeys = pKeyString.Split('+');
      for (int vLoop1 = 0; vLoop1 < vKeys.Length; vLoop1++)
      {
        // NEW keywords go here
        switch (vKeys[vLoop1])
        {
          case "CTRL":
            pIsCtrlB = true;
            break;
          case "SHIFT":
            pIsShiftB = true;
            break;
          default:
            if (vKeyString == "")
              vKeyString = vKeys[vLoop1];
            break;
        }
      }
      if (vKeyString == "")
        vKeyString = "+"; // safe fallback

      return vKeyString;
    }

    public static string PrepLongDatePattern(DateTimeFormatInfo pDateTimeFormatInfo)
    {
      // There is no single character pattern character for DayOfWeeks
      // so use "ww". Remove dddd and replace with ww
      string vLongDate = pDateTimeFormatInfo.LongDatePattern;
      vLongDate = vLongDate.Replace("dddd", "ww");
      vLongDate = vLongDate.Replace("ddd", "ww");
      if (vLongDate.IndexOf("MMMM") == -1)
        vLongDate = vLongDate.Replace("MMM", "MMMM");
      return vLongDate;
    }

    public static string ValidateImageUrl(string pImageUrl, TrueBrowser pTrueBrowser)
    {
			if (pTrueBrowser.xSupportsPNGImagesB)
				return pImageUrl;

      if (pImageUrl.ToLower().EndsWith(".png"))
      {
        // only the later Windows IE web browsers support PNG.
        return "";
      }
			else
				return pImageUrl;
    }

    public static string GetPressedImageUrl(string pImageUrl)
    {
      string vPressedImageUrl = "";
      // Check to see if a pressed version also exists.
      try {
        string vAbsFilePath = HttpContext.Current.Server.MapPath(pImageUrl);
        string vBaseName = Path.GetFileNameWithoutExtension(vAbsFilePath);
        // Only the file name takes "Pressed", not a folder that contains the same name.
        vAbsFilePath = Path.Combine(Path.GetDirectoryName(vAbsFilePath), vBaseName + "Pressed" + Path.GetExtension(vAbsFilePath));

        if (File.Exists(vAbsFilePath))
          vPressedImageUrl = pImageUrl.Insert(pImageUrl.LastIndexOf(vBaseName) + vBaseName.Length, "Pressed");
      }
      catch (Exception) {}
      return vPressedImageUrl;
    }

    /// <summary>
    /// SetupButtonPress() is required by both the button add-on control and the date selector control.
    /// It handles a multistate mouse down/up button effect for ListButton and TableButton controls.
    /// <remarks>
    /// The mouse up/down effect only occurs on controls that don't use the BUTTONONLY AddOnType.
    /// The rules for detecting the change are:
    ///  if pImageUrl = "" then only change the cssClass
    ///  else change pImageUrl
    ///     But if the new url isn't found, then only change the cssClass.
    /// 
    /// </remarks>
    /// </summary>
    /// <param name="pAttributes">Control Attributes object which is having the event attributes attached.</param>
    /// <param name="pClientImageID">Client ID of the <img> tag that displays the visual image to change
    /// when a button is pressed down</param>
    /// <param name="pCSSClass">CSS Class when the button is up</param>
    /// <param name="pPressedCSSClass">CSS Class when the button is down</param>
    /// <param name="pImageUrl">Image Url when the button is up -- can be "" if you want no change to the Image</param>
    public static void SetupButtonPress(AttributeCollection pAttributes, string pClientImageID, string pCSSClass, 
      string pPressedCSSClass, string pImageUrl)
    {
      string vPressedImageUrl = "";
      if (pImageUrl != "")
      {
        pImageUrl = ConvertUrlWithSiteRoot(pImageUrl);
        vPressedImageUrl = GetPressedImageUrl(pImageUrl);
      }
      

      if (pPressedCSSClass != "" && pPressedCSSClass != pCSSClass || vPressedImageUrl != "")
      {
        // pPressedCSSClass != "" means its not the BUTTONONLY addon
        // don't need image support
        // This is not a perfect way to check for BUTTONONLY - if 
        // css class changed, then it is good.  That's enough.

        string vDownCmd = "JavaScript: ButtonEffect(this, '" +
          pPressedCSSClass + "', '" + pClientImageID + "', '" + vPressedImageUrl + "');"; 
        string vUpCmd = "JavaScript: ButtonEffect(this, '" +
          pCSSClass + "', '" + pClientImageID + "', '" + pImageUrl + "');"; 
      
        pAttributes["onmousedown"] = vDownCmd;
        pAttributes["onmouseup"] = vUpCmd;
        pAttributes["onmouseout"] = vUpCmd;  // if user presses, then moves off page with mouse pressed, this
                                              // will handle it.
      }

    }

    public static void RegisterScriptFile(Page pPage, string pFileName, string pRegisterKey)
    {
      if (! RegisterScripts.IsClientScriptBlockRegistered(pPage, pRegisterKey))
      {
        string vString = GetScriptFileRegString(pFileName);
        RegisterScripts.RegisterClientScriptBlock(pPage, pRegisterKey, vString);
      }
    }

    public static string GetScriptFileRegString(string pFileName)
    {
      string vPDPPath = System.Configuration.ConfigurationSettings.AppSettings["PDP_ScriptVirtualPath"];
      string vFullPath = "";
      if (vPDPPath == null)
      {
        // next, find the attribute in the AssemblyInfo.cs
        Object[] vScriptFilePath = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GarlaNia.ObviVia.ScriptFilePathAttribute), false);
        if (vScriptFilePath.Length > 0)
        {
          vFullPath = "/aspnet_client" + ((ScriptFilePathAttribute)vScriptFilePath[0]).fPath + pFileName;
        }
        else 
          throw new ApplicationException("Forgot to assign the ScriptFilePathAttribute to the AssemblyInfo file.");
      }
      else 
      {
        // found the key
        vPDPPath = vPDPPath.Trim();
        if (vPDPPath == "" || vPDPPath.EndsWith("/"))
          vFullPath = vPDPPath + pFileName;
        else
          vFullPath = vPDPPath + "/" + pFileName;
        vFullPath = ApplyAppPath(vFullPath);
      }
      return "<script language='JavaScript' src='" + vFullPath + "' ></script>\n";
    }

		/// <summary>
		/// For use by controls to register the Globals so that any global JS function
		/// can access. This will fail if not in an App directory that's hosting ASP.NET.
		///
		/// </summary>
		/// <param name="pPage"></param>
    public static void RegisterGlobalScriptFile(Page pPage)
    {
			RegisterScriptFile(pPage, "PDP_Globals.js", "PDP_Globals");
    }

    /// <summary>
    /// ApplyAppPath() replaces string "~" with the ASP.NET application path.
    /// </summary>
    /// <param name="pURL"></param>
    /// <returns></returns>
    public static string ApplyAppPath(string pURL)
    {
      if (pURL.StartsWith("~"))
      {
        string vAppPath = HttpContext.Current.Request.ApplicationPath;
        if (vAppPath == "/")
          vAppPath = "";
        return pURL.Replace("~", vAppPath);
      }
      else
        return pURL;
    }

  }

}
