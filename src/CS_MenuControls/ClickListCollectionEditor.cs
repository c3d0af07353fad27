/*
 * Serves as the design-time editor for a ClickList: it tells the base editor that its items are
 * ClickItem and creates each new one blank.
 */
using System;
namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Implement this class as a collection editor for the ClickItems
  /// </summary>
  public class ClickListCollectionEditor : System.ComponentModel.Design.CollectionEditor
  {
    #region Constructors

    public ClickListCollectionEditor(Type pType)
     : base(pType)
    {	}

    protected override Object CreateInstance(Type pType)
    {
      if (pType == typeof(ClickItem))
        return new ClickItem();

      // Any other requested type throws, so the editor adds only ClickItem entries.
      throw new System.ArgumentException ("You can only add ClickItem instances here.");
    }
    protected override Type CreateCollectionItemType()
    {
      return typeof(ClickItem);
    }

    #endregion

  }

}
