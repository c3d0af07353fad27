using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Web.UI;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GarlaNia.CS_MenuControls;
using GarlaNia.ObviVia;
using Xunit;

public class DesignTimeTests
{
  // What a property grid hands to a type editor: the context of the edited property and the editor service.
  class GridContext : ITypeDescriptorContext, IWindowsFormsEditorService
  {
    public IContainer Container { get; set; }
    public object Instance { get; set; }
    public PropertyDescriptor PropertyDescriptor { get; set; }
    public string[] Offered;
    public string Pick;
    public void OnComponentChanged() { }
    public bool OnComponentChanging() => true;
    public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
    public void DropDownControl(System.Windows.Forms.Control control)
    {
      var list = (ListBox)control;
      Offered = list.Items.Cast<object>().Select(o => (string)o).ToArray();
      list.SelectedItem = Pick;
    }
    public void CloseDropDown() { }
    public DialogResult ShowDialog(Form dialog) => DialogResult.OK;
  }

  [Fact] // DES-03
  public void RangeEndEditorListsTheOtherDateTextBoxesOfItsTypes()
  {
    var container = new Container();
    var start = new DateTextBox { ID = "Start" };
    container.Add(start, "Start");
    container.Add(new DateTextBox { ID = "End" }, "End");
    container.Add(new AnniversaryTextBox { ID = "Anniv" }, "Anniv");
    container.Add(new MonthYearTextBox { ID = "MY" }, "MY");
    container.Add(new TimeOfDayTextBox { ID = "T" }, "T");
    var property = TypeDescriptor.GetProperties(start)["xRangeEndControlID"];
    var context = new GridContext { Container = container, Instance = start, PropertyDescriptor = property, Pick = "End" };
    var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
    Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(context));
    Assert.Equal("End", editor.EditValue(context, context, ""));
    Assert.Equal(new[] { "End", "Anniv" }, context.Offered);
  }

  [Fact] // DES-05
  public void DateTextBoxBuilderMapsItsInnerTags()
  {
    var builder = ControlBuilder.CreateBuilderFromType(null, null, typeof(DateTextBox), "DateTextBox", "D1", new Hashtable(), 1, "Default.aspx");
    Assert.Equal(typeof(PopupCalendarForDateTextBox), builder.GetChildControlType("xPopupCalendar", new Hashtable()));
    Assert.Equal(typeof(NestedPredefinedContextMenu), builder.GetChildControlType("xContextMenu", new Hashtable()));
  }
}
