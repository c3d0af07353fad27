using System.Web.UI;
using System.ComponentModel;
using GarlaNia.LicensingEngine;
using System.Drawing.Design;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Make sure the TimeOfDayTextBox or DurationTextBox has valid values and no problems communicating
  /// with the date portion (if there is one).
  /// </summary>
  public class TimeTextBoxValidator : BaseTimeTextBoxValidator
  {
    #region xUseInvalidTimeMsgB
    private bool fUseInvalidTimeMsgB = true; // exposed serialized
    [DefaultValue(true)]
    [Category("Behavior")]
    [Description("Overrides the ErrorMessage to always match ControlToValidate.xInvalidTimeMsg.")]
    public bool xUseInvalidTimeMsgB
    {
      get { return fUseInvalidTimeMsgB; }
      set { fUseInvalidTimeMsgB = value; }
    }
    #endregion
    #region Scripting Methods

    protected override void UpdateErrorMessage(BaseTimeTextBox pTimeControl)
    {
      // The message comes from the control only while the flag is set; otherwise ErrorMessage
      // keeps its own value.
      if (xUseInvalidTimeMsgB)
        ErrorMessage = pTimeControl.xInvalidTimeMsg;
    }

    protected override string GetCSEvaluationFunction()
    {
      return "TMTB_ValidatorEvaluateIsValid";
    }

    protected override bool TestValidatity(BaseTimeTextBox pTimeControl)
    {
      // Runs first, so unparseable text throws and EvaluateIsValid reports invalid.
      pTimeControl.CleanupTimeValue(); // can generate an exception if it can't be parsed.

      // determine if there is a date portion to test.
      if (pTimeControl is TimeOfDayTextBox)
      {
        DateTextBox boDateControl = ((TimeOfDayTextBox)pTimeControl).GetDateTextBox();
        
        if (boDateControl != null)
        {
          // Valid when both boxes are empty, or when both hold valid values. A time entered
          // without a date, or a date without a time, fails.
          return (pTimeControl.xIsEmpty && boDateControl.xIsEmpty) || 
          (!boDateControl.xIsEmpty && (boDateControl.xIsValidDateB && !pTimeControl.xIsEmpty && pTimeControl.xIsValidTimeB));
        }
      }
      // otherwise its fine
      return true;
    }
    #endregion
  }
}
