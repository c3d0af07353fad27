/*
 * Tests the month-and-year picker: its design-time markup, how posted hidden fields and down-level
 * link arguments set xMonth and xYear and raise OnDateChanged, and the popup variant's toggle
 * image. Rendering.AtDesignTime renders through a page's life cycle, and TestPage.Run posts form
 * data that the picker reads during the request.
 */
using System;
using System.Web.UI;
using GarlaNia.ObviVia;
using Xunit;

public class MonthYearPickerTests
{
  [Fact] // MYP-01, DES-01
  public void DesignTimeViewShowsTheMonthAndYearCells()
  {
    var picker = new MonthYearPicker { ID = "M1", xMonth = 5, xYear = 2024, xMinDate = new DateTime(2021, 3, 1) };
    var html = Rendering.AtDesignTime(picker, picker.RenderAtDesignTime);
    Assert.Contains("<div id=\"M1\" class=\"MYPMonthYearPicker\"", html);
    Assert.Contains("<td id=\"M1_MC_0\" class=\"MYPMonthCell\">Jan</td>", html);
    // xMonth is 1-based, so month 5 marks the cell at index 4, May, as selected.
    Assert.Contains("<td id=\"M1_MC_4\" class=\"MYPSelectedMonthCell\">May</td>", html);
    // The year cells start at 2019 here, and that year is marked out of range because it lies
    // before the xMinDate year of 2021.
    Assert.Contains("<td id=\"M1_YC_0\" class=\"MYPOutOfRangeCell\">2019</td>", html);
  }

  [Fact] // MYP-02: the hidden fields of a scripted choice (the month is 1-12)
  public void PostedMonthAndYearRaiseOnDateChanged()
  {
    MonthYearPicker picker = null;
    int changed = 0;
    TestPage.Run(p => {
      picker = new MonthYearPicker { ID = "M1" };
      picker.OnDateChanged += (s, e) => changed++;
      p.Form1.Controls.Add(picker);
    }, "__VIEWSTATE=&M1_Month=4&M1_Year=2023");
    Assert.Equal(new[] { 4, 2023 }, new int[] { picker.xMonth, picker.xYear });
    Assert.Equal(1, changed);
  }

  [Fact] // MYP-03: down-level links: a year, a month (0-based), paging by ten years within the range
  public void DownLevelLinksChooseAndPage()
  {
    var picker = new MonthYearPicker { ID = "M1", xMaxDate = new DateTime(2030, 6, 30) };
    int changed = 0;
    picker.OnDateChanged += (s, e) => changed++;
    var handler = (IPostBackEventHandler)picker;
    handler.RaisePostBackEvent("Y2022");
    // The month in a link argument is 0-based, so M4 selects May and xMonth becomes 5.
    handler.RaisePostBackEvent("M4");
    Assert.Equal(new[] { 5, 2022 }, new int[] { picker.xMonth, picker.xYear });
    // Choosing the year that is already selected raises no further OnDateChanged, so the count
    // stays at two after three events.
    handler.RaisePostBackEvent("Y2022");
    Assert.Equal(2, changed);
    // Paging starts from the years last shown (2017 to 2026 for 2022).
    Rendering.AtDesignTime(picker, picker.RenderAtDesignTime);
    // The next page of ten years starts at 2027, one past 2026, the last year shown.
    handler.RaisePostBackEvent("_NextYears");
    Assert.Equal(2027, picker.xYear);
    handler.RaisePostBackEvent("_NextYears");
    // The following page would start beyond the xMaxDate year, so the year is held at 2030.
    Assert.Equal(2030, picker.xYear);
  }

  [Fact] // MYP-04: the popup picker's toggle
  public void PopupPickerShowsItsToggle()
  {
    var popup = new PopupMonthYearPicker { ID = "PP" };
    var html = Rendering.AtDesignTime(popup, popup.RenderAtDesignTime);
    Assert.Equal("<span id=\"PP\"><img id=\"PP_TG\" class=\"MYPTogglePicker\" src=\"/aspnet_client/obvivia/appearance/smalldownarrow.gif\" align=\"top\" /></span>", html);
  }
}
