using System.Linq;
using System;
using System.Text.RegularExpressions;
using GarlaNia.ObviVia;
using Xunit;

public class SpecialDatesTests
{
  [Fact] // SD-01: SpecialDates renders without a licence; its data block follows its script, overlaps fixed in order
  public void PageHoldsTheScriptBeforeTheSortedFixedDataBlock()
  {
    var (_, html, error) = TestPage.Run(p => {
      var sd = new SpecialDates { ID = "SD1" };
      sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 5, 5), SelectableState.Unselectable, "Closed"));
      sd.xDates.Add(new SpecialDateRange(new DateTime(2024, 5, 1), new DateTime(2024, 5, 20), SelectableState.Selectable, "Open"));
      p.Form1.Controls.Add(sd);
    });
    Assert.Null(error);
    int script = html.IndexOf("src='/aspnet_client/obvivia/SpecialDates.js'");
    int data = html.IndexOf("var gCUD_SD1 = new Array(8);");
    Assert.True(script >= 0 && data > script, html);
    Assert.True(html.IndexOf("/aspnet_client/obvivia/PDP_Globals.js") < script);
    var installs = Regex.Matches(html, @"SD_InstallSD\(0,\d,([^']*)'(\w*)'");
    Assert.Equal(new[] { "2024,4,1,2024,4,4,true,Open", "2024,4,5,2024,4,5,false,Closed", "2024,4,6,2024,4,20,true,Open" },
      new[] { installs[0], installs[1], installs[2] }.Select(m => m.Groups[1].Value + m.Groups[2].Value));
  }

  [Fact] // SD-02 (slip 3.1 item 1): the offsets are checked, not the old values
  public void AnnualDateOffsetsOutOfRangeAreRefused()
  {
    var annual = new SpecialAnnualDate(12, 25);
    Assert.Throws<ArgumentException>(() => annual.xDayOffset = 40);
    Assert.Throws<ArgumentException>(() => annual.xWeekOffset = 0);
    annual.xDayOffset = 24;
    Assert.Equal(24, annual.xDayOffset);
  }

  [Fact] // SD-04 (slip 3.1 item 8): an annual date on the same day as a date of another state
  public void AnnualDateMeetingADateOfAnotherStateKeepsBoth()
  {
    int year = DateTime.Today.Year;
    var sd = new SpecialDates { ID = "SD1", xAnnualDateFirstYearOffset = 0, xAnnualDateYearCount = 1 };
    sd.xDates.Add(new SpecialAnnualDate(12, 25, SelectableState.Unselectable, "Christmas"));
    sd.xDates.Add(new SpecialDateRange(new DateTime(year, 12, 25), new DateTime(year, 12, 31), SelectableState.Selectable, "Week"));
    Assert.Equal("Christmas", sd.FindDate(new DateTime(year, 12, 25)).xLabel);
    Assert.Equal("Week", sd.FindDate(new DateTime(year, 12, 26)).xLabel);
  }
}
