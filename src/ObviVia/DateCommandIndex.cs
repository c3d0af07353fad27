using System;

namespace GarlaNia.ObviVia
{
	/// <summary>
	/// Command ids of the date text boxes, used for their keys and context menu items.
	/// DateTextBox.js uses the same numbers.
	/// </summary>
	public enum DateCommandIndex
	{
		Popup = 20,
		PopupMonthYearPicker = 22,
		// The placeholder menu item that CleanupContextMenu removes.
		Set = 100
	}
}
