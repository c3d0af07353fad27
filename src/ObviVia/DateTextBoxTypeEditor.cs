using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Restricts the editor's choices to the date text box types.
  /// </summary>
  internal class DateTextBoxTypeEditor : BaseControlTypeEditor
  {
    protected override void DefineSupportedTypes()
    {
      AddSupportedType(typeof(DateTextBox));
      AddSupportedType(typeof(AnniversaryTextBox));
    }
  }
}
