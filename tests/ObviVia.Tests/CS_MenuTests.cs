using System;
using System.Linq;
using GarlaNia.CS_MenuControls;
using GarlaNia.ObviVia;
using Xunit;

public class CS_MenuTests
{
  [Fact] // MENU-01, DES-01: command rows close the popup and run their script (its ";" added); hints and separators
  public void DesignTimeViewShowsTheMenuRows()
  {
    var menu = new ContextMenu { ID = "CMX" };
    menu.xItems.AddCommand(1, "Do it", "CTRL+D", "doIt()");
    menu.xItems.AddSeparator();
    menu.xItems.AddHint(2, "Hint", "F1");
    var html = Rendering.AtDesignTime(menu, menu.RenderAtDesignTime);
    Assert.Contains("<div id=\"CMX\" class=\"PDPContextMenu\" IsPopup=\"true\"", html);
    Assert.Contains("<tr onclick=\"JavaScript: PDP_ClosePopup();doIt();this.style.backgroundColor=", html);
    Assert.Contains(">Do it&nbsp;</td><td style=\"white-space:nowrap;\">Ctrl+D</td>", html);
    Assert.Contains("<hr size=1", html);
    Assert.Contains("<tr onclick=\"JavaScript: PDP_ClosePopup();\"", html);
  }

  [Fact] // MENU-02: a user item overrides the built-in one of its id, an empty one removes it, id 0 is added
  public void UserItemsMergeIntoTheBuiltInMenu()
  {
    var menu = new PredefinedContextMenu { ID = "CM" };
    menu.xItems.AddCommand(2, "Today", "T", "today();");
    menu.xItems.AddCommand(3, "Special", "S", "special();");
    menu.SmartAdd(new MenuCommandItem(2, "Now", "", "", false));
    menu.SmartAdd(new MenuCommandItem(3, "", "", "", false));
    menu.SmartAdd(new MenuCommandItem(0, "Mine", "", "mine();", false));
    Assert.False(menu.SmartAdd("literal text"));
    Assert.Equal(2, menu.xItems.Count);
    var today = (MenuCommandItem)menu.xItems[0];
    Assert.Equal(new[] { "Now", "T", "today();" }, new[] { today.xCommandLabel, today.xCommandKey, today.xOnClickScript });
    Assert.Equal("Mine", ((MenuCommandItem)menu.xItems[1]).xCommandLabel);
  }

  [Fact] // MENU-03: the list in code; an entry moves to just before the target position
  public void MenuListRulesInCode()
  {
    var list = new ContextMenu { ID = "CM" }.xItems;
    Assert.Equal(-1, list.AddCommand(1, "  ", "", ""));
    list.AddCommand(5, "Go to {0}", "", "go('{0}');");
    Assert.Throws<ArgumentException>(() => list.UpdateCommand(9, "X", "", ""));
    Assert.Throws<ArgumentException>(() => list.Add("text"));
    list.UpdateMenuCommandTokens(5, "March", "", "3");
    var item = (MenuCommandItem)list[0];
    Assert.Equal(new[] { "Go to March", "go('3');" }, new[] { item.xCommandLabel, item.xOnClickScript });
    list.UpdateMenuCommandTokens(5, "", "", "");
    Assert.Empty(list);
    foreach (short id in new short[] { 1, 2, 3, 4 }) list.AddCommand(id, "C" + id, "", "");
    list.MoveByID(1, 3);   // before the last entry
    Assert.Equal(new short[] { 2, 3, 1, 4 }, list.Cast<MenuCommandItem>().Select(i => i.xCommandID));
    list.MoveByID(4, 2);   // the last entry back by one
    Assert.Equal(new short[] { 2, 3, 4, 1 }, list.Cast<MenuCommandItem>().Select(i => i.xCommandID));
    Assert.Equal("Ctrl+N", new MenuCommandItem(1, "New", "CTRL+N", "", false).GetCommandKeys(new TrueBrowser()));
  }
}
