namespace GarlaNia.ObviVia 
{
  /// <summary>
  /// Signature for a delegate that accepts MonthView changed events.
  ///</summary>
  /// <param name="pSource">The control that is raising this event.</param>
  /// <param name="pArgs">Arguments for this event.</param>
  public delegate void MonthViewChangedEventHandler(object pSource, MonthViewChangedEventArgs pArgs);
}
