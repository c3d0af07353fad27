/*
 * Tests the month-and-year text box: cleanup of typed text into a month/year string whose date is
 * the first of the month, snapping of the min and max dates to whole months, and the error for a
 * transfer target that is not a month-year picker. The Steps subclass exposes protected PreRender
 * steps, so they run without rendering.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using GarlaNia.ObviVia;
using Xunit;

public class MonthYearTextBoxTests
{
  // Calls the protected steps of PreRender that follow the licence check; the control is not rendered.
  class Steps : MonthYearTextBox
  {
    /// <summary>
    /// These calls prepare what SetupControlAttributes needs, and the empty list and strings fill
    /// its remaining arguments.
    /// </summary>
    public void Attributes() { EnsureChildControls(); xDateTimeFormatInfo = xDateTimeFormatInfo; fTrueBrowser = xTrueBrowser; SetupControlAttributes(new ArrayList(), "", ""); }
    public void MinMax() { CleanupMinMax(); }
  }

  [Fact] // MYTB-01
  public void MonthAndYearAreTheFirstOfTheMonth()
  {
    // With US formatting, the two-digit year 21 is read as 2021 and the day is dropped.
    var box = new MonthYearTextBox { ID = "M1", xDateTimeFormatInfo = Cultures.US, Text = "3/21" };
    box.CleanupDateValue();
    Assert.Equal("3/2021", box.Text);
    Assert.Equal(new DateTime(2021, 3, 1), box.xDate);
  }

  [Fact] // MYTB-03
  public void MinAndMaxAreSnappedToWholeMonths()
  {
    var box = new Steps { ID = "M1", xMinDate = new DateTime(2024, 2, 17), xMaxDate = new DateTime(2024, 2, 17) };
    box.MinMax();
    Assert.Equal(new DateTime(2024, 2, 1), box.xMinDate);
    // The maximum moves to the last day of its month, the 29th because 2024 is a leap year, while
    // the minimum moves to the 1st.
    Assert.Equal(new DateTime(2024, 2, 29), box.xMaxDate);
  }

  [Fact] // MYTB-04 (slip 3.1 item 6)
  public void TransferTargetThatIsNoMonthYearPickerIsNamedAsSuch()
  {
    var box = new Steps { ID = "M1", xAutoTransferToMYPickerID = "L1" };
    Exception error = null;
    TestPage.Run(p => {
      p.Form1.Controls.Add(new Label { ID = "L1" });
      p.Form1.Controls.Add(box);
      // The check runs in Load, once both controls are in the form, so L1 can be found and seen to
      // be a Label.
      p.Load += (s, e) => { try { box.Attributes(); } catch (Exception x) { error = x; } };
    });
    Assert.IsType<ArgumentException>(error);
    Assert.Equal("xAutoTransferToMYPickerID contains L1 which is not a MonthYearPicker class.", error.Message);
  }
}
