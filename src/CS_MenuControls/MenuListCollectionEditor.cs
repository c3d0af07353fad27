/*
 * Lets a designer add either a command item or a separator line to a collection. The choices come
 * from the array built in the constructor, and CreateInstance makes a blank object of whichever
 * type is picked.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Implement this class as a collection editor for the MenuCommandItem values.
  /// </summary>
  public class MenuListCollectionEditor : CollectionEditor
  {
    #region fields

    protected Type[] fTypes;

    #endregion
    #region Constructors

    public MenuListCollectionEditor(Type pType)
     : base(pType)
    {
      fTypes = new Type[2];
      fTypes[0] = typeof(MenuCommandItem);
      fTypes[1] = typeof(MenuCommandSeparator);
    }

    protected override Type[] CreateNewItemTypes ()
    {
      return fTypes;
    }

    protected override Object CreateInstance(Type pType)
    {
      if (pType == typeof(MenuCommandItem))
        return new MenuCommandItem();
      if (pType == typeof(MenuCommandSeparator))
        return new MenuCommandSeparator();

      throw new System.ArgumentException ("You can only add MenuCommandItem and MenuCommandSeparator instances here.");
    }
    /// <summary>
    /// Reports MenuCommandItem as the collection's item type, while CreateNewItemTypes still offers
    /// separators as well.
    /// </summary>
    protected override Type CreateCollectionItemType()
    {
      return typeof(MenuCommandItem);
    }

    #endregion

  }

}
