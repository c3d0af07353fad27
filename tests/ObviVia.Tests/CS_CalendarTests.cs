using System;
using System.Web.UI;
using GarlaNia.ObviVia;
using Xunit;

public class CS_CalendarTests
{
  static CS_Calendar Post(string argument, Action<CS_Calendar> setup, out int changed, out MonthViewChangedEventArgs view)
  {
    CS_Calendar cal = null;
    int count = 0; MonthViewChangedEventArgs seen = null;
    TestPage.Run(p => {
      cal = new CS_Calendar { ID = "C1", xTodaysDate = new DateTime(2021, 3, 15) };
      setup?.Invoke(cal);
      cal.OnDateChanged += (s, e) => count++;
      cal.OnMonthViewChanged += (s, e) => seen = e;
      p.Form1.Controls.Add(cal);
    }, "__VIEWSTATE=&__EVENTTARGET=C1&__EVENTARGUMENT=" + Uri.EscapeDataString(argument));
    changed = count; view = seen;
    return cal;
  }

  [Fact] // CAL-02
  public void PostedDateIsSelectedAndRaisesOnDateChanged()
  {
    var cal = Post("3/9/2021", null, out int changed, out _);
    Assert.Equal(new DateTime(2021, 3, 9), cal.xSelectedDate);
    Assert.Equal(1, changed);
  }

  [Fact] // CAL-03
  public void NextMonthRaisesOnMonthViewChangedWithTheNewMonth()
  {
    Post("_NextMonth", null, out _, out var view);
    Assert.NotNull(view);
    Assert.Equal(new[] { 4, 2021, 3, 2021 }, new[] { view.xMonth, view.xYear, view.xPrevMonth, view.xPrevYear });
  }

  [Fact] // CAL-01 (slip 3.1 item 4): no xInitialMonthView falls back to today's month
  public void InitialMonthViewModeWithoutAMonthShowsToday()
  {
    var cal = new CS_Calendar { ID = "C1", xInitialMonthViewMode = InitialMonthViewMode.InitialMonthView, xTodaysDate = new DateTime(2021, 3, 15) };
    var html = Rendering.AtDesignTime(cal, cal.RenderAtDesignTime);
    Assert.Contains("March", html);
    Assert.DoesNotContain("January", html);
  }

  [Fact] // POP-02 (slip 3.1 item 5): a popup calendar has shown no month yet, and _PrevMonth starts from today's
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
}
