using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// The class that adds design-time behavior to MonthYearPicker.
  /// </summary>
  public class MonthYearPickerDesigner : System.Web.UI.Design.ControlDesigner
  {
    #region true public methods

		/// <summary>
		/// Supplies the HTML required to show the MonthYearPicker at design-time within the IDE.
		/// </summary>    
		/// <returns>Returns HTML representing what will be shown within the IDE for the MonthYearPicker control.</returns>
		public override string GetDesignTimeHtml() 
		{
      // The picker's child controls are rebuilt from scratch for each design-time render, so the
      // ones left from an earlier render are removed first.
      MonthYearPicker oOwner = (MonthYearPicker) this.Component;
			try
			{
				if (oOwner.HasControls()) 
				{
					oOwner.Controls.Clear();
				}

        // RenderAtDesignTime has to run before base.GetDesignTimeHtml, because the base renders
        // whatever children exist at that moment.
        oOwner.RenderAtDesignTime();
        string r = base.GetDesignTimeHtml();
        // The children built for the preview are removed again, so the designer never keeps them
        // between renders.
        oOwner.Controls.Clear();
				return (r);
			}
			catch(System.Exception ex) 
			{
				// Any failure while rendering is shown as the exception text inside the IDE
				// instead of propagating.
				return ex.Message;
			}
		}

    /// <summary>
    /// Prevents resizing the control in a visual editor.
    /// </summary>    
    /// <returns>Returns false.</returns>
    public override bool AllowResize 
    {    
      get { return false; }
    }  

    /// <summary>
    /// Indicates whether GetDesignTimeHtml requires the control to be completely loaded. If false, GetDesignTimeHtml 
    /// may be called on a control that is not completely loaded.
    /// </summary>    
    /// <returns>Returns true.</returns>
    /// <remarks>See MSDN for more information.</remarks>
    public override bool DesignTimeHtmlRequiresLoadComplete 
    {    
      get { return true; } 
    }

    #endregion

  }

}
