/*
 * Tests SpecialDates on several points: the page order of its script and data block, the cleanup
 * that splits overlapping entries into pieces, offset checks on annual dates, how xPrecedence
 * settles a weekday rule against a dated item, the designer's debug listing, and the suggested
 * dates that become context-menu commands. FindDate returns the entry covering one day, or null
 * when no entry does.
 */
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
    // SpecialDates has no licence check, so this page renders to the end and error stays null.
    var (_, html, error) = TestPage.Run(p => {
      var sd = new SpecialDates { ID = "SD1" };
      sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 5, 5), SelectableState.Unselectable, "Closed"));
      sd.xDates.Add(new SpecialDateRange(new DateTime(2024, 5, 1), new DateTime(2024, 5, 20), SelectableState.Selectable, "Open"));
      p.Form1.Controls.Add(sd);
    });
    Assert.Null(error);
    int script = html.IndexOf("src='/aspnet_client/obvivia/SpecialDates.js'");
    // The data array's name carries the control's ID.
    int data = html.IndexOf("var gCUD_SD1 = new Array(8);");
    Assert.True(script >= 0 && data > script, html);
    // The shared globals script must appear before SpecialDates.js.
    Assert.True(html.IndexOf("/aspnet_client/obvivia/PDP_Globals.js") < script);
    // The first group captures the date fields and the selectable flag, and the second captures
    // the quoted label.
    var installs = Regex.Matches(html, @"SD_InstallSD\(0,\d,([^']*)'(\w*)'");
    // The 1 to 20 May range is split around the unselectable 5 May into 1–4 and 6–20, listed by
    // start date, with May written as 4.
    Assert.Equal(new[] { "2024,4,1,2024,4,4,true,Open", "2024,4,5,2024,4,5,false,Closed", "2024,4,6,2024,4,20,true,Open" },
      new[] { installs[0], installs[1], installs[2] }.Select(m => m.Groups[1].Value + m.Groups[2].Value));
  }

  [Fact] // SD-01 (slip 3.1 item 1): the offsets are checked, not the old values
  public void AnnualDateOffsetsOutOfRangeAreRefused()
  {
    var annual = new SpecialAnnualDate(12, 25);
    // A day offset of 40 and a week offset of 0 are refused with ArgumentException, and 24 is
    // accepted and kept.
    Assert.Throws<ArgumentException>(() => annual.xDayOffset = 40);
    Assert.Throws<ArgumentException>(() => annual.xWeekOffset = 0);
    annual.xDayOffset = 24;
    Assert.Equal(24, annual.xDayOffset);
  }

  [Fact] // SD-04 (slip 3.1 item 8): an annual date on the same day as a date of another state
  public void AnnualDateMeetingADateOfAnotherStateKeepsBoth()
  {
    int year = DateTime.Today.Year;
    // These settings place the annual date in the current year, the year the range is built in, so
    // the two meet on 25 December.
    var sd = new SpecialDates { ID = "SD1", xAnnualDateFirstYearOffset = 0, xAnnualDateYearCount = 1 };
    sd.xDates.Add(new SpecialAnnualDate(12, 25, SelectableState.Unselectable, "Christmas"));
    sd.xDates.Add(new SpecialDateRange(new DateTime(year, 12, 25), new DateTime(year, 12, 31), SelectableState.Selectable, "Week"));
    // Both entries survive: the shared day keeps the annual date's label and the next day keeps
    // the range's.
    Assert.Equal("Christmas", sd.FindDate(new DateTime(year, 12, 25)).xLabel);
    Assert.Equal("Week", sd.FindDate(new DateTime(year, 12, 26)).xLabel);
  }

  [Fact] // SD-04: a weekday rule against a dated item, by precedence
  public void PrecedenceDecidesBetweenWeekdayRuleAndDatedItem()
  {
    var sd = new SpecialDates { ID = "SD1" };
    sd.xDates.Add(new SpecialDayOfWeek(DayOfWeek.Sunday, SelectableState.Unselectable, "Closed Sundays"));
    sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 12, 22), SelectableState.Selectable, "Open Sunday"));
    // Under the default precedence, the unselectable Sunday rule wins even on the dated Sunday, 22
    // December.
    Assert.Equal("Closed Sundays", sd.FindDate(new DateTime(2024, 12, 22)).xLabel);
    Assert.Equal("Closed Sundays", sd.FindDate(new DateTime(2024, 12, 29)).xLabel);
    // A Monday matches no entry, so FindDate returns null.
    Assert.Null(sd.FindDate(new DateTime(2024, 12, 23)));
    var selectableFirst = new SpecialDates { ID = "SD2", xPrecedence = SelectableState.Selectable };
    selectableFirst.xDates.Add(new SpecialDayOfWeek(DayOfWeek.Sunday, SelectableState.Unselectable, "Closed Sundays"));
    selectableFirst.xDates.Add(new SpecialSingleDate(new DateTime(2024, 12, 22), SelectableState.Selectable, "Open Sunday"));
    // With Selectable precedence, the dated item wins on its own day.
    Assert.Equal("Open Sunday", selectableFirst.FindDate(new DateTime(2024, 12, 22)).xLabel);
    // Suggested is refused as a precedence.
    Assert.Throws<ArgumentException>(() => selectableFirst.xPrecedence = SelectableState.Suggested);
  }

  [Fact] // DES-02: the designer's listing of the cleaned-up dates: a range split around a blocked day
  public void DebugListingShowsTheSplitRange()
  {
    // The listing formats dates by the current culture, and the invariant culture gives the
    // MM/dd/yyyy form the assertions expect.
    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    var sd = new SpecialDates { ID = "SD1" };
    sd.xDates.Add(new SpecialDateRange(new DateTime(2024, 12, 20), new DateTime(2024, 12, 31), SelectableState.Selectable, "Open"));
    sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 12, 25), SelectableState.Unselectable, "Christmas"));
    // The listing's first line is not checked; the next three hold the pieces before, at and after
    // the blocked day.
    var lines = sd.PrintDesignModeDebugDates().Split('\n');
    Assert.StartsWith("12/20/2024 12/24/2024 Selectable", lines[1]);
    Assert.StartsWith("12/25/2024 12/25/2024 Unselectable", lines[2]);
    Assert.StartsWith("12/26/2024 12/31/2024 Selectable", lines[3]);
  }

  [Fact] // SD-03: suggested dates with a label become menu commands
  public void SuggestedDatesBecomeMenuCommands()
  {
    var sd = new SpecialDates { ID = "SD1" };
    sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 12, 31), SelectableState.Suggested, "New Year's Eve"));
    // A suggested date with an empty label adds no command, and neither does the unselectable
    // date, so the menu ends with two items.
    sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 12, 24), SelectableState.Suggested, ""));
    sd.xDates.Add(new SpecialSingleDate(new DateTime(2024, 12, 25), SelectableState.Unselectable, "Christmas"));
    var menu = new GarlaNia.CS_MenuControls.ContextMenu { ID = "CM" };
    menu.xItems.AddCommand(2, "Today", "", "today();");
    // The {0},{1},{2} placeholders take the year, the 0-based month and the day, and the new
    // command lands at index 0, ahead of Today.
    sd.UpdateContextMenu(menu, 0, "CSC_SetDate('C1', {0},{1},{2},true,false)", -1);
    var item = (GarlaNia.CS_MenuControls.MenuCommandItem)menu.xItems[0];
    Assert.Equal("New Year's Eve", item.xCommandLabel);
    Assert.Equal("CSC_SetDate('C1', 2024,11,31,true,false)", item.xOnClickScript);
    Assert.Equal(2, menu.xItems.Count);
  }
}
