using System;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Contains code for designing the CS_Menu control. Mainly, it contains the code
  /// to have the control paint itself at designtime.
  /// </summary>
	public class CS_MenuDesigner : ControlDesigner
	{

		/// <summary>
		/// Child controls are built only for this preview and cleared again afterwards, so
		/// design-time rendering leaves none behind on the component.
		/// </summary>
		public override String GetDesignTimeHtml()
		{
			CS_Menu Ctrl = (CS_Menu)this.Component;
      try
      {
        // remove anything that happens to be in there
        if (Ctrl.HasControls())
          Ctrl.Controls.Clear();

        String sHTML;
        if (Ctrl.xInitiallyVisibleB)
        {
          Ctrl.RenderAtDesignTime();

          sHTML = base.GetDesignTimeHtml();

          // remove the child controls again once the HTML has been generated
          Ctrl.Controls.Clear();

          // An empty render would leave nothing to select in the designer, so the placeholder text
          // is shown.
          if (sHTML == "")
            // if nothing was rendered, then have something to see
            sHTML = GetEmptyDesignTimeHtml();
        } else
          sHTML = "[CS_Menu:" + Ctrl.ID + "]";

        return sHTML;
      } catch (Exception err)
      {
        // Returning the message shows a rendering error on the design surface instead of letting
        // the designer fail.
        return err.Message;
      }
    }

		protected override String GetEmptyDesignTimeHtml()
		{
			return "Empty Menu";
		}
	}
}
