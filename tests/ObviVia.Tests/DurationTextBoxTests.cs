using System;
using GarlaNia.ObviVia;
using Xunit;

public class DurationTextBoxTests
{
  [Fact] // TIME-03: hours past a day, decimal hours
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
  }
}
