using System;
using System.Text;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web.UI.WebControls;
using GarlaNia.UITypeEditorClasses;
using GarlaNia.PopupBaseClasses;



namespace GarlaNia.ObviVia
{
	/// <summary>
	/// This provides a textbox that allows you to enter a month and year. It uses the current culture's date separator
	/// and month-year format for both finding and reporting dates.
	/// </summary>
	[
	 ToolboxData("<{0}:MonthYearTextBox runat=server></{0}:MonthYearTextBox>"),
	 ControlBuilder(typeof(MonthYearTextBoxControlBuilder))
	]
	public class MonthYearTextBox : BaseDateTextBox
	{
		protected string fAutoTransferToMYPickerID = "";

		/// <summary>
		/// These defaults must match the DefaultValue attributes on the overrides below. The
		/// designer uses those attributes to decide what to persist and what Reset restores.
		/// </summary>
		public MonthYearTextBox()
		{
			xTodayCommandName = "This Month";
			xPopupCommandName = "Month Year Picker";
			xNextMonthCommandKeys = "UP . + >";
			xPrevMonthCommandKeys = "DOWN , - <";
			xNextYearCommandKeys = "PAGEUP";
			xPrevYearCommandKeys = "PAGEDOWN";
			xPopupCommandKeys = "M";
			// This matches the DefaultValue(false) on the xEnableContextMenuB override.
			xEnableContextMenuB = false;
		}

		#region "BEHAVIORAL DEFAULTS"

		/// <summary>
		/// Sets the xTodayCommandName property of the control. 
		/// This overrides the base one so ADO.NET designers can set the value to "This Month"
		/// </summary>
		/// <remarks>Part of an ADO.NET designer.</remarks>
		[
		DefaultValue("This Month")
		]
		public override string xTodayCommandName
		{
			get
			{
				return base.xTodayCommandName;
			}
			set
			{
				base.xTodayCommandName = value;
			}
		}

		/// <summary>
		/// Sets the xNextDayCommandName property of the control. 
		/// This overrides the base to hide it.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xNextDayCommandName
		{
			// The day commands are hidden and not persisted, because this control enters only a
			// month and year.
			get
			{
				return base.xNextDayCommandName;
			}
			set
			{
				base.xNextDayCommandName = value;
			}
		}

		/// <summary>
		/// Sets the xPrevDayCommandName property of the control. 
		/// This overrides the base to hide it.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xPrevDayCommandName
		{
			get
			{
				return base.xPrevDayCommandName;
			}
			set
			{
				base.xPrevDayCommandName = value;
			}
		}

		/// <summary>
		/// Sets the xPopupCommandName property of the control. 
		/// This overrides the base one so ADO.NET designers can set the value to "Month Year Picker"
		/// </summary>
		/// <remarks>Part of an ADO.NET designer.</remarks>
		[DefaultValue("Month Year Picker")]
		public override string xPopupCommandName
		{
			get
			{
				return base.xPopupCommandName;
			}
			set
			{
				base.xPopupCommandName = value;
			}
		}

		/// <summary>
		/// This overrides the base to hide it.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xNextDayCommandKeys
		{
			get
			{
				return base.xNextDayCommandKeys;
			}
			set
			{
				base.xNextDayCommandKeys = value;
			}
		}

		/// <summary>
		/// This overrides the base to hide it.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xPrevDayCommandKeys
		{
			get
			{
				return base.xPrevDayCommandKeys;
			}
			set
			{
				base.xPrevDayCommandKeys = value;
			}
		}


		/// <summary>
		/// Overriding the base to set the default value. This property will be exposed at designtime.
		/// Default is "UP . + >"
		/// </summary>
		/// <remarks>
		/// For some reason, shift + . doesn't work for '>' in Firefox. Same with shift + , and '<'
		/// </remarks>
		[DefaultValue("UP . + >")]
		public override string xNextMonthCommandKeys
		{
			get
			{
				return base.xNextMonthCommandKeys;
			}
			set
			{
				base.xNextMonthCommandKeys = value;
			}
		}

		/// <summary>
		/// Overriding the base to set the default value. This property will be exposed at designtime.
		/// Default is "DOWN , - <"
		/// </summary>
		/// <remarks>
		/// For some reason, shift + , doesn't work for '<' in Firefox
		/// </remarks>
		[DefaultValue("DOWN , - <")]
		public override string xPrevMonthCommandKeys
		{
			get
			{
				return base.xPrevMonthCommandKeys;
			}
			set
			{
				base.xPrevMonthCommandKeys = value;
			}
		}

		/// <summary>
		/// Overriding the base to set the default value. This property will be exposed at designtime.
		/// Default is "PAGEUP"
		/// </summary>
		[DefaultValue("PAGEUP")]
		public override string xNextYearCommandKeys
		{
			get
			{
				return base.xNextYearCommandKeys;
			}
			set
			{
				base.xNextYearCommandKeys = value;
			}
		}

