using System;
using GarlaNia.ObviVia;
using Xunit;

public class AnniversaryTextBoxTests
{
  class Steps : AnniversaryTextBox
  {
    public void MinMax() { EnsureChildControls(); CleanupMinMax(); }
  }

  [Fact] // ANN-01: month and day within this year, and the range locked to the year
  public void MonthAndDayTakeThisYear()
  {
    int year = DateTime.Today.Year;
    var box = new Steps { ID = "A1", xDateTimeFormatInfo = Cultures.US, Text = "1225" };
    box.CleanupDateValue();
    Assert.Equal("12/25", box.Text);
    Assert.Equal(new DateTime(year, 12, 25), box.xDate);
    box.MinMax();
    Assert.Equal(new DateTime(year, 1, 1), box.xMinDate);
    Assert.Equal(new DateTime(year, 12, 31), box.xMaxDate);
  }
}
