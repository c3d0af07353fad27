using System;
using System.Web.UI;
using System.Collections;
namespace GarlaNia.CS_MenuControls
{
	public class CS_MenuControlBuilder : ControlBuilder
	{
    /// <summary>
    /// Overridden to return the MenuCommandItem, MenuCommandSeparator or ClickItem
    /// type for child tags.
    /// </summary>
    public override Type GetChildControlType(string pTagName, IDictionary pAttribs)
    {
      // EndsWith is used, so the tag matches with or without a prefix, and the case does not
      // matter.
      if (pTagName.ToLower().EndsWith("menucommanditem"))
        return typeof(MenuCommandItem);
      if (pTagName.ToLower().EndsWith("menucommandseparator"))
        return typeof(MenuCommandSeparator);
      // The xclicklist tag needs an exact match and is resolved by the base builder, since it is a
      // property tag rather than an item.
      if (pTagName.ToLower() == "xclicklist")
        return base.GetChildControlType (pTagName, pAttribs);
      // This test comes after xclicklist, so that name never gets here; any other tag ending in
      // clickitem maps to ClickItem.
      if (pTagName.ToLower().EndsWith("clickitem"))
        return typeof(ClickItem);
      throw new System.ArgumentException ("Cannot add " + pTagName + " into a CS_Menu.");
    }

    /// <summary>
    /// Tell the builder to ignore whitespace and newlines within the tags.
    /// </summary>
    public override bool AllowWhitespaceLiterals ()
    {
      // Returning false keeps the whitespace between child tags from becoming literal controls,
      // which the type lookup above would reject.
      return false;
    }

    /// <summary>
    /// Passes the sub builder on to the base class.
    /// </summary>
    public override void AppendSubBuilder (ControlBuilder pSubBuilder)
    {
      base.AppendSubBuilder (pSubBuilder);
    }
  }
}
