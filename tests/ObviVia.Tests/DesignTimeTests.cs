/*
 * Drives design-time support without a designer host. A type editor is fed a hand-built
 * property-grid context, control builders are made as the page parser makes them, and converters
 * are read through TypeDescriptor. Each test checks what a designer would show or accept: the
 * control ids offered, the child control types of inner tags, and the text for nested controls,
 * collections and durations.
 */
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
    /// <summary>
    /// Offered records the items the editor put in its drop-down. Pick is the item chosen for the
    /// user before the editor reads the choice back.
    /// </summary>
    public string[] Offered;
    public string Pick;
    public void OnComponentChanged() { }
    public bool OnComponentChanging() => true;
    /// <summary>
    /// Only the editor service is supplied, and it is this object, so the editor's list reaches
    /// DropDownControl below.
    /// </summary>
    public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
    public void DropDownControl(System.Windows.Forms.Control control)
    {
      // The editor is expected to pass a ListBox; any other control makes this cast throw.
      var list = (ListBox)control;
      Offered = list.Items.Cast<object>().Select(o => (string)o).ToArray();
      // Selecting here stands in for the user's click. When DropDownControl returns, the editor
      // reads the selected item as the new value.
      list.SelectedItem = Pick;
    }
    public void CloseDropDown() { }
    public DialogResult ShowDialog(Form dialog) => DialogResult.OK;
  }

  [Fact] // DES-04
  public void RangeEndEditorListsTheOtherDateTextBoxesOfItsTypes()
  {
    // The container plays the designer's page, whose components the editor searches for
    // candidates.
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
    // Only "End" and "Anniv" are offered, in the container's order. The edited box itself, the
    // MonthYearTextBox and the TimeOfDayTextBox are left out.
    Assert.Equal(new[] { "End", "Anniv" }, context.Offered);
  }

  // The builder that the page parser makes for a control's tag.
  static ControlBuilder Builder(Type type) => ControlBuilder.CreateBuilderFromType(null, null, type, type.Name, "X1", new Hashtable(), 1, "Default.aspx");

  [Fact] // DES-06: the inner tags of the date boxes, the popup calendar and the quick date menu
  public void ControlBuildersMapTheInnerTags()
  {
    var dates = Builder(typeof(DateTextBox));
    Assert.Equal(typeof(PopupCalendarForDateTextBox), dates.GetChildControlType("xPopupCalendar", new Hashtable()));
    Assert.Equal(typeof(NestedPredefinedContextMenu), dates.GetChildControlType("xContextMenu", new Hashtable()));
    // Whitespace between inner tags is not kept as literal controls.
    Assert.False(dates.AllowWhitespaceLiterals());
    var months = Builder(typeof(MonthYearTextBox));
    // Inner tag names match without regard to case, as these all-lower and all-upper forms show.
    Assert.Equal(typeof(PopupMonthYearPickerForMYTextBox), months.GetChildControlType("xpopupmonthyearpicker", new Hashtable()));
    Assert.Equal(typeof(NestedPredefinedContextMenu), months.GetChildControlType("XCONTEXTMENU", new Hashtable()));
    Assert.Equal(typeof(NestedCS_Calendar), Builder(typeof(PopupCalendar)).GetChildControlType("xCalendar", new Hashtable()));
    // An inner tag that QuickDateMenu does not know is refused with ArgumentException.
    Assert.Throws<ArgumentException>(() => Builder(typeof(QuickDateMenu)).GetChildControlType("asp:Label", new Hashtable()));
  }

  [Fact] // DES-03: a nested sub-control shows as a link to its editor
  public void NestedControlsShowAsALinkToTheirEditor()
  {
    var converter = TypeDescriptor.GetProperties(typeof(DateTextBox))["xPopupCalendar"].Converter;
    // The converter shows a fixed link text instead of the nested control's contents.
    Assert.Equal("Click here to edit", converter.ConvertTo(new PopupCalendarForDateTextBox(), typeof(string)));
  }

  [Fact] // DES-05: the collection summaries and the duration converter
  public void ConvertersSummariseCollectionsAndDurations()
  {
    var dates = new SpecialDates { ID = "SD1" };
    var summary = TypeDescriptor.GetProperties(dates)["xDates"].Converter;
    // The collection summary counts the items and picks the singular for one, as in "1 menu
    // command".
    Assert.Equal("0 items", summary.ConvertTo(dates.xDates, typeof(string)));
    var menu = new GarlaNia.CS_MenuControls.ContextMenu { ID = "CM" };
    menu.xItems.AddCommand(1, "One", "", "");
    Assert.Equal("1 menu command", TypeDescriptor.GetProperties(menu)["xItems"].Converter.ConvertTo(menu.xItems, typeof(string)));
    var duration = TypeDescriptor.GetProperties(typeof(DurationTextBox))["xMaxTime"].Converter;
    Assert.Equal(TimeSpan.MinValue, duration.ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, ""));
    // Empty text converts to TimeSpan.MinValue. Output is written in total hours, so 1 day and 2
    // hours becomes 26.
    Assert.Equal("26:05:07", duration.ConvertTo(null, System.Globalization.CultureInfo.InvariantCulture, new TimeSpan(1, 2, 5, 7), typeof(string)));
  }
}
