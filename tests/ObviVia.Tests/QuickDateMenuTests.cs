using System;
using GarlaNia.CS_MenuControls;
using GarlaNia.ObviVia;
using Xunit;

public class QuickDateMenuTests
{
  [Fact] // QDM-01: an item fills the date box (and the range end) and posts back with a complete statement
  public void ItemScriptSetsTheRangeAndEndsItsPostBack()
  {
    var menu = new QuickDateMenu { ID = "Q1", xDateTextBoxControlID = "D1", xAutoPostBackB = true };
    menu.xItems.Add(new QuickDateItem { xName = "This Month", xQuickRange = QuickRange.ThisMonth });
    var (page, _, error) = TestPage.Run(p => {
      // The menu comes first, so its PreRender fills its panel before any licence check stops the page.
      p.Form1.Controls.Add(menu);
      p.Form1.Controls.Add(new DateTextBox { ID = "D1", xRangeEndControlID = "D2", xTodaysDate = new DateTime(2026, 12, 13) });
      p.Form1.Controls.Add(new DateTextBox { ID = "D2" });
    });
    Assert.Equal("LicenseException", error.GetType().Name);
    var item = (MenuCommandItem)((ContextMenu)page.FindControl("Q1_PN")).xItems[0];
    Assert.Equal("DTB_SetDateValue('D1',new Date(2026,11,1),true);DTB_SetDateValue('D2',new Date(2026,11,31),true);__doPostBack('Q1','OnSelection');",
      item.xOnClickScript);
  }
}
