using System;
using GarlaNia.ObviVia;
using Xunit;

public class DurationTextBoxTests
{
  [Fact] // TIME-03: hours past a day, decimal hours, a leading days field, fractional seconds
  public void DurationsKeepTheirHours()
  {
    var box = new DurationTextBox { ID = "U1", xDateTimeFormatInfo = Cultures.US, Text = "2745" };
    box.CleanupTimeValue();
    Assert.Equal("27:45", box.Text);
    Assert.Equal(new TimeSpan(1, 3, 45, 0), box.xTimeSpan);
    box.Text = "1.5";
    box.CleanupTimeValue();
    Assert.Equal("1:30", box.Text);
    Assert.Equal(5400, box.xTotalSeconds);
    box.Text = "1:03:45:10";
    Assert.Equal(new TimeSpan(1, 3, 45, 10), box.xTimeSpan);
    box.Text = "27:45:10.75";
    Assert.Equal(new TimeSpan(1, 3, 45, 10), box.xTimeSpan);
  }

  [Fact] // TIME-03, VAL-02: minutes and seconds of 60 and above are refused, not carried into the hour
  public void PostedDurationKeepsMinutesAndSecondsBelowSixty()
  {
    foreach (var (posted, valid) in new[] { ("1%3A75", false), ("1%3A59%3A59", true) })
    {
      var box = new DurationTextBox { ID = "U1", xDateTimeFormatInfo = Cultures.US };
      var validator = new TimeTextBoxValidator { ID = "V1", ControlToValidate = "U1" };
      TestPage.Run(p => { p.Form1.Controls.Add(box); p.Form1.Controls.Add(validator); }, "__VIEWSTATE=&U1=" + posted);
      validator.Validate();
      Assert.Equal(valid, validator.IsValid);
      Assert.Equal(valid, box.xIsValidTimeB);
      Assert.Equal(valid ? new TimeSpan(1, 59, 59) : TimeSpan.MinValue, box.xTimeSpan);
    }
  }
}
