using System;
using System.ComponentModel;
using System.Web.UI.Design;
using GarlaNia.UITypeEditorClasses;


namespace GarlaNia.ObviVia
{
	/// <summary>
	/// Provides the Type Editor for the BaseDateTextBox xPopupCalendar
	/// </summary>
	internal class BaseDateTextBoxTypeEditor : BaseControlTypeEditor
	{
		/// <summary>
		/// Registers the three date text box types that this editor supports.
		/// </summary>
		protected override void DefineSupportedTypes()
		{
			AddSupportedType(typeof(DateTextBox));
			AddSupportedType(typeof(MonthYearTextBox));
			AddSupportedType(typeof(AnniversaryTextBox));
		}

	}

}
