/*
 * Checks that a popup calendar with a button toggle carries its CssClass on the rendered input.
 */
using GarlaNia.ObviVia;
using GarlaNia.PopupBaseClasses;
using Xunit;

public class PopupCalendarTests
{
  [Fact] // POP-01 (slip 3.1 item 7): the button toggle carries its class
  public void ButtonToggleIsRenderedWithItsClass()
  {
    var popup = new PopupCalendar { ID = "PC1", xToggleType = ToggleType.Button, xToggleImageUrl = "/img/cal.gif", xToggleText = "Pick", CssClass = "tg" };
    var html = Rendering.AtDesignTime(popup, popup.RenderAtDesignTime);
    // The pattern accepts the value and class attributes in either order.
    Assert.Matches("<input[^>]*value=\"Pick\"[^>]*class=\"tg\"|<input[^>]*class=\"tg\"[^>]*value=\"Pick\"", html);
  }
}
