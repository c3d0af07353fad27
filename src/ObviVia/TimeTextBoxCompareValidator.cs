/*
 * Validates one time text box against another with a CompareOperator, on the server through
 * TestValidatity and in the browser through the function name and attributes set at prerender.
 * When both controls are TimeOfDayTextBox their xDateTime values are compared, which carry the
 * date from linked DateTextBox controls; otherwise their xTimeSpan values are compared. The two
 * TimeOfDayTextBox controls must both link a DateTextBox or neither, and a mismatch throws.
 * Unparsable values pass, and empty values pass except in the linked-date checks, so that other
 * validators report them.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using GarlaNia.LicensingEngine;
using System.Drawing.Design;

namespace GarlaNia.ObviVia
{
  public class TimeTextBoxCompareValidator : BaseTimeTextBoxValidator
  {
    #region xControlToCompare
    /// <summary>
    /// ID of the second time text box; when empty or not found, the validator is hidden at
    /// prerender and passes on the server.
    /// </summary>
    protected string fControlToCompare = ""; // exposed serialized
    [Category("Behavior"),DefaultValue("")]
    [Editor(typeof(TimeTextBoxTypeEditor), typeof(UITypeEditor))]
    [MergableProperty(false)]
    [Description("Links to DurationTextBox or TimeOfDayTextBox control that is the second part of the range.")]
    public virtual string xControlToCompare
    {
      get { return fControlToCompare; }
      set {fControlToCompare = value;}
    }
    #endregion
    #region xOperator
    /// <summary>
    /// Applied as validated control, operator, compare control: GreaterThan passes when the
    /// validated value is later or longer.
    /// </summary>
    protected CompareOperator fOperator = CompareOperator.Equal; // exposed serialized
    [Category("Behavior"), DefaultValue(CompareOperator.Equal)]
    [Description("Determines how the two values are compared.")]
    public virtual CompareOperator xOperator
    {
      get { return fOperator; }
      set {fOperator = value;}
    }
    #endregion
    /// <summary>
    /// Returns null when the ID is empty, not found, or names a control that is not a
    /// BaseTimeTextBox.
    /// </summary>
    public BaseTimeTextBox GetCompareTextBoxControl()
    {
      if (xControlToCompare != "")
      {
        Control objC = CommonFunctions.FindControlByID(this, xControlToCompare);
        if (objC != null && objC is BaseTimeTextBox)
          return ((BaseTimeTextBox)objC);
      }
      return null;
    }

    #region Scripting Methods

    // No UpdateErrorMessage needed. The only error msgs are for client side validity
    // The assumption of this calss is that pTimeControl's are both using the TimeSpan or both are using DateTime. 
    protected override string GetCSEvaluationFunction()
    {
      // Name the base class writes into the evaluationfunction attribute for browser-side
      // checking.
      return "TMTB_CompareEvaluateIsValid";
    }

    protected override bool TestValidatity(BaseTimeTextBox pTimeControl)
    {
      BaseTimeTextBox boCompareToControl = GetCompareTextBoxControl();
      if (pTimeControl != null && boCompareToControl != null)
      {
        // determine if either control is using the xDateTime or xTimeSpan property.
        if (pTimeControl is TimeOfDayTextBox && boCompareToControl is TimeOfDayTextBox)
        {
          TimeOfDayTextBox boSourceControl = (TimeOfDayTextBox)pTimeControl;
          TimeOfDayTextBox boDestinationControl = (TimeOfDayTextBox)boCompareToControl;
          DateTime dtSourceDateTime = boSourceControl.xDateTime;
          DateTime dtDestinationDateTime = boDestinationControl.xDateTime;
          // MinValue means empty or unparsable text, or a linked date box that is empty or
          // invalid, so the comparison is skipped and passes.
          if (dtSourceDateTime == DateTime.MinValue || dtDestinationDateTime == DateTime.MinValue)
            return true;
          DateTextBox boSourceDateTextBox = boSourceControl.GetDateTextBox();
          DateTextBox boDestDateTextBox = boDestinationControl.GetDateTextBox();
          
          // EvaluateIsValid in the base class catches this exception, so a one-sided date link
          // makes the validator fail on the server.
          if ( (boSourceDateTextBox == null && boDestDateTextBox != null) || (boSourceDateTextBox != null && boDestDateTextBox == null) )
            throw new Exception("One or the two TimeOfDayTextBox controls is assigned to a DateTextBox. Both must be assigned to support the TimeTextBoxCompareValidator.");

          // These checks run only when both controls link a DateTextBox: an empty part fails,
          // while an invalid part passes so the validator for invalid input reports it.
          if ( boSourceDateTextBox != null )
          {
            // make sure both TimeOfDayTextBox's have their xDateTime assigned if DateTextBox's are assigned
            if (boSourceControl.xIsEmpty || boDestinationControl.xIsEmpty || boSourceDateTextBox.xIsEmpty || boDestDateTextBox.xIsEmpty)            
              return false;
            // then make sure the DateTextBox's are good
            if (!boSourceControl.xIsValidTimeB || !boDestinationControl.xIsValidTimeB || !boSourceDateTextBox.xIsValidDateB || !boDestDateTextBox.xIsValidDateB)
              return true; // defer to another validator
          }
          // Dates take part in the comparison, so 9:30 on one day against 8:00 on the next is
          // LessThan.
          switch (xOperator)
          {
            case CompareOperator.Equal:
              return dtSourceDateTime == dtDestinationDateTime;
            case CompareOperator.NotEqual:
              return dtSourceDateTime != dtDestinationDateTime;
            case CompareOperator.GreaterThan:
              return dtSourceDateTime > dtDestinationDateTime;
            case CompareOperator.GreaterThanEqual:
              return dtSourceDateTime >= dtDestinationDateTime;
            case CompareOperator.LessThan:
              return dtSourceDateTime < dtDestinationDateTime;
            case CompareOperator.LessThanEqual:
              return dtSourceDateTime <= dtDestinationDateTime;
          }
          // Reached only for an operator value outside the six defined ones, which passes.
          return true;
        } else {
          // Validate the Text property of DurationTextBox or TimeOfDayTextBox that is using xTimeSpan
          if (pTimeControl.xIsEmpty || boCompareToControl.xIsEmpty || !pTimeControl.xIsValidTimeB || !boCompareToControl.xIsValidTimeB)
            return true;
          // Compared as TimeSpan values, so a duration of 1:30 is GreaterThan 0:45.
          switch (xOperator)
          {
            case CompareOperator.Equal:
              return pTimeControl.xTimeSpan == boCompareToControl.xTimeSpan;
            case CompareOperator.NotEqual:
              return pTimeControl.xTimeSpan != boCompareToControl.xTimeSpan;
            case CompareOperator.GreaterThan:
              return pTimeControl.xTimeSpan > boCompareToControl.xTimeSpan;
            case CompareOperator.GreaterThanEqual:
              return pTimeControl.xTimeSpan >= boCompareToControl.xTimeSpan;
            case CompareOperator.LessThan:
              return pTimeControl.xTimeSpan < boCompareToControl.xTimeSpan;
            case CompareOperator.LessThanEqual:
              return pTimeControl.xTimeSpan <= boCompareToControl.xTimeSpan;
          }
          return true;
        }
      } else {
        // A missing control on either side passes, like an unresolved ControlToValidate in the
        // base class.
        return true;
      }
    }

    protected override void OnPreRender(EventArgs pE)
    {
      BaseTimeTextBox boCompareToControl = GetCompareTextBoxControl();
      // The base OnPreRender still runs afterward, so shared setup happens even when hidden.
      if (boCompareToControl == null)
        Visible = false; // have to wait until its created
      else
      {
        BaseTimeTextBox boTimeControl = GetTimeTextBoxControl();
        // verify that the TimeOfDayTextBox controls are both using the same date (TimeSpan or xDateTextBoxControlID)
        if (boTimeControl is TimeOfDayTextBox && boCompareToControl is TimeOfDayTextBox)
        {
          DateTextBox boSourceDateTextBox = ((TimeOfDayTextBox)boTimeControl).GetDateTextBox();
          DateTextBox boDestDateTextBox = ((TimeOfDayTextBox)boCompareToControl).GetDateTextBox();

          // Same link check as in TestValidatity, but nothing here catches the exception, so the
          // page render fails.
          if ((boSourceDateTextBox == null && boDestDateTextBox != null) || (boSourceDateTextBox != null && boDestDateTextBox == null))
            throw new Exception("One or the two TimeOfDayTextBox controls is assigned to a DateTextBox. Both must be assigned to support the TimeTextBoxCompareValidator.");
        }

        // The client function reads these: the compare control's client ID and the operator name,
        // such as GreaterThan.
        Attributes["controlhookup"] = boCompareToControl.ClientID;
        Attributes["operator"] = this.xOperator.ToString();
      }
      // Runs the shared setup last, which sets evaluationfunction or turns off client script and
      // may hide the validator.
      base.OnPreRender(pE);
    }
    #endregion
  }
} 
