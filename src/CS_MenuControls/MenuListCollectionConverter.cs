/*
 * Produces a short text summary when a MenuCommandList is converted to a string, and hands every
 * other value or target type to the base CollectionConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
namespace GarlaNia.CS_MenuControls
{
  /// <summary>
  /// Converter used to help describe the property at runtime.
  /// </summary>
  public class MenuListCollectionConverter : CollectionConverter
  {

    public override Object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, Object pValue, Type pDestinationType)
    {
      if (pDestinationType == typeof(string) && pValue is MenuCommandList)
      {
        MenuCommandList List = (MenuCommandList) pValue;
        // A count of 1 gives "1 menu command"; a count of 3 gives "3 menu commands".
        if (List.Count == 1)
          return "1 menu command";
        else
          return List.Count.ToString() + " menu commands";
      }
      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }

  }
}
