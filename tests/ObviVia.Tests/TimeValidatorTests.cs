using System;
using GarlaNia.ObviVia;
using Xunit;

public class TimeValidatorTests
{
  [Fact] // VAL-04 (slip 3.1 items 2 and 3): unset minimum and maximum in the message
  public void MinMaxMessageShowsZeroAndTheLargestDurationWhenUnset()
  {
    var time = new TimeTextBoxMinMaxValidator { ID = "V1", ControlToValidate = "T1", ErrorMessage = "{0}|{1}", xUseOutOfRangeTimeMsgB = false };
    var duration = new TimeTextBoxMinMaxValidator { ID = "V2", ControlToValidate = "T2", ErrorMessage = "{0}|{1}", xUseOutOfRangeTimeMsgB = false };
    var (_, _, error) = TestPage.Run(p => {
      // The validators come first, so their PreRender runs before the boxes' licence check.
      p.Form1.Controls.Add(time);
      p.Form1.Controls.Add(duration);
      p.Form1.Controls.Add(new TimeOfDayTextBox { ID = "T1" });
      p.Form1.Controls.Add(new DurationTextBox { ID = "T2" });
    });
    Assert.Equal("LicenseException", error.GetType().Name);
    Assert.StartsWith("00:00|", time.ErrorMessage);
    Assert.Equal("0:00|99999:59:59", duration.ErrorMessage);
  }
}
