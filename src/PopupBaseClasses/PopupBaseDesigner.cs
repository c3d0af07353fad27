using System.Security.Permissions;
using System.ComponentModel;
using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.PopupBaseClasses
{

	/// <summary>
	/// The designer class for PopupBase class
	/// </summary>
	[SecurityPermission(SecurityAction.Demand, Unrestricted=true)]
	public class PopupBaseDesigner : System.Web.UI.Design.ControlDesigner
	{				
		#region true public methods

		/// <summary>
		/// Supplies the HTML required to show the PopupBase control instance at design-time within the IDE.
		/// </summary>    
		/// <returns>Returns HTML representing the PopupBase instance for the IDE.</returns>
		public override string GetDesignTimeHtml() 
		{
			// As in the picker designer, leftover children are cleared before each render and
			// again after it, so every preview is rebuilt from the current properties.
			PopupBase oOwner = (PopupBase) this.Component;
			try
			{
				if (oOwner.HasControls()) 
				{
					// remove all the properties having to do with the nested objects.
					oOwner.Controls.Clear();
				}

				oOwner.RenderAtDesignTime();
				string s = base.GetDesignTimeHtml();
				oOwner.Controls.Clear();
				return (s);
			}
			catch(System.Exception ex) 
			{
				// Rendering errors are shown in the IDE as the exception message.
				return ex.Message;
			}
		}

		#endregion
	}
}
