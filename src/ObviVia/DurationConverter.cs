/*
 * Converts TimeSpan durations to and from text for declared property values, with
 * TimeSpan.MinValue meaning no value. Strings are parsed by
 * CommonFunctions.ConvertStringToDuration using the culture's date-time format, and other sources
 * fall back to TimeSpanConverter. Output renders total hours rather than days, so a duration
 * longer than a day stays in one hours field.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// This TypeConverter correctly handles "null" values for TimeSpan
  /// properties.  
  /// Once created, register the converter via the TypeConverterAttribute.
  /// <code>
  ///   [TypeConverterAttribute(typeof(DurationConverter))]
  /// </code>
  /// thats it.
  /// </summary>
  internal class DurationConverter : System.ComponentModel.TimeSpanConverter
  {
    public override object ConvertFrom(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue)
    {
      if (pValue == null) {
        // Null becomes the same MinValue value that ConvertTo renders as an empty string.
        return TimeSpan.MinValue;
      } 
      
      if (pValue is string)
        return CommonFunctions.ConvertStringToDuration((string)pValue, pCulture.DateTimeFormat);
      else
        return base.ConvertFrom(pContext, pCulture, pValue);
    }

    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
    {
      if (pValue != null && !(pValue is TimeSpan))
        throw new ArgumentException("Invalid value. It must be a TimeSpan.");
      
        if (pDestinationType == typeof(string))
        {
          if (pValue == null) return String.Empty;
          // The two-argument ConvertTo passes no culture.
          if (pCulture == null) pCulture = CultureInfo.CurrentCulture;
          TimeSpan tsDuration = (TimeSpan)pValue;
          if (tsDuration == TimeSpan.MinValue)
            return string.Empty;
            
          // Days are folded into hours: 1 day, 2 hours, 5 minutes and 7 seconds gives 26, then
          // "26:05:07" for a culture with a colon separator whose long time pattern has mm and ss.
          int vnHours = 24 * tsDuration.Days + tsDuration.Hours;
          string vsDuration =  vnHours.ToString() + pCulture.DateTimeFormat.TimeSeparator;
          // A value below 10 gets a leading zero only when the culture's long time pattern uses
          // the two-digit form, so 5 minutes becomes 05 or stays 5.
          if (tsDuration.Minutes < 10 && pCulture.DateTimeFormat.LongTimePattern.IndexOf("mm") > -1)
            vsDuration = vsDuration + "0" + tsDuration.Minutes.ToString() + pCulture.DateTimeFormat.TimeSeparator;
          else
            vsDuration = vsDuration + tsDuration.Minutes.ToString() + pCulture.DateTimeFormat.TimeSeparator;
          if (tsDuration.Seconds < 10 && pCulture.DateTimeFormat.LongTimePattern.IndexOf("ss") > -1)
            vsDuration = vsDuration + "0" + tsDuration.Seconds.ToString();
          else 
            vsDuration = vsDuration + tsDuration.Seconds.ToString() ;          
          return vsDuration;
        } else {
          return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
        }
    }
  }
}
