namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Used in xPeriodType to define what time period this DLV represents.
  /// </summary>
  public enum PeriodType 
  {
    /// <summary>Defines a one day period.</summary>
    Today,
    /// <summary>Defines a period of one week.</summary>
    Week,
    /// <summary>Defines a calendar month.</summary>
    Month,
    /// <summary>Defines a three-month period.</summary>
    Quarter,
    /// <summary>Defines a one year period.</summary>
    Year
  }
}