		/// <summary>
		/// Overriding the base to set the default value. This property will be exposed at designtime.
		/// Default is "PAGEDOWN"
		/// </summary>
		[DefaultValue("PAGEDOWN")]
		public override string xPrevYearCommandKeys
		{
			get
			{
				return base.xPrevYearCommandKeys;
			}
			set
			{
				base.xPrevYearCommandKeys = value;
			}
		}


		/// <summary>
		/// Overriding the base to set the default value.
		/// One or more keystrokes that will invoke the command. Separate each key with spaces. Aside from letters, use these terms:
		/// ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE
		/// </summary>
		[
		 Description("One or more keystrokes that will invoke the Popup MonthYearPicker command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
		 DefaultValue("M")
		]
		public override string xPopupCommandKeys
		{
			get
			{
				return base.xPopupCommandKeys;
			}
			set
			{
				base.xPopupCommandKeys = value;
			}
		}



		/// <summary>
		/// This overrides the base xRangeEndControlID property to use the custom type editor to return a MonthYearTextBox.
		/// </summary>
		[
		Description("Links to another MonthYearTextBox control that reflects the end of a date range."),
		Editor(typeof(GarlaNia.ObviVia.MonthYearTextBoxTypeEditor), typeof(UITypeEditor))
		]
		public override string xRangeEndControlID
		{
			get
			{
				return base.xRangeEndControlID;
			}
			set
			{
				base.xRangeEndControlID = value;
			}
		}

		/// <summary>
		/// This overrides the base xRangeMinDays property, setting it to Browsable(false).
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override Int16 xRangeMinDays
		{
			// Hidden from the designer and not persisted.
			get
			{
				return base.xRangeMinDays;
			}
			set
			{
				base.xRangeMinDays = value;
			}
		}

		/// <summary>
		/// Connects this control to a MonthYearPicker. Use it when the PopupMonthYearPicker control isn't enabled on this control.
		/// </summary>
		[
		 Category("Behavior"),
		 DefaultValue(""),
		 Description("Connects this control to a MonthYearPicker. Use it when the PopupMonthYearPicker control isn't enabled on this control."),
		 Editor(typeof(GarlaNia.ObviVia.MonthYearPickerTypeEditor), typeof(UITypeEditor)),
		 System.ComponentModel.MergableProperty(false)
		]
		public string xAutoTransferToMYPickerID
		{
			get
			{
				return fAutoTransferToMYPickerID;
			}
			set
			{
				// Stored trimmed, so a whitespace-only ID counts as empty in
				// SetupControlAttributes.
				fAutoTransferToMYPickerID = value.Trim();
			}
		}


		#endregion

		protected override string GetUnneededShortDateCharacter()
		{
			// "d" is this class's character for GetUnneededShortDateCharacter.
			return "d";
		}

		#region "POPUP PROPERTIES"

		/// <summary>
		/// Adds the popup MonthYearPicker button to the right of the textbox.
		/// </summary>
		[
		Category("Popup MonthYearPicker"),
		Description("Adds the popup MonthYearPicker button to the right of the textbox.")
		]
		public override bool xShowPopupB
		{
			get
			{
				return base.xShowPopupB;
			}
			set
			{
				base.xShowPopupB = value;
			}
		}

		/// <summary>
		/// This overrides the base's xEnableContextMenuB to have a default of false. 
		/// </summary>
		[
		DefaultValue(false)
		]
		public override bool xEnableContextMenuB
		{
			get
			{
				return base.xEnableContextMenuB;
			}
			set
			{
				base.xEnableContextMenuB = value;
			}
		}




		/// <summary>
		/// The popup MonthYearPicker control. 
		/// </summary>
		[
		Category("Popup MonthYearPicker"),
		Description("The popup MonthYearPicker control."),
		TypeConverter(typeof(PropertyGridTypeConverter)),
		Editor(typeof(PropertyGridUITypeEditor), typeof(UITypeEditor)),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		System.ComponentModel.MergableProperty(false)
		]
		public virtual PopupMonthYearPickerForMYTextBox xPopupMonthYearPicker
		{
			get
			{
				// Ensures fPopupCalendar exists before the type check. It throws when a popup of
				// another type is present.
				EnsureChildControls();
				if(fPopupCalendar is PopupMonthYearPickerForMYTextBox)
				{
					return (PopupMonthYearPickerForMYTextBox)fPopupCalendar;
				}
				else
				{
					throw new System.Exception("xPopupMonthYearPicker is not a PopupMonthYearPickerForMYTextBox class.");
				}
			}
		}

		/// <summary>
		/// Identifies the subcontrol as the custom xPopupMonthYearPicker.
		/// Also sets the fPopupCalendar class variable so its easy to access.
		/// </summary>
		/// <param name="pObject"></param>
		protected override void AddParsedSubObject(object pObject)
		{
			if(pObject is PopupMonthYearPickerForMYTextBox)
			{
				fPopupCalendar = (PopupMonthYearPickerForMYTextBox)pObject;
				// The popup ID comes from the owner's ID, so an owner "Start" gives "Start_PU".
				fPopupCalendar.ID = this.ID + "_PU";
				// Must record xPopupMonthYear.fOwner here because we aren't positive it will be called before the Get/Setter
				((PopupMonthYearPickerForMYTextBox)pObject).fOwner = this;
			}
			else
			{
				base.AddParsedSubObject(pObject);
			}
		}

		protected override GarlaNia.PopupBaseClasses.PopupBase CreatePopupCalendar()
		{
			// The owner is passed here, as AddParsedSubObject sets fOwner for a parsed picker.
			return new PopupMonthYearPickerForMYTextBox(this);
		}
		#endregion

		#region "HTML GENERATION"
		protected override void CreateKeyboardCommands(StringBuilder pAttributeText)
		{
			base.CreateKeyboardCommands(pAttributeText);

			if (this.xShowPopupB)
			{
				// Firefox/Mozilla/etc., may attribute popups but the commands aren't that easy to support.
				// The problem is in firing an OnClick event on the popup image button.

				if (fTrueBrowser.xSupportsPopupsB)
				{
					// The popup key uses the PopupMonthYearPicker command index, where DateTextBox
					// uses Popup.
					CommonFunctions.AddCommandKeys(pAttributeText, xPopupCommandKeys, (int)DateCommandIndex.PopupMonthYearPicker, fTrueBrowser);
				}
			}
		}






		protected override void SetupControlAttributes(ArrayList pCustomAttributes, string pRangeStartControlId, string pRangeEndControlId)
		{
			base.SetupControlAttributes(pCustomAttributes, pRangeStartControlId, pRangeEndControlId);

			if (this.xAutoTransferToMYPickerID != "")
			{
				// Handle reference to the MonthYearPicker
				Control c = GarlaNia.ObviVia.CommonFunctions.FindControlByID(this, xAutoTransferToMYPickerID);
				if (c == null)
				{
					throw new ArgumentException("xAutoTransferToMYPickerID contains " + xAutoTransferToMYPickerID + " which cannot be found in this or the parent's naming container.");
				}
				else
				{
					if (c is MonthYearPicker)
					{
						CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OMYPId", c.ClientID);
						MonthYearPicker myp = ((MonthYearPicker)c);
						// Appends to any script already on the picker, so a selection there copies
						// the month and year into this textbox.
						myp.xOnSelectionChanged = ((MonthYearPicker)c).xOnSelectionChanged +
						 "MYTB_TransferMonthYearToTextBox('" + this.ClientID + "', '" + c.ClientID + "');";
					}
					else
					{
						throw new ArgumentException("xAutoTransferToMYPickerID contains " + xAutoTransferToMYPickerID + " which is not a MonthYearPicker class.");
					}
				}
			}
			else
			{
				// OMYPId is written even when empty, so the attribute is present in both cases.
				CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OMYPId", "");
			}
		}

		protected override void CleanupMinMax()
		{
			// MinValue marks an unset bound and is left alone. Otherwise the min date moves to the
			// first of its month, so 17 March becomes 1 March.
			if(xMinDate != System.DateTime.MinValue)
			{
				xMinDate = new System.DateTime(xMinDate.Year, xMinDate.Month, 1);
			}

			if (xMaxDate != System.DateTime.MinValue)
			{
				// Moves to the last day of the max date's month. A max of 17 February in a leap
				// year becomes 17 March, minus 17 days gives 29 February. A max of 31 January
				// becomes 28 or 29 February, minus that day gives 31 January.
				DateTime dt = xMaxDate.AddMonths(1);
				xMaxDate = dt.AddDays(-dt.Day);
			}
		}

		protected override string GetPopupCalendarScript(string pStartRangeControlId, string pEndRangeControlId)
		{
			// Reading xPopupMonthYearPicker applies its type check, so a popup of the wrong type
			// throws here.
			return "MYTB_PopupThePicker('" + this.ClientID + "', '" +
				this.xPopupMonthYearPicker.ClientID + "');";
		}


		/// <summary>
		/// Returns xPopupMonthYearPicker as the popup of this control.
		/// </summary>
		/// <returns></returns>
		public override GarlaNia.PopupBaseClasses.PopupBase GetPopupCalendar()
		{
			return xPopupMonthYearPicker;
		}
		#endregion
	}
}
