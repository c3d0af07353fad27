/*
 * Tests the quick-date menu and its items. It checks the client script an item builds to fill a
 * date box and its range end, the OnSelection postback, and the relative dates that SmartDate and
 * the preset QuickRange values compute from a given today.
 */
using System;
using GarlaNia.CS_MenuControls;
using GarlaNia.ObviVia;
using Xunit;

public class QuickDateMenuTests
{
  [Fact] // QDM-01: an item fills the date box (and the range end) and posts back with a complete statement
  public void ItemScriptSetsTheRangeAndEndsItsPostBack()
  {
    // xAutoPostBackB makes the item's script end with a postback to the menu.
    var menu = new QuickDateMenu { ID = "Q1", xDateTextBoxControlID = "D1", xAutoPostBackB = true };
    menu.xItems.Add(new QuickDateItem { xName = "This Month", xQuickRange = QuickRange.ThisMonth });
    var (page, _, error) = TestPage.Run(p => {
      // The menu comes first, so its PreRender fills its panel before any licence check stops the page.
      p.Form1.Controls.Add(menu);
      // D1's xTodaysDate fixes the month that This Month resolves to, and its xRangeEndControlID
      // makes D2 the box that receives the range's end.
      p.Form1.Controls.Add(new DateTextBox { ID = "D1", xRangeEndControlID = "D2", xTodaysDate = new DateTime(2026, 12, 13) });
      p.Form1.Controls.Add(new DateTextBox { ID = "D2" });
    });
    // The page stops at a licence check, but the menu's panel Q1_PN has already been filled.
    Assert.Equal("LicenseException", error.GetType().Name);
    var item = (MenuCommandItem)((ContextMenu)page.FindControl("Q1_PN")).xItems[0];
    // Script months are 0-based, as in a JavaScript Date, so December 2026 is written as 2026,11.
    Assert.Equal("DTB_SetDateValue('D1',new Date(2026,11,1),true);DTB_SetDateValue('D2',new Date(2026,11,31),true);__doPostBack('Q1','OnSelection');",
      item.xOnClickScript);
  }

  [Fact] // QDM-02
  public void SelectionPostBackRaisesOnSelection()
  {
    var menu = new QuickDateMenu { ID = "Q1" };
    int selections = 0;
    menu.OnSelection += (s, e) => selections++;
    ((System.Web.UI.IPostBackEventHandler)menu).RaisePostBackEvent("OnSelection");
    ((System.Web.UI.IPostBackEventHandler)menu).RaisePostBackEvent("Other");
    Assert.Equal(1, selections);
  }

  [Fact] // QDM-03: relative dates by period and offsets, and the preset ranges
  public void SmartDatesAndQuickRangesComputeRelativeDates()
  {
    var endOfMonth = new SmartDate { xDateType = DateType.Relative, xPeriodType = PeriodType.Month, xPeriodOffset = 0, xDayOffset = -1 };
    // From 15 February 2024, a month offset of 0 with a day offset of -1 lands on the 29th, the
    // month's last day in a leap year.
    Assert.Equal(new DateTime(2024, 2, 29), endOfMonth.GetDate(new DateTime(2024, 2, 15)));
    var today = new DateTime(2024, 5, 15);   // a Wednesday
    DateTime[] Range(QuickRange range)
    {
      var item = new QuickDateItem { xName = "x", xQuickRange = range };
      item.SetupQuickRange();
      return new[] { item.xStartDate.GetDate(today), item.xEndDate.GetDate(today) };
    }
    // Weeks run Sunday to Saturday, so Wednesday 15 May falls in 12 to 18 May.
    Assert.Equal(new[] { new DateTime(2024, 5, 12), new DateTime(2024, 5, 18) }, Range(QuickRange.ThisWeek));
    // Mid-May is in the second quarter, so the last quarter is January to March.
    Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2024, 3, 31) }, Range(QuickRange.LastQuarter));
    Assert.Equal(new[] { new DateTime(2024, 1, 1), today }, Range(QuickRange.YearToDate));
    var open = new QuickDateItem { xName = "All", xQuickRange = QuickRange.EarliestToEnd };
    // With the last argument true, an open-ended range clears both boxes with null.
    Assert.Equal("DTB_SetDateValue('D1',null,true);DTB_SetDateValue('D2',null,true);", open.GetScript(today, "D1", "D2", true));
    // With the last argument false, the earliest and latest dates are written instead, year 1 and
    // 9999 with 0-based months.
    Assert.Equal("DTB_SetDateValue('D1',new Date(1,0,1),true);DTB_SetDateValue('D2',new Date(9999,11,31),true);", open.GetScript(today, "D1", "D2", false));
  }
}
