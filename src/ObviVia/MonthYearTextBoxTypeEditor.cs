using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Restricts the editor's choices to the MonthYearTextBox type.
  /// </summary>
  internal class MonthYearTextBoxTypeEditor : BaseControlTypeEditor
  {
    protected override void DefineSupportedTypes()
    {
      AddSupportedType(typeof(MonthYearTextBox));
    }
  }
}
