using System;
using System.Collections;
using System.Web.UI.WebControls;
using GarlaNia.ObviVia;
using Xunit;

public class MonthYearTextBoxTests
{
  // Calls the attribute setup that PreRender runs for a scripted browser; the control is not rendered.
  class AttributeSetup : MonthYearTextBox
  {
    public void Run() { EnsureChildControls(); xDateTimeFormatInfo = xDateTimeFormatInfo; fTrueBrowser = xTrueBrowser; SetupControlAttributes(new ArrayList(), "", ""); }
  }

  [Fact] // MYTB-03 (slip 3.1 item 6)
  public void TransferTargetThatIsNoMonthYearPickerIsNamedAsSuch()
  {
    var box = new AttributeSetup { ID = "M1", xAutoTransferToMYPickerID = "L1" };
    Exception error = null;
    TestPage.Run(p => {
      p.Form1.Controls.Add(new Label { ID = "L1" });
      p.Form1.Controls.Add(box);
      p.Load += (s, e) => { try { box.Run(); } catch (Exception x) { error = x; } };
    });
    Assert.IsType<ArgumentException>(error);
    Assert.Equal("xAutoTransferToMYPickerID contains L1 which is not a MonthYearPicker class.", error.Message);
  }
}
