/*
 * Exercises DateTextBox and its validator. The tests cover the date read and written in the box's
 * own DateTimeFormatInfo, posted text and TextChanged, and the cleanup that rewrites shorthand and
 * throws on impossible dates. They also cover the ServerParser hook, the min/max check and the
 * design-time HTML. Tests that need posted data run a page through TestPage.Run; the rest set Text
 * and call methods directly.
 */
using System;
using GarlaNia.ObviVia;
using Xunit;

public class DateTextBoxTests
{
  [Fact] // DTB-01: the date in the box's own culture
  public void DateIsReadFromTheTextAndWrittenInThePattern()
  {
    var box = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US, Text = "3/7/2021" };
    Assert.Equal(new DateTime(2021, 3, 7), box.xDate);
    box.xAllowMonthNames = AllowMonthNames.Show;
    box.xDate = new DateTime(2021, 3, 7);
    // With month names shown, setting xDate writes the month as its upper-cased abbreviation in
    // place of the number.
    Assert.Equal("MAR/7/2021", box.Text);
    box.Text = "82504";
    // Reading xDate does not turn bare digits into a date: the result is DateTime.MinValue and the
    // box is marked invalid. CleanupDateValue rewrites the same digits.
    Assert.Equal(DateTime.MinValue, box.xDate);
    Assert.False(box.xIsValidDateB);
    // The box's own culture writes the month name, whatever the thread's culture.
    var french = new DateTextBox { ID = "D2", xDateTimeFormatInfo = new System.Globalization.CultureInfo("fr-FR").DateTimeFormat, xAllowMonthNames = AllowMonthNames.Show };
    french.xDate = new DateTime(2021, 3, 7);
    // fr-FR writes dd/MM/yyyy, so the month name sits in the middle. Reading "07/MARS/2021" back
    // gives the same date.
    Assert.Equal("07/MARS/2021", french.Text);
    Assert.Equal(new DateTime(2021, 3, 7), french.xDate);
  }

  [Fact] // DTB-02
  public void PostedTextIsReadAsTheDateAndRaisesTextChanged()
  {
    DateTextBox box = null;
    bool changed = false;
    TestPage.Run(p => {
      box = new DateTextBox { ID = "D1" };
      box.TextChanged += (s, e) => changed = true;
      p.Form1.Controls.Add(box);
    }, "__VIEWSTATE=&D1=+3%2F7%2F2021+");
    Assert.Equal(new DateTime(2021, 3, 7), box.xDate);
    Assert.True(changed);
  }

  [Fact] // DTB-03: shorthand, month names, two-digit years, parts from today, and the errors
  public void CleanupRewritesShorthandAndRefusesImpossibleDates()
  {
    // xTodaysDate fixes today, so any part missing from the text is taken from 13 December 2026.
    var box = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US, xTodaysDate = new DateTime(2026, 12, 13) };
    string Clean(string text) { box.Text = text; box.CleanupDateValue(); return box.Text; }
    // Digits without separators split as month, day and two-digit year: 8, 25, 04 gives 8/25/2004.
    Assert.Equal("8/25/2004", Clean("82504"));
    box.xAllowMonthNames = AllowMonthNames.Yes;
    Assert.Equal("3/7/2021", Clean("mar/7/21"));
    // The two-digit year 21 became 2021, but 50 becomes 1950. "9/7" takes its year from
    // xTodaysDate, and blank text is cleared to "".
    Assert.Equal("9/7/1950", Clean("9/7/50"));
    Assert.Equal("9/7/2026", Clean("9/7"));
    Assert.Equal("", Clean("   "));
    var error = Assert.Throws<ArgumentException>(() => Clean("13/45/2020"));
    // The ArgumentException wraps an ArgumentOutOfRangeException whose ParamName, not Message,
    // holds the text. A 30th of February and year 10000 are refused too.
    Assert.Equal("Month out of range.", ((ArgumentOutOfRangeException)error.InnerException).ParamName);
    Assert.Throws<ArgumentException>(() => Clean("2/30/2021"));
    Assert.Throws<ArgumentException>(() => Clean("1/1/10000"));
  }

  [Fact] // DTB-04
  public void ServerParserHandlesItsOwnWords()
  {
    var box = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US };
    // The handler answers only "xmas" and returns DateTime.MinValue for any other text.
    box.ServerParser += (b, text, last) => text == "xmas" ? new DateTime(2021, 12, 25) : DateTime.MinValue;
    box.Text = "xmas";
    Assert.Equal(new DateTime(2021, 12, 25), box.xDate);
    box.CleanupDateValue();
    // Cleanup replaces the word with the parsed date, written in the culture's pattern.
    Assert.Equal("12/25/2021", box.Text);
  }

  [Fact] // DTB-05: the range check is the box's own; the validator checks the date alone
  public void MinMaxCheckRefusesAnEarlierDate()
  {
    DateTextBox box = null;
    var validator = new DateTextBoxValidator { ID = "V1", ControlToValidate = "D1" };
    TestPage.Run(p => {
      box = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US, xMinDate = new DateTime(2022, 1, 1) };
      p.Form1.Controls.Add(box);
      p.Form1.Controls.Add(validator);
    }, "__VIEWSTATE=&D1=12%2F25%2F2021");
    // The posted 12/25/2021 falls before xMinDate, so TestMinMaxRange throws. The validator still
    // passes, because it checks only that the text is a date.
    Assert.Equal("The date is out of range.", Assert.Throws<ArgumentException>(() => box.TestMinMaxRange()).Message);
    validator.Validate();
    Assert.True(validator.IsValid);
  }

  [Fact] // DTB-06, POP-02, DES-01: the design-time view of the box with its popup toggle, positioned together
  public void DesignTimeViewShowsTheBoxAndItsCalendarToggle()
  {
    var box = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US, Text = "3/7/2021" };
    var html = Rendering.AtDesignTime(box, box.RenderAtDesignTime);
    Assert.Contains("<input type=\"text\" value=\"3/7/2021\" size=\"10\" maxlength=\"10\" name=\"D1\" id=\"D1\" />", html);
    // The popup toggle is a span with the suffix "_PU" holding an image with the suffix "_PU_TG".
    // Its source is under the lower-cased appearance folder.
    Assert.Contains("<span id=\"D1_PU\"><img id=\"D1_PU_TG\" class=\"DTBToggleCalendar\" src=\"/aspnet_client/obvivia/appearance/calendar.jpg\"", html);
    // An absolutely positioned box takes its popup toggle along in a positioned span.
    box = new DateTextBox { ID = "D1", xDateTimeFormatInfo = Cultures.US };
    box.Attributes["style"] = "position:absolute;top:10px";
    html = Rendering.AtDesignTime(box, box.RenderAtDesignTime);
    // The box's absolute position style moves to a wrapping span, so the input and its toggle move
    // together.
    Assert.Contains("<span style='position:absolute;top:10px'><input type=\"text\"", html);
  }
}
