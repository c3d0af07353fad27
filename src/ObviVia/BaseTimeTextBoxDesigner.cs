using System;
using System.Web.UI;
using System.Web.UI.Design;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Designer for time text boxes; it renders one menu at design time and then empties the child
  /// control collections so that later renders start clean.
  /// </summary>
  public class BaseTimeTextBoxDesigner : ControlDesigner
  {
    public override string GetDesignTimeHtml()
    {
      // At design time, the menus render first for some reason.
      // To prevent this, call the render procedure first to 
      // create the button.
      BaseTimeTextBox boTimeControl = (BaseTimeTextBox)Component;
      try
      {
        // The control could have been used at runtime, so all the 
        // child controls got created. The main control gets destroyed
        // but its child controls stay intact and reparented.
        // So, to stop all those controls from re-rendering,
        // we need to clear the child controls.
        if (boTimeControl.HasControls()) boTimeControl.Controls.Clear();
        
        // This line forces one of the menus to render at design-time.
        boTimeControl.RenderAtDesignTime();
        
        string vsHTML = base.GetDesignTimeHtml();
        
        // The base render procedure above has an untrapable error
        // that causes us to abort the last few lines of the render
        // procedure - the child controls don't get removed from
        // the boTimeControl.Controls collection.  Let's do it.
        if (boTimeControl.xContextMenu != null) {
          boTimeControl.xContextMenu.xItems.Clear();
          boTimeControl.xContextMenu.xClickList.Clear();
          boTimeControl.xContextMenu.Controls.Clear();
        }
        // Runs after base rendering, so the next design-time render recreates every child control.
        boTimeControl.Controls.Clear();
        return vsHTML;
      }
      catch (Exception ex) {
        // A render failure is shown as the design surface text rather than being thrown to the
        // designer.
        return ex.Message;
      }
    }
  }
}
