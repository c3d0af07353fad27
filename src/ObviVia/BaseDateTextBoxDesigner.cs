using System;
using System.Web.UI.Design;
using System.Web.UI;


namespace GarlaNia.ObviVia
{
	// This supports the creation of the DesignTime HTML - it keeps the tags in the Designer from being mucked up.
  public class BaseDateTextBoxDesigner : ControlDesigner
	{
		/// <summary>
		/// Renders the control's child controls, takes the HTML, then clears the children, context
		/// menu lists and popup children, so each design-time refresh builds them again from the
		/// current properties.
		/// </summary>
		public override string GetDesignTimeHtml()
		{
			BaseDateTextBox oBase = (BaseDateTextBox)this.Component;
			try
			{
				if (oBase.HasControls())
				{
					oBase.Controls.Clear();
				}
				oBase.RenderAtDesignTime();
				string html = base.GetDesignTimeHtml();
				if (oBase.xContextMenu != null)
				{
					oBase.xContextMenu.xItems.Clear();
					oBase.xContextMenu.xClickList.Clear();
					oBase.xContextMenu.Controls.Clear();
				}
				oBase.Controls.Clear();
				GarlaNia.PopupBaseClasses.PopupBase p = oBase.GetPopupCalendar();
				if (p != null)
				{
					p.Controls.Clear();
				}
			
				return html;
			}
			catch (Exception e)
			{
				// Any failure is shown as the preview text instead of being thrown into the
				// designer.
				return e.Message;
			}
		}

	}
}
