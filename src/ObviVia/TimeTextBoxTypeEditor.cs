/*
 * Design-time control picker for xControlToCompare whose supported types are TimeOfDayTextBox and
 * DurationTextBox.
 */
using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
  internal class TimeTextBoxTypeEditor : BaseControlTypeEditor
  {
    protected override void DefineSupportedTypes()
    {
      AddSupportedType(typeof(TimeOfDayTextBox));
      AddSupportedType(typeof(DurationTextBox));
    }
  }
} 
