using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Provides the behavior that TimeTextBoxValidator, TimeTextBoxCompareValidator and
  /// TimeTextBoxMinMaxValidator share.
  /// </summary>
  public abstract class BaseTimeTextBoxValidator : BaseValidator
  {
    /// <summary>
    /// Returns null when ControlToValidate is empty or names a control that is not a time text box.
    /// </summary>
    public BaseTimeTextBox GetTimeTextBoxControl()
    {
      if (ControlToValidate != "")
      {
        Control objC = CommonFunctions.FindControlByID(this, ControlToValidate);
        if (objC != null && objC is BaseTimeTextBox)
          return ((BaseTimeTextBox)objC);
      }
      return null;
    }

    #region Scripting Methods

    protected abstract string GetCSEvaluationFunction();
    protected abstract bool TestValidatity(BaseTimeTextBox pTimeControl);

    protected override void OnPreRender(EventArgs pE)
    {
      EnableViewState = false;
      // A null Request is taken to mean design mode.
      bool boIsPageAccessible = Page.Request != null;
      BaseTimeTextBox boTimeControl = GetTimeTextBoxControl();
      if (boTimeControl != null)
      {
        this.UpdateErrorMessage(boTimeControl);
        if (boTimeControl.xTrueBrowser.xSupportsValidatorsB)
        {
          if (boTimeControl.Visible)
            Attributes["evaluationfunction"] = GetCSEvaluationFunction();
          else
            EnableClientScript = false;
        } else {
          // Without client validator support, the validator is hidden on first load and checked
          // only on the server after postback.
          EnableClientScript = false; // because this is done on the client side and we don't support that browser
          if (boIsPageAccessible && !Page.IsPostBack)
            Visible = false;
        }
      } else {
        // The validator is hidden when no time box is linked.
        if (boIsPageAccessible)
          Visible = false;
      }
      base.OnPreRender(pE);
    }

    protected override bool EvaluateIsValid()
    {
      BaseTimeTextBox boTimeControl = GetTimeTextBoxControl();
      if (boTimeControl == null)
        return true;
      else
      {
        // Any exception from the subclass test, such as a parse failure, counts as invalid.
        try
        {
      return TestValidatity(boTimeControl);
        }
        catch (Exception)
        {
          return false;
        }
      }
    }

    protected virtual void UpdateErrorMessage( BaseTimeTextBox pTimeControl )
    {
      // override classes have the job to take the right ErrMsg and compile the right one somehow and assign it.
    }
    #endregion
  }
}
