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

namespace GarlaNia.ObviVia
{
	/// <summary>
	/// This is a textbox that dates can be entered. It uses the current culture's date separator
	/// and short date format for both finding and reporting dates.
	/// </summary>
	[
	 ToolboxData("<{0}:DateTextBox runat=server></{0}:DateTextBox>"),
	 ControlBuilder(typeof(DateTextBoxControlBuilder))
	]
	public class DateTextBox : BaseDateTextBox
	{
		protected string fAutoTransferToCalendarID = "";
		protected string fSpecialDatesControlID = "";

		#region "BEHAVIORAL PROPERTIES"



		/// <summary>
		/// Connects this control to a CS_Calendar. Use it when the PopupCalendar control isn't enabled on this control.
		/// </summary>
		[
		 Category("Behavior"),
		 DefaultValue(""),
		 Description("Connects this control to a CS_Calendar. Use it when the PopupCalendar control isn't enabled on this control."),
		 Editor(typeof(GarlaNia.ObviVia.CSCalendarTypeEditor), typeof(UITypeEditor)),
		 System.ComponentModel.MergableProperty(false)
		]
		public virtual string xAutoTransferToCalendarID
		{
			get
			{
				return fAutoTransferToCalendarID;
			}
			set
			{
				// Stored trimmed, so a whitespace-only ID counts as empty in the checks against
				// "".
				fAutoTransferToCalendarID = value.Trim();
			}
		}

		/// <summary>
		/// The SpecialDates control whose dates will customize the look and actions on days of the calendar.
		/// </summary>
		[
	 Category("Behavior"),
	 DefaultValue(""),
	 Description("The SpecialDates control whose dates will customize the look and actions on days of the calendar."),
	 Editor(typeof(GarlaNia.ObviVia.SpecialDatesTypeEditor), typeof(UITypeEditor)),
	 System.ComponentModel.MergableProperty(false)
		]
		public virtual string xSpecialDatesControlID
		{
			get
			{
				return fSpecialDatesControlID;
			}
			set
			{
				// Stored trimmed, like xAutoTransferToCalendarID.
				fSpecialDatesControlID = value.Trim();
			}
		}


		#endregion

		
		protected override string GetUnneededShortDateCharacter()
		{
			// Each class returns its own character here: a space for this class, "y" for
			// AnniversaryTextBox and "d" for MonthYearTextBox.
			return " ";
		}
	
		#region "POPUP PROPERTIES"

		/// <summary>
		/// The popup calendar control. 
		/// </summary>
		[
		Category("Popup Calendar"),
		Description("The popup calendar control."),
		TypeConverter(typeof(PropertyGridTypeConverter)),
		Editor(typeof(PropertyGridUITypeEditor), typeof(UITypeEditor)),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		System.ComponentModel.MergableProperty(false)
		]
		public virtual PopupCalendarForDateTextBox xPopupCalendar
		{
			get
			{
				// Ensures fPopupCalendar exists before the type check. It throws when a popup of
				// another type was created or parsed.
				EnsureChildControls();
				if(fPopupCalendar is PopupCalendarForDateTextBox)
				{
					return (PopupCalendarForDateTextBox)fPopupCalendar;
				}
				else
				{
					throw new System.Exception("xPopupCalendar is not a PopupCalendarForDateTextBox class.");
				}
			}
		}

		/// <summary>
		/// Identifies the subcontrol as the custom xPopupCalendar.
		/// Also sets the fPopupCalendar class variable so its easy to access.
		/// </summary>
		/// <param name="pObject"></param>
		protected override void AddParsedSubObject(object pObject)
		{
			if(pObject is PopupCalendarForDateTextBox)
			{
				fPopupCalendar = (PopupCalendarForDateTextBox)pObject;
				// The popup ID comes from the owner's ID, so an owner "Start" gives "Start_PU".
				fPopupCalendar.ID = this.ID + "_PU";
			}
			else
			{
				base.AddParsedSubObject(pObject);
			}

		}

