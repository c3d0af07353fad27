using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using GarlaNia.ObviVia;
using Xunit;

public class CS_CalendarTests
{
  static CS_Calendar Post(string argument, Action<CS_Calendar> setup, out int changed, out MonthViewChangedEventArgs view, string fields = "", string userAgent = TestPage.Chromium)
  {
    CS_Calendar cal = null;
    int count = 0; MonthViewChangedEventArgs seen = null;
    TestPage.Run(p => {
      cal = new CS_Calendar { ID = "C1", xTodaysDate = new DateTime(2021, 3, 15) };
      setup?.Invoke(cal);
      cal.OnDateChanged += (s, e) => count++;
      cal.OnMonthViewChanged += (s, e) => seen = e;
      p.Form1.Controls.Add(cal);
    }, "__VIEWSTATE=&__EVENTTARGET=C1&__EVENTARGUMENT=" + Uri.EscapeDataString(argument) + fields, userAgent);
    changed = count; view = seen;
    return cal;
  }

  [Fact] // CAL-03: a down-level day link posts the date
  public void PostedDateIsSelectedAndRaisesOnDateChanged()
  {
    var cal = Post("3/9/2021", null, out int changed, out _);
    Assert.Equal(new DateTime(2021, 3, 9), cal.xSelectedDate);
    Assert.Equal(1, changed);
  }

  [Fact] // CAL-04
  public void NextMonthRaisesOnMonthViewChangedWithTheNewMonth()
  {
    Post("_NextMonth", null, out _, out var view);
    Assert.NotNull(view);
    Assert.Equal(new[] { 4, 2021, 3, 2021 }, new[] { view.xMonth, view.xYear, view.xPrevMonth, view.xPrevYear });
  }

  [Fact] // CAL-01, DES-01 (slip 3.1 item 4): no xInitialMonthView falls back to today's month; one day grid
  public void InitialMonthViewModeWithoutAMonthShowsToday()
  {
    var cal = new CS_Calendar { ID = "C1", xInitialMonthViewMode = InitialMonthViewMode.InitialMonthView, xTodaysDate = new DateTime(2021, 3, 15) };
    var html = Rendering.AtDesignTime(cal, cal.RenderAtDesignTime);
    Assert.Contains("March", html);
    Assert.DoesNotContain("January", html);
    Assert.Single(Regex.Matches(html, "id=\"C1_42\""));
    // A repaint as the designer runs it: children created earlier, cleared, then rendered again.
    html = Rendering.AtDesignTime(cal = new CS_Calendar { ID = "C1" }, () => { _ = cal.xSelectedDate; cal.Controls.Clear(); cal.RenderAtDesignTime(); });
    Assert.Single(Regex.Matches(html, "id=\"C1_DayHeader\""));
    Assert.Single(Regex.Matches(html, "id=\"C1_42\""));
  }

  [Fact] // CAL-04 (slip 3.1 item 5): a popup calendar has shown no month yet, and _PrevMonth starts from today's
  public void PrevMonthOnAPopupCalendarStartsFromTheMonthItShows()
  {
    MonthViewChangedEventArgs view = null;
    var popup = new PopupCalendar { ID = "PC1" };
    TestPage.Run(p => {
      p.Form1.Controls.Add(popup);
      popup.xCalendar.xTodaysDate = new DateTime(2021, 3, 15);
      popup.xCalendar.OnMonthViewChanged += (s, e) => view = e;
      p.Load += (s, e) => ((IPostBackEventHandler)popup.xCalendar).RaisePostBackEvent("_PrevMonth");
    });
    Assert.Equal(new[] { 2, 2021, 3, 2021 }, new[] { view.xMonth, view.xYear, view.xPrevMonth, view.xPrevYear });
  }

  [Fact] // CAL-02: the hidden fields of a scripted click (the month is 0-based)
  public void PostedHiddenFieldsSelectTheDay()
  {
    var cal = Post("", null, out int changed, out _, "&C1_Day=15&C1_Month=0&C1_Year=2024");
    Assert.Equal(new DateTime(2024, 1, 15), cal.xSelectedDate);
    Assert.Equal(1, changed);
    cal = Post("", c => c.xSelectedDate = new DateTime(2024, 1, 15), out changed, out _, "&C1_Day=0&C1_Month=0&C1_Year=0");
    Assert.True(cal.xIsEmpty);
  }

