using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Restricts the editor's choices to the MonthYearPicker type.
  /// </summary>
  internal class MonthYearPickerTypeEditor : BaseControlTypeEditor
  {
    protected override void DefineSupportedTypes()
    {
      AddSupportedType(typeof(MonthYearPicker));
    }
  }
}
