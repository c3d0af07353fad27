using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using GarlaNia.LicensingEngine;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// TimeOfDayTextBox supports the Time of Day component of DateTime.
  /// <para>Use xDateTime to get or set the value. Assign xDateTextBoxControlID
  /// to a DateTextBox to combine its date with this time.</para>
  /// <para>For more information, see <a href="../dnp_implementtexttime.html" target="_blank">DropDown Calendar - How-To - Implement TimeOfDayTextBox and DurationTextBox</a>.</para>
  /// </summary>
  [ToolboxData("<{0}:TimeOfDayTextBox runat=server></{0}:TimeOfDayTextBox>")]
  public class TimeOfDayTextBox : BaseTimeTextBox
  {
    #region xDateTime
    /// <summary>
    /// Identifies the date.
    /// When assigned, its value is formatted by DateTimeToString.
    /// When read, the Text is converted to a DateTime, returning that.
    /// When the text is empty, it returns DateTime.MinValue. 
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    [MergableProperty(false)]
    [Category("Data")]
    [Description("The date that you are editing.")]
    public virtual System.DateTime xDateTime
    {
      // Any text that fails to parse reads as DateTime.MinValue, the same as empty text, so
      // callers cannot tell the two apart.
      get
      {
        try
        {
          if (Text != "")
            return this.StringToDateTime(Text);
          else
            return System.DateTime.MinValue;
        }
        catch (Exception)
        {
          return System.DateTime.MinValue;
        }
      }
      set
      {
        try 
        {
          // DateTime.MinValue is the empty marker: assigning it clears Text and leaves the linked
          // DateTextBox untouched.
          if (value != DateTime.MinValue) 
          {
            Text = this.DateTimeToString(value);
            DateTextBox boDTB = this.GetDateTextBox();
            if (boDTB != null)
            {
              // The full value, date included, is pushed into the linked DateTextBox so both boxes
              // describe one DateTime.
              boDTB.xDate = value;
            }
          } else {
            Text = "";
          }
        }
        catch (Exception)
        {
          // A formatting or date-box failure clears the text instead of leaving a partial value.
          Text = "";
        }
      }
    }
    #endregion
    #region xDateTextBoxControlID
    private string fDateTextBoxControlID = ""; // exposed serialized
    /// <summary>
    /// The DateTextBox that provides the date portion of the control.
    /// </summary>
    [Category("Behavior"), DefaultValue("")]
    [MergableProperty(false)]
    [Editor(typeof(DateTextBoxTypeEditor), typeof(UITypeEditor))]
    [Description("Links to DateTextBox control that contains the date portion of a DateTime structure.")]
    public virtual string xDateTextBoxControlID
    {
      get { return fDateTextBoxControlID; }
      set
      {
        fDateTextBoxControlID = value;
      }
    }
    #endregion
    #region Implementation
    /// <summary>
    /// Locates the DateTextBox control using the ID provided in xDateTextBoxControlID.
    /// </summary>
    /// <returns>The DateTextBox or NULL</returns>
    public virtual DateTextBox GetDateTextBox()
    {
      // Lookup is skipped in design mode, so a linked date box is never combined there.
      if (xDateTextBoxControlID != "" && !fInDesignModeB)
      {
        Control objC = CommonFunctions.FindControlByID(this, xDateTextBoxControlID);
        if (objC != null && objC is DateTextBox)
          return ((DateTextBox)objC);
      }
      return null;
    }

    // DateTime -> String 
    /// <summary>
    /// Called to format a DateTime into a string.  It respects xShowSeconds.
    /// </summary>
    /// <param name="pDateTime">The value</param>
    /// <returns>The formatted value</returns>
    public virtual string DateTimeToString(DateTime pDateTime)
    {
      // NonZero uses the long pattern only when seconds are present; 10:30:00 shows the short form
      // and 10:30:15 shows seconds.
      if (xShowSeconds == ShowSeconds.Yes || (xShowSeconds == ShowSeconds.NonZero && pDateTime.Second != 0))
        return pDateTime.ToString(xDateTimeFormatInfo.LongTimePattern, xDateTimeFormatInfo);
      else
        return pDateTime.ToString(xDateTimeFormatInfo.ShortTimePattern, xDateTimeFormatInfo);
    }

    // String  -> DateTime

    // Returns the date and time portions of pText in a DateTime sturcture. 
    // If TimeOfDay control is bound to DateTextBox, then the result is based on the combined 
    // information of both controls. If TimeOfDay is bound to a DateTextBox that has
    // a problem, then it returns DateTime.MinValue.
    /// <summary>
    /// Called to convert DateTime string.  It's aware of xShowSeconds.
    /// It includes the date value if xDateTextBoxControlID points to a DateTextBox control.
    /// </summary>
    /// <param name="pText">The text</param>
    /// <returns>The DateTime value</returns>
    public virtual System.DateTime StringToDateTime(string pText)
    {
      DateTextBox boDateControl = this.GetDateTextBox();      
      // Parsing happens before the date check, so unparseable text throws even when the linked
      // date box is empty.
      System.DateTime dtTimeOfDay = System.Convert.ToDateTime(pText, xDateTimeFormatInfo);

      if (boDateControl != null)
      {
        // An invalid or empty linked date returns MinValue, which callers treat as no value.
        if (! boDateControl.xIsValidDateB || boDateControl.xIsEmpty)
          return DateTime.MinValue;
        DateTime dtDate = boDateControl.xDate;
        // Milliseconds are dropped; only year, month and day come from the date box and hour,
        // minute and second from this text.
        return new DateTime(dtDate.Year, dtDate.Month, dtDate.Day,
                             dtTimeOfDay.Hour, dtTimeOfDay.Minute, dtTimeOfDay.Second);
      } else {
        return dtTimeOfDay;
      }
    }

    protected override string GetKeyFilters()
    {
      // Adds the upper-cased AM and PM designators to the allowed keys, for example " AMPM".
      return base.GetKeyFilters() + " " + xDateTimeFormatInfo.AMDesignator.ToUpper() + xDateTimeFormatInfo.PMDesignator.ToUpper();
    }
    protected override void CleanupMinMax()
    {
      // 23:59:59 is the last time in a day; an unset or larger maximum is clamped to it.
      TimeSpan MAXTIME = new TimeSpan(0, 23, 59, 59, 0);
      if (xMaxTime == TimeSpan.MinValue || xMaxTime > MAXTIME)
        xMaxTime = MAXTIME; // set to the max time in 24 hour days
    }
    protected override int GetMaxLength()
    {
      // The length is the pattern length plus room for digits or designators the pattern may
      // render wider. For "h:mm tt" it is 7, plus 1 for single-digit hours.
      int vnMaxLength = 0;
      if (xShowSeconds == ShowSeconds.No)
        vnMaxLength = fDateTimeFormatInfo.ShortTimePattern.Length;
      else
      {
        string vsPattern = fDateTimeFormatInfo.LongTimePattern;
        vnMaxLength = vsPattern.Length;
        // One extra character is added when the long pattern has a single "s".
        if (vsPattern.IndexOf("ss") == -1)
          vnMaxLength += 1;
      }
      // Make sure the hours/minutes don't have a O
      if (fDateTimeFormatInfo.ShortTimePattern.IndexOf("HH") == -1 && fDateTimeFormatInfo.ShortTimePattern.IndexOf("hh") == -1)
        vnMaxLength += 1;
      if (fDateTimeFormatInfo.ShortTimePattern.IndexOf("mm") == -1) // if false then assume that it includes a 0
        vnMaxLength += 1;
      if (fDateTimeFormatInfo.ShortTimePattern.IndexOf("tt") == -1)
        vnMaxLength += 1;
      int vnCharMax = System.Math.Max(fDateTimeFormatInfo.AMDesignator.Length, fDateTimeFormatInfo.PMDesignator.Length);
      // The "tt" slot holds two characters; longer designators add the difference.
      if (vnCharMax > 2)
        vnMaxLength += vnCharMax - 2;
      return vnMaxLength;
    }
    /// <summary>
    /// Forces a 12-hour pattern by replacing 24-hour "H" with "h".
    /// </summary>
    protected override string GetShortTimePattern()
    {
      // 12 hour clock pattern
      return xDateTimeFormatInfo.ShortTimePattern.Replace("H", "h");
    }
    protected override string GetLongTimePattern()
    {
      // 12 hour clock pattern
      return xDateTimeFormatInfo.LongTimePattern.Replace("H", "h");
    }
    protected override bool IsMilitaryTime()
    {
      // The culture's long pattern decides whether a 24-hour clock is used.
      return xDateTimeFormatInfo.LongTimePattern.IndexOf("H") > -1;
    }
    protected override bool IsTimeOfDay()
    {
      return true;
    }
    protected override string GetDateTextBoxClientID()
    {
      DateTextBox boDateControl = this.GetDateTextBox();
      if (boDateControl != null)
        return boDateControl.ClientID;
      else
        return "";
    }
    protected override string GetDateTextBoxUniqueID()
    {
      DateTextBox boDateControl = this.GetDateTextBox();
      if (boDateControl != null)
        return boDateControl.UniqueID;
      else
        return "";
    }
    protected override void SetupControlAttributes(ArrayList pCustomAttributes)
    {
      base.SetupControlAttributes(pCustomAttributes);
      // The date box is sent by ClientID or UniqueID to match the browser setting; it is empty
      // when there is no link.
      CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "DTBId", (fTrueBrowser.fUseClientIDB ? this.GetDateTextBoxClientID() : this.GetDateTextBoxUniqueID()));
    }
    #endregion
  }
}
