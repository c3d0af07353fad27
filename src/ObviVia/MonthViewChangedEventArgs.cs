using System;
using System.Security.Permissions;

namespace GarlaNia.ObviVia {
  // based on System.EventArgs with additional properties
      // to indicate the month and year this event occurs
      // at.
  /// <summary>
  /// This class passes the month being displayed through the MonthViewChanged Event.
  /// </summary>
  public class MonthViewChangedEventArgs : EventArgs {
    protected int fMonth = 0;
    protected int fYear = 0;
    protected int fPrevMonth = 0;
    protected int fPrevYear = 0;

    /// <summary>
    /// Carries the month and year now on display along with the ones shown before the change.
    /// </summary>
    public MonthViewChangedEventArgs(int pMonth, int pYear, int pPrevMonth, 
      int pPrevYear) {
      fMonth = pMonth;
      fYear = pYear;
      fPrevMonth = pPrevMonth;
      fPrevYear = pPrevYear;
    }

    public int xMonth {
      get {return(fMonth);}
    }
    public int xYear {
      get {return(fYear);}
    }

    public int xPrevMonth {
      get {return(fPrevMonth);}
    }
    public int xPrevYear {
      get {return(fPrevYear);}
    }
  }

}
