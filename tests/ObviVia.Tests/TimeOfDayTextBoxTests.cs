/*
 * Tests the time-of-day text box under US formatting. It covers reading xTimeSpan from the text,
 * sharing xDateTime with a linked DateTextBox, cleanup of shorthand entries, the min/max check,
 * round-up, design-time markup and the TextChanged postback. Box builds a box outside any page, so
 * most tests call its methods directly.
 */
using System;
using GarlaNia.ObviVia;
using Xunit;

public class TimeOfDayTextBoxTests
{
  static TimeOfDayTextBox Box(string text = "")
  {
    return new TimeOfDayTextBox { ID = "T1", xDateTimeFormatInfo = Cultures.US, Text = text };
  }

  [Fact] // TIME-01
  public void TimeIsReadFromTheText()
  {
    Assert.Equal(new TimeSpan(14, 30, 0), Box("2:30 PM").xTimeSpan);
    // An empty box reports TimeSpan.MinValue as its time and -1 as its total seconds.
    Assert.Equal(TimeSpan.MinValue, Box("").xTimeSpan);
    Assert.Equal(-1, Box("").xTotalSeconds);
  }

  [Fact] // TIME-02: the date and time together, the date pushed to the linked DateTextBox
  public void DateTimeIsSharedWithTheDateTextBox()
  {
    TimeOfDayTextBox time = null;
    DateTextBox date = null;
    TestPage.Run(p => {
      date = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US };
      time = new TimeOfDayTextBox { ID = "T1", xDateTimeFormatInfo = Cultures.US, xDateTextBoxControlID = "D1" };
      p.Form1.Controls.Add(date);
      p.Form1.Controls.Add(time);
      // Setting xDateTime in Load splits the value: the time goes to this box's text and the date
      // to D1, named by xDateTextBoxControlID.
      p.Load += (s, e) => time.xDateTime = new DateTime(2021, 5, 6, 14, 5, 0);
    });
    Assert.Equal("2:05 PM", time.Text);
    Assert.Equal("5/6/2021", date.Text);
    // Reading xDateTime back joins the two boxes again.
    Assert.Equal(new DateTime(2021, 5, 6, 14, 5, 0), time.xDateTime);
  }

  [Fact] // TIME-04: shorthand, PM, midnight, decimal hours and the refusals
  public void CleanupRewritesShorthandTimes()
  {
    var box = Box();
    // Digits without a colon are read as hours, then two minutes: 230 is 2:30, and pm moves it to
    // the afternoon.
    Assert.Equal("2:30 PM", box.GetCleanedUpTimeString("230 pm", true));
    // Without a marker, 930 stays in the morning.
    Assert.Equal("9:30 AM", box.GetCleanedUpTimeString("930", true));
    // 12:15 without a marker is taken as just after midnight.
    Assert.Equal("12:15 AM", box.GetCleanedUpTimeString("12:15", true));
    // A decimal counts hours, so 1.5 is one hour and thirty minutes.
    Assert.Equal("1:30 AM", box.GetCleanedUpTimeString("1.5", true));
    // A marker with no digits cleans up to an empty string instead of throwing.
    Assert.Equal("", box.GetCleanedUpTimeString("pm", true));
    // Seventy-five minutes is out of range, and a decimal hour cannot be combined with minutes, so
    // both calls throw.
    Assert.Throws<ArgumentException>(() => box.GetCleanedUpTimeString("9:75", true));
    Assert.Throws<ArgumentException>(() => box.GetCleanedUpTimeString("1.5:30", true));
    box.Text = "9:";
    // CleanupTimeValue works on Text and reports an incomplete time with this message.
    Assert.Equal("The time is invalid.", Assert.Throws<ArgumentException>(() => box.CleanupTimeValue()).Message);
  }

  [Fact] // TIME-05
  public void TimeOutsideTheLimitsIsRefused()
  {
    var box = Box("6:00 PM");
    box.xMaxTime = new TimeSpan(17, 0, 0);
    Assert.Equal("The time is out of range.", Assert.Throws<ArgumentException>(() => box.TestMinMaxRange()).Message);
    box.Text = "";
    // An empty box passes the range check.
    box.TestMinMaxRange();
  }

  [Fact] // TIME-06
  public void RoundingGoesUpToTheNextStep()
  {
    var box = Box("1:07:30 AM");
    box.xRoundUpMinutes = 15;
    // 1:07:30 rounds up to the next 15-minute step, 1:15, and the seconds leave the text.
    box.ApplyRounding();
    Assert.Equal("1:15 AM", box.Text);
    // A time already on a step is kept, so a second call changes nothing.
    box.ApplyRounding();
    Assert.Equal("1:15 AM", box.Text);
  }

  [Fact] // TIME-07, DES-01
  public void DesignTimeViewShowsTheTime()
  {
    var box = Box("2:30 PM");
    var html = Rendering.AtDesignTime(box, box.RenderAtDesignTime);
    Assert.Contains("<input type=\"text\" value=\"2:30 PM\" size=\"11\" maxlength=\"11\" name=\"T1\" id=\"T1\" />", html);
  }

  [Fact] // TIME-10
  public void PostedTimeRaisesTextChanged()
  {
    TimeOfDayTextBox box = null;
    bool changed = false;
    TestPage.Run(p => {
      box = new TimeOfDayTextBox { ID = "T1", xDateTimeFormatInfo = Cultures.US };
      box.TextChanged += (s, e) => changed = true;
      p.Form1.Controls.Add(box);
    }, "__VIEWSTATE=&T1=2%3A30+PM");
    // The posted T1 value differs from the empty starting text, so TextChanged fires and the time
    // is parsed.
    Assert.True(changed);
    Assert.Equal(new TimeSpan(14, 30, 0), box.xTimeSpan);
  }
}
