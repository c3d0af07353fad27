using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Checks that the value is within the range of xMinTime and xMaxTime.
  /// It assumes that the value is valid.
  /// TimeTextBoxValidator must be set up as a separate validator and set
  /// to valid. 
  /// </summary>
  public class TimeTextBoxMinMaxValidator : BaseTimeTextBoxValidator
  {
    #region xUseOutOfRangeTimeMsgB
    private bool fUseOutOfRangeTimeMsgB = true; // exposed serialized
    [DefaultValue(true)]
    [Category("Behavior")]
    [Description("Overrides the ErrorMessage to always match ControlToValidate.xOutOfRangeTimeMsg.")]
    public bool xUseOutOfRangeTimeMsgB
    {
      get { return fUseOutOfRangeTimeMsgB; }
      set { fUseOutOfRangeTimeMsgB = value; }
    }
    #endregion
    #region Scripting Methods

    protected override void UpdateErrorMessage(BaseTimeTextBox pTimeControl)
    {
      if (xUseOutOfRangeTimeMsgB)
        ErrorMessage = pTimeControl.xOutOfRangeTimeMsg;
        
      // With no maximum, a very large duration is displayed in the message instead of a blank.
      string vsMaxTime = "";
      if (pTimeControl.xMaxTime == TimeSpan.MinValue)
        vsMaxTime = pTimeControl.TimeSpanToString(pTimeControl.ConvertToTimeSpan(99999, 59, 59));
      else
        vsMaxTime = pTimeControl.TimeSpanToString(pTimeControl.xMaxTime);
      // With no minimum, zero is displayed, as the control itself does.
      string vsMinTime = "";
      if (pTimeControl.xMinTime == TimeSpan.MinValue)
        vsMinTime = pTimeControl.TimeSpanToString(TimeSpan.Zero);
      else
        vsMinTime = pTimeControl.TimeSpanToString(pTimeControl.xMinTime);
      // ErrorMessage may hold {0} for the minimum and {1} for the maximum.
      ErrorMessage = string.Format(ErrorMessage, vsMinTime, vsMaxTime );
    }

    protected override string GetCSEvaluationFunction()
    {
      return "TMTB_MinMaxEvaluateIsValid";
    }

    protected override bool TestValidatity(BaseTimeTextBox pTimeControl)
    {
      // must call this, because it may have never been called on the client side.  This binds the
      // text to the TimeSpan
      pTimeControl.TestMinMaxRange(); // throw the correct exceptions if minmax has problems as settings

      return true;
    }
    #endregion
  }
} 
