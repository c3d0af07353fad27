using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Defines an ArrayList for ClickItems. Its custom only in that it has an Add method
  /// for directly adding the class data, rather than add ClickItem objects.  This
  /// avoids having to track the ClickItem objects.
  /// </summary>
  [EditorAttribute (typeof(ClickListCollectionEditor), typeof(UITypeEditor))]
  public class ClickList : System.Collections.ArrayList
  {
    /// <summary>
    /// Overridden to disallow adding anything but a valid ClickItem to it.
    /// </summary>
    public override int Add(object pItem)
    {
      // Every other object type is refused, so the list only ever holds ClickItem entries.
      if (pItem is ClickItem)
        return base.Add (pItem);
      throw new System.ArgumentException ("Can only add ClickItem to ClickList.");
    }

    /// <summary>
    /// This can be used to add the two values that make up a
    /// ClickItem object without having to create it.
    /// </summary>
    public virtual int Add (string pControlID, MouseButtonType pMouseButtonType)
    {
      // The base Add is called directly, since the object built here is always a ClickItem.
      return base.Add (new ClickItem (pControlID, pMouseButtonType));
    }
  }
}
