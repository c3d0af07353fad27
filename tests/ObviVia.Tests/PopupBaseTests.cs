using System;
using System.Web.UI.WebControls;
using GarlaNia.ObviVia;
using GarlaNia.PopupBaseClasses;
using Xunit;

public class PopupBaseTests
{
  [Fact] // PB-01: the toggle of a popup control; an image toggle without an image falls back to its text, a button needs none
  public void ToggleIsTheImageOrItsText()
  {
    var popup = new PopupCalendar { ID = "PC", xToggleType = ToggleType.Image, xToggleImageUrl = "/Img/Cal.GIF", CssClass = "tg" };
    Assert.Equal("<span id=\"PC\"><img id=\"PC_TG\" class=\"tg\" src=\"/Img/Cal.GIF\" align=\"top\" /></span>",
      Rendering.AtDesignTime(popup, popup.RenderAtDesignTime));
    var text = new PopupCalendar { ID = "PC", xToggleType = ToggleType.Image, xToggleImageUrl = "", xToggleText = "Pick" };
    Assert.Equal("<span id=\"PC\"><span id=\"PC_TG\">Pick</span></span>", Rendering.AtDesignTime(text, text.RenderAtDesignTime));
    var button = new PopupCalendar { ID = "PC", xToggleType = ToggleType.Button, xToggleImageUrl = "", xToggleText = "Pick" };
    Assert.Contains("<input name=\"PC_TG\" id=\"PC_TG\" type=\"button\" value=\"Pick\"", Rendering.AtDesignTime(button, button.RenderAtDesignTime));
  }

  [Fact] // PB-02: a plain panel has no licence check: the whole page renders
  public void PanelIsPositionedWithItsStyle()
  {
    var (_, html, error) = TestPage.Run(p => p.Form1.Controls.Add(new PopupBasePanel {
      ID = "P1", xPositioning = Positioning.Absolute, xTop = Unit.Pixel(10), xLeft = Unit.Pixel(20), xZOrder = 5, xInitiallyVisibleB = false }));
    Assert.Null(error);
    Assert.Matches("<div id=\"P1\" IsPopup=\"true\" style=\"position:absolute;top:10px;left:20px;z-index:5;visibility:hidden;\">", html);
  }
}
