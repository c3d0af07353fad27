using System.Globalization;

// The date and time patterns the tests pin down, whatever the machine's culture.
public static class Cultures
{
  // M/d/yyyy and a 12-hour clock (h:mm tt).
  public static DateTimeFormatInfo US => (DateTimeFormatInfo)new CultureInfo("en-US").DateTimeFormat.Clone();
  // MM/dd/yyyy and a 24-hour clock (HH:mm).
  public static DateTimeFormatInfo Invariant => (DateTimeFormatInfo)CultureInfo.InvariantCulture.DateTimeFormat.Clone();
}