		protected override GarlaNia.PopupBaseClasses.PopupBase CreatePopupCalendar()
		{
			return new PopupCalendarForDateTextBox();
		}


		#endregion

		#region "HTML GENERATION"
		protected override void CreateKeyboardCommands(StringBuilder pAttributeText)
		{
			base.CreateKeyboardCommands(pAttributeText);

			// The popup key is added only when the popup button is shown and the browser supports
			// popups.
			if (this.xShowPopupB)
			{
				// Firefox/Mozilla/etc., may attribute popups but the commands aren't that easy to support.
				// The problem is in firing an OnClick event on the popup image button.

				if (fTrueBrowser.xSupportsPopupsB)
				{

					CommonFunctions.AddCommandKeys(pAttributeText, xPopupCommandKeys, (int)DateCommandIndex.Popup, fTrueBrowser);
				}
			}
			
		}

		protected override void SetupControlAttributes(ArrayList pCustomAttributes, string pRangeStartControlId, string pRangeEndControlId)
		{
			base.SetupControlAttributes(pCustomAttributes, pRangeStartControlId, pRangeEndControlId);

			if (this.xAutoTransferToCalendarID != "")
			{
				// A missing control or one of the wrong type throws while attributes are set up,
				// so a bad ID is reported instead of being ignored.
				Control c = GarlaNia.ObviVia.CommonFunctions.FindControlByID(this, xAutoTransferToCalendarID);
				if (c == null)
				{
					throw new ArgumentException("xAutoTransferToCalendarID contains " + xAutoTransferToCalendarID + " which cannot be found in this or the parent's naming container.");
				}
				else
				{
					if (c is CS_Calendar)
					{
						CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OCalId", c.ClientID);
						CS_Calendar calendar = ((CS_Calendar)c);
						// Appends to any script already on the calendar, so choosing a date in the
						// calendar copies it into this textbox.
						calendar.xOnSelectionChanged = ((CS_Calendar)c).xOnSelectionChanged+
						 "DTB_TransferCalendarToTextBox('" + this.ClientID + "', '" + c.ClientID + "');";

					}
					else
					{
						throw new ArgumentException("xAutoTransferToCalendarID contains " + xAutoTransferToCalendarID + " which is not a CS_Calendar class.");
					}
				}

			}
			else
			{
				// OCalId is written even when empty, so the attribute is present in both cases.
				CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OCalId", "");
			}
			
			// ensure there are no other values that may have been entered by the Designer.
			if (pCustomAttributes != null) CommonFunctions.AddCustomAttribute(this, pCustomAttributes, "OMYPId", "");
		}


		protected override string GetPopupCalendarScript(string pStartRangeControlId, string pEndRangeControlId)
		{
			// Reading xPopupCalendar applies its type check, so a popup of the wrong type throws
			// here.
			return "DTB_PopupTheCalendar('" + this.ClientID + "', '" + 
				this.xPopupCalendar.ClientID + "');";
		}

		/// <summary>
		/// Hack in specifying the xPopupCalendar instead of fPopupCalendar, since we don't know if another
		/// component, like MonthYearTextBox, overrides xPopupCalendar with the proper return type.
		/// </summary>
		/// <returns></returns>
		public override GarlaNia.PopupBaseClasses.PopupBase GetPopupCalendar()
		{
			return xPopupCalendar;
		}
		
		protected override void CleanupContextMenu()
		{
			// The position is read before the Set item is removed, so the special-date items take
			// its place. The Set item is always removed, even when no position or SpecialDates
			// control is found.
			int pos = fContextMenu.xItems.FindPosByID((int)DateCommandIndex.Set);
			// We can't add the onclick to the item, because CSPopupBase.RenderMenuItems
			// hard codes the onclick strings into the block. So, we must update the content of
			// that object.
			fContextMenu.xItems.RemoveByID((int)DateCommandIndex.Set);

			SpecialDates sd = GarlaNia.ObviVia.SpecialDates.GetSpecialDatesControl(this, xSpecialDatesControlID);
			if(pos > -1 && sd != null)
			{
				sd.UpdateContextMenu(fContextMenu, pos, "DTB_SetDateYMD('" + this.ClientID + "',{0},{1},{2},false);", 0);
			}

		}
		#endregion

	}