  const string Lynx = "Lynx/2.8.9rel.1 libwww-FM/2.14 SSL-MM/1.4.1";

  [Fact] // CAL-05: the footer commands, which post back from down-level browsers
  public void TodayAndClearCommandsChangeTheSelection()
  {
    var cal = Post("_Today", null, out int changed, out var view, "", Lynx);
    Assert.Equal(new DateTime(2021, 3, 15), cal.xSelectedDate);
    Assert.Equal(1, changed);
    Assert.Null(view);
    cal = Post("_Today", c => { c.xInitialMonthViewMode = InitialMonthViewMode.InitialMonthView; c.xInitialMonthView = new DateTime(2020, 1, 1); }, out changed, out view, "", Lynx);
    Assert.Equal(new[] { 3, 2021, 1, 2020 }, new[] { view.xMonth, view.xYear, view.xPrevMonth, view.xPrevYear });
    cal = Post("_Clear", c => c.xSelectedDate = new DateTime(2021, 3, 9), out changed, out _, "", Lynx);
    Assert.True(cal.xIsEmpty);
    Assert.Equal(1, changed);
    // The current date in the footer is written in the calendar's own culture.
    cal = new CS_Calendar { ID = "C1", xDateTimeFormatInfo = new System.Globalization.CultureInfo("fr-FR").DateTimeFormat,
      xSelectedDate = new DateTime(2021, 3, 7), xCurrentDatePlacement = FooterRowPlacement.FirstRow, xCurrentDateFormat = DateFormat.Long };
    Assert.Contains(">dimanche 7 mars 2021<", Rendering.AtDesignTime(cal, cal.RenderAtDesignTime, Lynx));
  }

  [Fact] // CAL-06: the header picker posts its month (1-12) and year
  public void MonthYearPickerPostShowsThatMonth()
  {
    Post("_MYP", null, out _, out var view, "&C1_MYP_PN_Year=2023&C1_MYP_PN_Month=4");
    Assert.Equal(new[] { 4, 2023, 3, 2021 }, new[] { view.xMonth, view.xYear, view.xPrevMonth, view.xPrevYear });
  }

  // Exposes the protected view state methods; the control is not rendered.
  class State : CS_Calendar
  {
    public object Save() { return SaveViewState(); }
    public void Load(object pState) { LoadViewState(pState); }
  }

  [Fact] // CAL-09: the selection and the month viewed survive the round trip; view state cannot be turned off
  public void SelectionAndViewPersistInViewState()
  {
    var first = new State { ID = "C1", xTodaysDate = new DateTime(2021, 3, 15), xSelectedDate = new DateTime(2021, 3, 9), xMinDate = new DateTime(2020, 1, 1) };
    ((IPostBackEventHandler)first).RaisePostBackEvent("_NextMonth");
    var second = new State { ID = "C1" };
    second.Load(first.Save());
    Assert.Equal(new DateTime(2021, 3, 9), second.xSelectedDate);
    Assert.Equal(new DateTime(2020, 1, 1), second.xMinDate);
    MonthViewChangedEventArgs view = null;
    second.OnMonthViewChanged += (s, e) => view = e;
    ((IPostBackEventHandler)second).RaisePostBackEvent("_NextMonth");
    Assert.Equal(new[] { 5, 2021, 4, 2021 }, new[] { view.xMonth, view.xYear, view.xPrevMonth, view.xPrevYear });
    Assert.ThrowsAny<Exception>(() => second.EnableViewState = false);
  }

  [Fact] // CAL-10
  public void OverrideStylesClearsTheClassNames()
  {
    CS_Calendar cal = null;
    TestPage.Run(p => {
      cal = new CS_Calendar { ID = "C1" };
      p.Form1.Controls.Add(cal);
      p.Load += (s, e) => cal.OverrideStyles(true, "Arial", "8pt", System.Drawing.Color.Blue, "", "", System.Drawing.Color.Empty, "", "", System.Drawing.Color.Empty);
    });
    Assert.Equal("", cal.CssClass);
    Assert.Equal("", cal.xDayCSSClass);
    Assert.Equal("Arial", cal.Font.Names[0]);
  }
}
