using System;
using GarlaNia.ObviVia;
using Xunit;

public class DateTextBoxTests
{
  [Fact] // DTB-01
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
}
