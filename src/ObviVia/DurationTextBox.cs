using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using GarlaNia.LicensingEngine;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// DurationTextBox supports spans of time.  In .NET it is referred to as a TimeSpan structure.
  /// <para>xShowSeconds determines whether seconds are entered. xMaxTime limits the range of entry.</para>
  /// <para>For more information, see <a href="../dnp_implementtexttime.html" target="_blank">DropDown Calendar - How-To - Implement TimeOfDayTextBox and DurationTextBox</a>.</para>
  /// </summary>
  [ToolboxData("<{0}:DurationTextBox runat=server></{0}:DurationTextBox>")]
  public class DurationTextBox : BaseTimeTextBox
  {
    #region Implementation
    /// <summary>
    /// Hidden from the Properties window and not serialized.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string xNowCommandKeys
    {
      get
      {
        return base.xNowCommandKeys;
      }
      set
      {
        base.xNowCommandKeys = value;
      }
    }
    /// <summary>
    /// Hidden from the Properties window and not serialized.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string xNowCommandName
    {
      get
      {
        return base.xNowCommandName;
      }
      set
      {
        base.xNowCommandName = value;
      }
    }
    /// <summary>
    /// Length is "h:mm", plus ":ss" when seconds are shown, with the hours field sized to the
    /// largest hour count. For example, a 100-hour maximum with seconds gives 3+3+3 = 9.
    /// </summary>
    protected override int GetMaxLength()
    {
      int vnMaxLength = 0;
      if (xShowSeconds != ShowSeconds.No)
        vnMaxLength = 3;
      vnMaxLength += 3;

      if (xMaxTime == TimeSpan.MinValue)
      {
        // With no maximum, the hours field gets five digits.
        vnMaxLength += 5;
      }
      else
      {
        // add size for the maximium hours
        vnMaxLength += (24 * xMaxTime.Days + xMaxTime.Hours).ToString().Length;
      }
      return vnMaxLength;
    }
    protected override string GetShortTimePattern()
    {
      // Durations have no clock, so the pattern is fixed rather than taken from the culture.
      return "h:mm";
    }
    protected override string GetLongTimePattern()
    {
      return "h:mm:ss";
    }
    protected override bool IsMilitaryTime()
    {
      return true;
    }
    protected override bool IsTimeOfDay()
    {
      return false;
    }
    protected override string GetDateTextBoxClientID()
    {
      return "";
    }
    protected override string GetDateTextBoxUniqueID()
    {
      return "";
    }
    #endregion
  }
}
