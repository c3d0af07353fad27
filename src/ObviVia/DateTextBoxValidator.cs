using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.ObviVia
{
	/// <summary>
	/// This is used in place of CompareValidator that validates a DateTextBox control.
	/// </summary>
  public class DateTextBoxValidator : BaseValidator
  {
    #region Instance Variables
    private bool fUseInvalidDateMsgB = true;
    #endregion

    #region PROPERTIES

    /// <summary>
    /// Overrides the ErrorMessage to always match ControlToValidate.xInvalidDateMsg.
    /// </summary>
    [
    System.ComponentModel.Category("Behavior"),
    System.ComponentModel.Description("Overrides the ErrorMessage to always match ControlToValidate.xInvalidDateMsg."),
    System.ComponentModel.DefaultValue(true)
    ]
    public bool xUseInvalidDateMsgB
    {
      get
      {
        return fUseInvalidDateMsgB;
      }
      set
      {
        fUseInvalidDateMsgB = value;
      }
    }
    #endregion

    /// <summary>
    /// Get the control being validated and cast it.
    /// </summary>
    /// <returns></returns>
    public BaseDateTextBox GetDateTextBoxControl()
    {
      // Returns null when ControlToValidate is empty, cannot be found, or is not a
      // BaseDateTextBox.
      if (this.ControlToValidate != "")
      {
        Control c = GarlaNia.ObviVia.CommonFunctions.FindControlByID(this, this.ControlToValidate);
        if(c != null && c is BaseDateTextBox)
        {
          return (BaseDateTextBox)c;
        }
      }

      return null;
    }

    #region OVERRIDES
    protected override void OnPreRender(EventArgs pE)
    {
      // This control does not work with viewstate
      this.EnableViewState = false;
      // A null Request is taken to mean design time.
      bool bInDesignMode = (this.Page.Request == null);

      BaseDateTextBox oBase = GetDateTextBoxControl();
      if (oBase != null)
      {
        if(xUseInvalidDateMsgB)
        {
          // Copied on every PreRender, so an ErrorMessage set in markup is replaced while this
          // flag is true.
          this.ErrorMessage = oBase.xInvalidDateMsg;
        }
        // Only work if the ControlToValidate control supports validators
        if (oBase.xTrueBrowser.xSupportsValidatorsB)
        {
          if (oBase.Visible)
          {
						// We use our own evaluation function so the Months selection of a MonthYearTextBox is supported
						// in the client
						this.Attributes["evaluationfunction"] = "DTB_ValidatorEvaluateIsValid";
          }
          else
          {
            // ensure javascript won't be written
            this.EnableClientScript = false;
          }
        }
        else
        {
          this.EnableClientScript = false;
          // Hidden only on the first request. On a postback the Visible value is left as it is.
          if (!bInDesignMode && !Page.IsPostBack)
          {
            // hide the control because we don't support this browser and none of the calendar features will work
            this.Visible = false;
          }
        }
      }
      else
      {
        // At run time a validator with no date textbox is hidden. In the designer it stays
        // visible.
        if (!bInDesignMode)
        {
          this.Visible = false;
        }
      }

      // Called last so the base sees the EnableClientScript and Visible values set above.
      base.OnPreRender(pE);

    }

    protected override bool EvaluateIsValid()
    {
      BaseDateTextBox oBase = GetDateTextBoxControl();
      if (oBase != null)
      {
          try
          {
            // If the text entry contains an invalid value whose validity is determined by a
            // custom routine, then we must run that method again.
            oBase.CleanupDateValue();
            return true;
          }
          catch (Exception)
          {
            return false;
          }
      }
      else
      {
        // With no date textbox to check, the validator always passes.
        return true;
      }
    }
    #endregion





  }
}
