/*
 * Tests the date and time validators, each against controls on a page that receives posted field
 * values. Validate builds that page and then calls Validate on the validator, as Page.Validate
 * would, once the boxes hold their posted state. The cases cover unset limits in messages,
 * impossible dates, time normalisation, linked date boxes, two-time comparison, durations and
 * unselectable special dates.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.ObviVia;
using Xunit;

public class ValidatorTests
{
  [Fact] // VAL-04 (slip 3.1 items 2 and 3): unset minimum and maximum in the message
  public void MinMaxMessageShowsZeroAndTheLargestDurationWhenUnset()
  {
    // With xUseOutOfRangeTimeMsgB false, the {0}|{1} ErrorMessage is filled with the minimum and
    // the maximum during the request.
    var time = new TimeTextBoxMinMaxValidator { ID = "V1", ControlToValidate = "T1", ErrorMessage = "{0}|{1}", xUseOutOfRangeTimeMsgB = false };
    var duration = new TimeTextBoxMinMaxValidator { ID = "V2", ControlToValidate = "T2", ErrorMessage = "{0}|{1}", xUseOutOfRangeTimeMsgB = false };
    var (_, _, error) = TestPage.Run(p => {
      // The validators come first, so their PreRender runs before the boxes' licence check.
      p.Form1.Controls.Add(time);
      p.Form1.Controls.Add(duration);
      p.Form1.Controls.Add(new TimeOfDayTextBox { ID = "T1" });
      p.Form1.Controls.Add(new DurationTextBox { ID = "T2" });
    });
    // The page stops at a licence check, after the validators have rewritten their messages.
    Assert.Equal("LicenseException", error.GetType().Name);
    // For the time-of-day box, only the unset minimum is checked, shown as 00:00.
    Assert.StartsWith("00:00|", time.ErrorMessage);
    // A duration box with neither limit shows 0:00 and 99999:59:59, the largest duration.
    Assert.Equal("0:00|99999:59:59", duration.ErrorMessage);
  }

  // Posts the fields to a page holding the controls, then validates as Page.Validate does.
  static bool Validate(BaseValidator validator, string postData, params Control[] controls)
  {
    TestPage.Run(p => {
      foreach (var control in controls) p.Form1.Controls.Add(control);
      p.Form1.Controls.Add(validator);
    }, "__VIEWSTATE=&" + postData);
    // Validation runs after the request, when the posted values are already in the boxes.
    validator.Validate();
    return validator.IsValid;
  }

  [Fact] // VAL-01: the date alone is checked, not its range
  public void DateTextBoxValidatorRefusesAnImpossibleDate()
  {
    DateTextBox Box() => new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US, xMaxDate = new DateTime(2020, 1, 1) };
    // 13/45/2020 is no date, so it fails.
    Assert.False(Validate(new DateTextBoxValidator { ID = "V1", ControlToValidate = "D1" }, "D1=13%2F45%2F2020", Box()));
    var box = Box();
    // 3/7/21 lies after xMaxDate yet passes, since the range is not checked, and the box's text is
    // rewritten with a four-digit year.
    Assert.True(Validate(new DateTextBoxValidator { ID = "V1", ControlToValidate = "D1" }, "D1=3%2F7%2F21", box));
    Assert.Equal("3/7/2021", box.Text);
  }

  [Fact] // VAL-02: a valid time is normalised; a time with its date box empty fails
  public void TimeTextBoxValidatorNeedsATimeAndItsDate()
  {
    var time = new TimeOfDayTextBox { ID = "T1", xDateTimeFormatInfo = Cultures.US };
    Assert.True(Validate(new TimeTextBoxValidator { ID = "V1", ControlToValidate = "T1" }, "T1=230+pm", time));
    Assert.Equal("2:30 PM", time.Text);
    var date = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US };
    var linked = new TimeOfDayTextBox { ID = "T1", xDateTimeFormatInfo = Cultures.US, xDateTextBoxControlID = "D1" };
    // The time itself is valid, but its linked date box D1 is posted empty, so validation fails.
    Assert.False(Validate(new TimeTextBoxValidator { ID = "V1", ControlToValidate = "T1" }, "T1=230+pm&D1=", date, linked));
  }

  [Fact] // VAL-03: "validated OP compared"; an empty side passes
  public void CompareValidatorComparesTheTwoTimes()
  {
    TimeOfDayTextBox Time(string id) => new TimeOfDayTextBox { ID = id, xDateTimeFormatInfo = Cultures.US };
    TimeTextBoxCompareValidator Compare() => new TimeTextBoxCompareValidator { ID = "V1", ControlToValidate = "T1", xControlToCompare = "T2", xOperator = CompareOperator.GreaterThan };
    // The validated box is the left side: 2:05 PM > 1:00 PM passes, and 1:05 PM > 1:10 PM fails.
    Assert.True(Validate(Compare(), "T1=2%3A05+PM&T2=1%3A00+PM", Time("T1"), Time("T2")));
    Assert.False(Validate(Compare(), "T1=1%3A05+PM&T2=1%3A10+PM", Time("T1"), Time("T2")));
    // An empty T1 passes without a comparison.
    Assert.True(Validate(Compare(), "T1=&T2=1%3A10+PM", Time("T1"), Time("T2")));
  }

  [Fact] // VAL-04
  public void MinMaxValidatorRefusesALongerDuration()
  {
    var duration = new DurationTextBox { ID = "U1", xDateTimeFormatInfo = Cultures.US, xMaxTime = new TimeSpan(1, 0, 0) };
    // 1:30 is longer than the one-hour xMaxTime, so it fails.
    Assert.False(Validate(new TimeTextBoxMinMaxValidator { ID = "V1", ControlToValidate = "U1" }, "U1=1%3A30", duration));
  }

  [Fact] // VAL-05: an unselectable special date fails with its label in the message
  public void UnselectableDatesValidatorNamesTheBlockedDay()
  {
    SpecialDates Dates()
    {
      // These settings put Christmas in the current year, the year the posted date uses.
      var sd = new SpecialDates { ID = "SD1", xAnnualDateFirstYearOffset = 0, xAnnualDateYearCount = 1 };
      sd.xDates.Add(new SpecialAnnualDate(12, 25, SelectableState.Unselectable, "Christmas"));
      sd.xDates.Add(new SpecialDayOfWeek(DayOfWeek.Sunday, SelectableState.Unselectable, ""));
      return sd;
    }
    DateTextBox Box() => new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US, xSpecialDatesControlID = "SD1" };
    UnselectableDatesValidator Validator() => new UnselectableDatesValidator { ID = "V1", ControlToValidate = "D1", ErrorMessage = "{0} is not available", xNoLabelErrorMessage = "Closed" };
    int year = DateTime.Today.Year;
    var validator = Validator();
    // The {0} in the message becomes the blocked date's label.
    Assert.False(Validate(validator, "D1=12%2F25%2F" + year, Dates(), Box()));
    Assert.Equal("Christmas is not available", validator.ErrorMessage);
    var sunday = new DateTime(year, 12, 24);
    while (sunday.DayOfWeek != DayOfWeek.Sunday) sunday = sunday.AddDays(1);
    validator = Validator();
    // The Sunday rule has an empty label, so xNoLabelErrorMessage replaces the message.
    Assert.False(Validate(validator, "D1=" + Uri.EscapeDataString(sunday.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture)), Dates(), Box()));
    Assert.Equal("Closed", validator.ErrorMessage);
    // An empty date box passes.
    Assert.True(Validate(Validator(), "D1=", Dates(), Box()));
  }
}