	/// <summary>
	/// A DateTextBox that limits entry to the month and day within the current year.
	/// The year related commands and properties are hidden.
	/// </summary>
	[
	 ToolboxData("<{0}:AnniversaryTextBox runat=server></{0}:AnniversaryTextBox>")
	]
	public class AnniversaryTextBox : DateTextBox
	{
		public AnniversaryTextBox()
		{
			// This matches the DefaultValue(false) on the xEnableContextMenuB override below.
			xEnableContextMenuB = false;
		}

		#region "HIDDEN PROPERTIES"

		/// <summary>
		/// The year properties are hidden and not persisted because CleanupMinMax overwrites them.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xNextYearCommandName
		{
			get
			{
				return base.xNextYearCommandName;
			}
			set
			{
				base.xNextYearCommandName = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xPrevYearCommandName
		{
			get
			{
				return base.xPrevYearCommandName;
			}
			set
			{
				base.xPrevYearCommandName = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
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

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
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

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override Int16 xCenturyBreak
		{
			get
			{
				return base.xCenturyBreak;
			}
			set
			{
				base.xCenturyBreak = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override System.DateTime xMinDate
		{
			get
			{
				return base.xMinDate;
			}
			set
			{
				base.xMinDate = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override System.DateTime xMaxDate
		{
			get
			{
				return base.xMaxDate;
			}
			set
			{
				base.xMaxDate = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override System.DateTime xTodaysDate
		{
			get
			{
				return base.xTodaysDate;
			}
			set
			{
				base.xTodaysDate = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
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

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xTodayCommandKeys
		{
			get
			{
				return base.xTodayCommandKeys;
			}
			set
			{
				base.xTodayCommandKeys = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string xSpecialDatesControlID
		{
			get
			{
				return base.xSpecialDatesControlID;
			}
			set
			{
				base.xSpecialDatesControlID = value;
			}
		}

		#endregion

		/// <summary>
		/// "y" is this class's character for GetUnneededShortDateCharacter.
		/// </summary>
		protected override string GetUnneededShortDateCharacter()
		{
			return "y";
		}

		/// <summary>
		/// Limits the range to the year of xTodaysDate and removes every year related command
		/// from this control and its popup calendar.
		/// </summary>
		protected override void CleanupMinMax()
		{
			// MinValue means xTodaysDate was not set, so the server's current date is used. A
			// today in year Y limits entry to 1 January Y through 31 December Y.
			System.DateTime today = xTodaysDate;
			if (today == System.DateTime.MinValue)
			{
				today = System.DateTime.Today;
			}
			xMinDate = new System.DateTime(today.Year, 1, 1);
			xMaxDate = new System.DateTime(today.Year, 12, 31);

			// The cast requires fPopupCalendar to be a PopupCalendar and throws otherwise.
			CS_Calendar calendar = ((PopupCalendar)fPopupCalendar).xCalendar;
			calendar.xCurrentDatePlacement = FooterRowPlacement.None;
			calendar.xEnableMonthYearPickerB = false;
			calendar.xShowYear = ShowYear.No;

			// These are cleared here as well as hidden in the designer, so values set in page
			// markup do not survive.
			xTodayCommandName = "";
			xTodayCommandKeys = "";
			xNextYearCommandName = "";
			xNextYearCommandKeys = "";
			xPrevYearCommandName = "";
			xPrevYearCommandKeys = "";

			calendar.xTodayCommandName = "";
			calendar.xTodayCommandKeys = "";
			calendar.xTodayButtonPlacement = FooterRowPlacement.None;
			calendar.xJumpBackCommandName = "";
			calendar.xJumpBackCommandKeys = "";
			calendar.xJumpForwardCommandName = "";
			calendar.xJumpForwardCommandKeys = "";
			calendar.xJumpButtonHorzPlacement = HeaderButtonHorzPlacement.None;
		}
	}
}
