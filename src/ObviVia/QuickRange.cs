namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Identifies a predefined date range.
  /// </summary>
  public enum QuickRange
  {
    /// <summary>
    /// No range indicated.
    /// </summary>
    NotSet,
    /// <summary>
    /// Today is xStartDate and xEndDate
    /// </summary>
    Today,
    /// <summary>
    /// Tomorrow is xStartDate and xEndDate.
    /// </summary>
    Tomorrow,
    /// <summary>
    /// Yesterday is xStartDate and xEndDate.
    /// </summary>
    Yesterday,
    /// <summary>
    /// xStartDate is the first day of the current week.
    /// xEndDate is the last day of the current week.
    /// </summary>
    ThisWeek,
    /// <summary>
    /// xStartDate is the first day of the last week.
    /// xEndDate is the last day of the last week.
    /// </summary>
    LastWeek,
    /// <summary>
    /// xStartDate is the first day of the next week.
    /// xEndDate is the last day of the next week.
    /// </summary>
    NextWeek,
    /// <summary>
    /// xStartDate is the first day of the current week.
    /// xEndDate is the current day.
    /// </summary>
    WeekToDate,
    /// <summary>
    /// xStartDate is the first day of the current month.
    /// xEndDate is the last day of the current month.
    /// </summary>
    ThisMonth,
    /// <summary>
    /// xStartDate is the first day of last month.
    /// xEndDate is the last day of last month.
    /// </summary>
    LastMonth,
    /// <summary>
    /// xStartDate is the first day of the coming month.
    /// xEndDate is the last day of the coming month.
    /// </summary>
    NextMonth,
    /// <summary>
    /// xStartDate is the first day of the current month.
    /// xEndDate is the current day.
    /// </summary>
    MonthToDate,
    /// <summary>
    /// xStartDate is the first day of the current calendar quarter.
    /// xEndDate is the last day of the current calendar quarter.
    /// </summary>
    ThisQuarter,
    /// <summary>
    /// xStartDate is the first day of the last calendar quarter.
    /// xEndDate is the last day of the last calendar quarter.
    /// </summary>
    LastQuarter,
    /// <summary>
    /// xStartDate is the first day of the next calendar quarter.
    /// xEndDate is the last day of the next calendar quarter.
    /// </summary>
    NextQuarter,
    /// <summary>
    /// xStartDate is the first day of the current calendar quarter.
    /// xEndDate is the current day.
    /// </summary>
    QuarterToDate,
    /// <summary>
    /// xStartDate is the first day of the current year.
    /// xEndDate is the last day of the current year.
    /// </summary>
    ThisYear,
    /// <summary>
    /// xStartDate is the first day of last year.
    /// xEndDate is the last day of last year.
    /// </summary>
    LastYear,
    /// <summary>
    /// xStartDate is the first day of the coming year.
    /// xEndDate is the last day of the coming year.
    /// </summary>
    NextYear,
    /// <summary>
    /// xStartDate is the first day of the current year.
    /// xEndDate is the current day.
    /// </summary>
    YearToDate,
    /// <summary>
    /// Earliest date to the end.
    /// </summary>
    EarliestToEnd,
    /// <summary>
    /// Earliest date to today as xEndDate.
    /// </summary>
    EarliestToToday,
    /// <summary>
    /// Today to the end.
    /// </summary>
    TodayToEnd
  }
}
