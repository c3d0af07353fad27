using System;

namespace GarlaNia.ObviVia
{
	/// <summary>
	/// The command ids that CS_Calendar writes into its CmdKeys attribute. They are the ids of the
	/// calendar's own context menu items for the same commands, and CSCalendar.js uses the same numbers.
	/// </summary>
	public enum ClientCommands
	{
		Today = 2,
		Special = 3,
		PrevMonth = 12,
		NextMonth = 13,
		MonthYearPicker = 14,
		Help = 21,
		Apply = 30,
		Close = 31,
		Clear = 32,
		ShowSelection = 33,
		JumpBackMonth = 34,
		JumpForwardMonth = 35
	}
}
