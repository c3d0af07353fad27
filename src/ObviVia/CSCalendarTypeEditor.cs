using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Restricts the editor's choices to the CS_Calendar type.
  /// </summary>
  internal class CSCalendarTypeEditor : BaseControlTypeEditor
  {
    protected override void DefineSupportedTypes()
    {
      AddSupportedType(typeof(CS_Calendar));
    }
  }
}
