using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.Web.UI.HtmlControls;
using GarlaNia.UITypeEditorClasses;

namespace GarlaNia.ObviVia
{
   /// <summary>
   /// Represents special dates of type SingleDate
   /// </summary>
   public class SpecialSingleDate : BaseSpecialDate
   {
      /// <summary>
      /// xDate is the starting date of the range and its ending date, since we are representing a single day
      /// </summary>
      [Description ("The date."),
       Category("Data")]
      public DateTime xDate
      {  get
         {  return fStartDate;  }
         // A single date is stored as a range whose start and end are the same day. Setting xDate
         // therefore always updates both fields.
         set { fStartDate = value; fEndDate = value; }
      }

      /// <summary>
      /// Hidden from the property grid and from designer serialization, so xDate is the only date
      /// persisted for this type.
      /// </summary>
      [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
       Browsable (false)]
      public override DateTime xStartDate { get { return base.xStartDate; } set { base.xStartDate = value; } }

      [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
       Browsable (false)]
      public override DateTime xEndDate { get { return base.xEndDate; } set { base.xEndDate = value; } }
      /// <summary>
      /// Constructor
      /// </summary>
      public SpecialSingleDate()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pDate">Date - Starting and ending date</param>
      public SpecialSingleDate( DateTime pDate ) : base( pDate, pDate , SelectableState.Unselectable)
      {
      }


      /// <summary>
      /// Like the date-only constructor, this defaults to Unselectable. It also attaches the item
      /// to a SpecialDates owner.
      /// </summary>
      public SpecialSingleDate( SpecialDates pOwner, DateTime pDate ) : base( pDate, pDate , SelectableState.Unselectable)
      {
         this.Owner = pOwner;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pDate">Date - Starting and ending date</param>
      /// <param name="pState">SelectableState of Selectable, Unselectable or Suggested</param>
      public SpecialSingleDate( DateTime pDate, SelectableState pState ) : base( pDate, pDate, pState)
      { }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pDate">Date - Starting and ending date</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable, or Suggested</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   public SpecialSingleDate( DateTime pDate, SelectableState pState, string pLabel ) : base( pDate, pDate, pState, pLabel)
      {}


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pDate">Date - Starting and ending date</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable, or Suggested</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   /// <param name="pCssClass">CSS Class for the cell containing the date</param>
   /// <param name="pOtherMonthCssClass">CSS Class for the cell containing the date when its not in the same month as the rest of the calendar. Only supported in the DayRenderer (3.5 RC) and higher</param>
   public SpecialSingleDate( DateTime pDate, SelectableState pState, string pLabel, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting ) : base( pDate, pDate, pState, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
      {}


      /// <summary>
      /// Intended for internal use. Used to create a clone of a SpecialDate for the process
      /// of translating non-concrete dates into concrete dates.
      /// </summary>
      /// <returns>A SpecialSingleDate</returns>
      public override object Clone()
      {
         // Start and end are equal for this type, so passing fStartDate alone reproduces both.
         SpecialSingleDate vDate = new SpecialSingleDate( fStartDate, fSelectable, fLabel, fCssClass, fOtherMonthCssClass, fDayCellFormatting );
         // Owner is not a constructor parameter, so it is copied after construction.
         vDate.Owner = this.Owner;
         return vDate;
      }
   }

   /// <summary>
   /// Represents special dates of type START/END DATE
   /// </summary>
   public class SpecialDateRange : BaseSpecialDate
   {

      /// <summary>
      /// Suggested is rejected for ranges with ArgumentException. Only Selectable and Unselectable
      /// can be stored.
      /// </summary>
      public override SelectableState xSelectable
      {
         get { return fSelectable; }
         set {

            if (value != SelectableState.Suggested)
               fSelectable = value;
               else
               throw new System.ArgumentException("SpecialDateRange does not support the value SelectableState.Suggested.");

         }
      }


      /// <summary>
      /// Constructor
      /// </summary>
      public SpecialDateRange()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pStartDate">Date - Starting date</param>
      /// <param name="pEndDate">Date - Ending date</param>
      public SpecialDateRange( DateTime pStartDate, DateTime pEndDate ) : base( pStartDate, pEndDate, SelectableState.Unselectable)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pStartDate">Date - Starting date</param>
      /// <param name="pEndDate">Date - Ending date</param>
      /// <param name="pState">SelectableState of Selectable or Unselectable</param>
      public SpecialDateRange( DateTime pStartDate, DateTime pEndDate, SelectableState pState ) : base( pStartDate, pEndDate, pState)
      {
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pStartDate">Date - Starting date</param>
   /// <param name="pEndDate">Date - Ending date</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   public SpecialDateRange( DateTime pStartDate, DateTime pEndDate, SelectableState pState, string pLabel ) : base( pStartDate, pEndDate, pState, pLabel)
      {}


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pStartDate">Date - Starting date</param>
   /// <param name="pEndDate">Date - Ending date</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   /// <param name="pCssClass">CSS Class for the cell containing the date</param>
   /// <param name="pOtherMonthCssClass">CSS Class for the cell containing the date when its not in the same month as the rest of the calendar. Only supported in the DayRenderer (3.5 RC) and higher</param>
   public SpecialDateRange( DateTime pStartDate, DateTime pEndDate, SelectableState pState, string pLabel, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting ) : base( pStartDate, pEndDate, pState, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
      {}


      /// <summary>
      /// Intended for internal use. Used to create a clone of a SpecialDate for the process
      /// of translating non-concrete dates into concrete dates.
      /// </summary>
      /// <returns>A SpecialDateRange</returns>
      public override object Clone()
      {
         SpecialDateRange vDate = new SpecialDateRange( fStartDate, fEndDate, fSelectable, fLabel, fCssClass, fOtherMonthCssClass, fDayCellFormatting );
         vDate.Owner = this.Owner;
         return vDate;
      }
   }


   /// <summary>
   /// Represents special dates of type DayOfWeek. You can select it to be selectable or unselectable.
   /// </summary>
   public class SpecialDayOfWeek : BaseSpecialDate
   {
      /// <summary>
      /// As with SpecialDateRange, Suggested is rejected and only Selectable and Unselectable are
      /// accepted.
      /// </summary>
      public override SelectableState xSelectable
      {
         get { return fSelectable; }
         set {

            if (value != SelectableState.Suggested)
               fSelectable = value;
               else
               throw new System.ArgumentException("SpecialDayOfWeek does not support the value SelectableState.Suggested.");

         }
      }

      [Description ("The day of the week."),
       Category("Data")]
      public DayOfWeek xDayOfWeek
      {
         get { return fDayOfWeek; }
         set {fDayOfWeek = value; }
      }
      /// <summary>
      /// A new SpecialDayOfWeek means Sunday until xDayOfWeek is set.
      /// </summary>
      protected DayOfWeek fDayOfWeek = DayOfWeek.Sunday;

      /// <summary>
      /// Constructor
      /// </summary>
      public SpecialDayOfWeek()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pDayOfWeek">The day of the week</param>
      public SpecialDayOfWeek( DayOfWeek pDayOfWeek )
      {
         this.xDayOfWeek = pDayOfWeek;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pDayOfWeek">The day of the week</param>
      /// <param name="pState">SelectableState of Selectable or Unselectable</param>
      public SpecialDayOfWeek( DayOfWeek pDayOfWeek, SelectableState pState ) : base(DateTime.MinValue, DateTime.MinValue, pState)
      {
         this.xDayOfWeek = pDayOfWeek;
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pDayOfWeek">The day of the week</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   public SpecialDayOfWeek( DayOfWeek pDayOfWeek, SelectableState pState, string pLabel ) : base(DateTime.MinValue, DateTime.MinValue, pState, pLabel)
      {
         this.xDayOfWeek = pDayOfWeek;
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pDayOfWeek">The day of the week</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   /// <param name="pCssClass">CSS Class for the cell containing the date</param>
   /// <param name="pOtherMonthCssClass">CSS Class for the cell containing the date when its not in the same month as the rest of the calendar. Only supported in the DayRenderer (3.5 RC) and higher</param>
   public SpecialDayOfWeek( DayOfWeek pDayOfWeek, SelectableState pState, string pLabel, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting ) : base(DateTime.MinValue, DateTime.MinValue, pState, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
      {
         this.xDayOfWeek = pDayOfWeek;
      }


      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pDayOfWeek">The day of the week</param>
      public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate )  : base(pStartDate, pEndDate, SelectableState.Unselectable)
      {
         this.xDayOfWeek = pDayOfWeek;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pDayOfWeek">The day of the week</param>
      public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate, SelectableState pState ) : base(pStartDate, pEndDate, pState)
      {
         this.xDayOfWeek = pDayOfWeek;
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pDayOfWeek">The day of the week</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate, SelectableState pState, string pLabel ) : base(pStartDate, pEndDate, pState, pLabel)
      {
         this.xDayOfWeek = pDayOfWeek;
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pDayOfWeek">The day of the week</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   /// <param name="pCssClass">CSS Class for the cell containing the date</param>
   /// <param name="pOtherMonthCssClass">CSS Class for the cell containing the date when its not in the same month as the rest of the calendar. Only supported in the DayRenderer (3.5 RC) and higher</param>
   public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate, SelectableState pState, string pLabel, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting ) : base(pStartDate, pEndDate, pState, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
      {
         this.xDayOfWeek = pDayOfWeek;
      }



      /// <summary>
      /// Intended for internal use. Used to create a clone of a SpecialDate for the process
      /// of translating non-concrete dates into concrete dates.
      /// </summary>
      /// <returns>A SpecialDayOfWeek</returns>
      public override object Clone()
      {
         // The start and end dates are copied along with the weekday, so a clone keeps the same
         // range as the original.
         SpecialDayOfWeek vDate = new SpecialDayOfWeek( fDayOfWeek, fStartDate, fEndDate, fSelectable, fLabel, fCssClass, fOtherMonthCssClass, fDayCellFormatting );
         vDate.Owner = this.Owner;
         return vDate;
      }
   }

   /// <summary>
   /// Represents special dates to be used every year.
   /// Automatically sets xStartDate and xEndDate to MinValue.
   /// </summary>
   public class SpecialAnnualDate : BaseSpecialDate
   {

      /// <summary>
      /// Day uses xDayOffset. DayOfWeek uses xWeekOffset together with xDayOfWeek.
      /// </summary>
      public enum Mode { Day,
                         DayOfWeek };

      [DefaultValue (typeof (short), "1"),
       Category("Data"),
       Description("The month number of the annual date. It must be between 1 (January) and 12 (December).")
      ]
      public virtual short xMonth
      {
         get {
                return fMonth;
             }
         set {
                // Accepted range is 1 to 12. Anything else throws, and the field keeps its old
                // value.
                if (value >= 1 && value <= 12)
                   fMonth = value;
                else
                   throw new System.ArgumentException("xMonth must be between 1 and 12.");

             }
      }
      protected short fMonth = 1;

      [DefaultValue (Mode.Day),
       Category("Data"),
       Description("Determines whether to use the xDayOffset or xDayOfWeek and xWeekOffset properties.")
      ]
      public virtual Mode xMode
      {
         get {
                return fMode;
             }
         set {
                fMode = value;
             }
      }
      protected Mode fMode = Mode.Day;


      [Category("Data"),
      Description("Used when xMode = Mode.Day. The day within the month where 1 is the first day of the month."),
      DefaultValue (typeof (short), "1")]
      public virtual short xDayOffset
      {
         get {
                return fDayOffset;
             }
         set {
                if (value > 0 && value <= 31)
                   fDayOffset = value;
                   else
                   throw new System.ArgumentException("xDayOffset must be between 1 and 31.");

             }
      }
      protected short fDayOffset = 1;


      [Category("Data"),
      Description("Used when xMode = xMode.DayOfWeek. It determines the week number where to find xDayOfWeek. 1 is the first week. -1 is the last week. 0 is not used."),
      DefaultValue (typeof (short), "1")]
      public virtual short xWeekOffset
      {
         get {
                return fWeekOffset;
             }
         set {
                if (value != 0)
                   fWeekOffset = value;
                   else
                   throw new System.ArgumentException("xWeekOffset cannot be 0. Use 1 for the first week containing xDayOfWeek. Use -1 for the last week containing xDayOfWeek.");

             }
      }
      protected short fWeekOffset = 1;
      [DefaultValue (DayOfWeek.Sunday),
       Category("Data"),
       Description("Used when xMode = xMode.DayOfWeek. It determines the day of week.")
      ]
      public virtual DayOfWeek xDayOfWeek
      {
         get {
                return fDayOfWeek;
             }
         set {
                fDayOfWeek = value;
             }
      }
      protected DayOfWeek fDayOfWeek = DayOfWeek.Sunday;

      [DefaultValue (typeof (short), "0"),
       Category("Behavior"),
       Description("The starting year for this annual event. Use 0 to indicate its existance from the beginning of time")
      ]
      public virtual short xMinYear
      {
         get {
                return fMinYear;
             }
         set {
               // Zero is allowed. Per its description, zero means no lower year bound.
               if (value >= 0)
                     fMinYear = value;
                     else
                     throw new System.ArgumentException("xMinYear must be 0 or higher.");
             }
      }
      protected short fMinYear = 0;

      [DefaultValue (typeof (short), "9999"),
       Category("Behavior"),
       Description("The starting year for this annual event. Use 0 to indicate its existance from the beginning of time")
      ]
      public virtual short xMaxYear
      {
         get {
                return fMaxYear;
             }
         set {
               // Zero is stored as 9999. For example, setting 0 reads back as 9999. Negative
               // values throw.
               if (value > 0)
                     fMaxYear = value;
               else if (value == 0)
                     fMaxYear = 9999;
                     else
                     throw new System.ArgumentException("xMaxYear must be 0 or higher.");
             }
      }
      protected short fMaxYear = 9999;


      /// <summary>
      /// As with SpecialSingleDate, the start and end dates are hidden from the grid and from
      /// serialization. Annual dates are built with DateTime.MinValue for both.
      /// </summary>
      [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
       Browsable (false)]
      public override DateTime xStartDate { get { return base.xStartDate; } set { base.xStartDate = value; } }

      [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
       Browsable (false)]
      public override DateTime xEndDate { get { return base.xEndDate; } set { base.xEndDate = value; } }

      /// <summary>
      /// Constructor
      /// </summary>
      public SpecialAnnualDate()
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pMonth">int representing the Month. January is 1.</param>
      /// <param name="pDayOffset">int representing the Day of the Month.</param>
      public SpecialAnnualDate( short pMonth, short pDayOffset ) : base(DateTime.MinValue, DateTime.MinValue, SelectableState.Unselectable)
      {
         this.xMonth = pMonth;
         this.xDayOffset = pDayOffset;
         this.xMode = Mode.Day;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pMonth">int representing the Month. January is 1.</param>
      /// <param name="pDayOffset">int representing the Day of the Month.</param>
      /// <param name="pState">SelectableState of Selectable or Unselectable</param>
      public SpecialAnnualDate( short pMonth, short pDayOffset, SelectableState pState ) : base(DateTime.MinValue, DateTime.MinValue, pState)
      {
         this.xMonth = pMonth;
         this.xDayOffset = pDayOffset;
         this.xMode = Mode.Day;
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pMonth">int representing the Month. January is 1.</param>
   /// <param name="pDayOffset">int representing the Day of the Month.</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   public SpecialAnnualDate( short pMonth, short pDayOffset, SelectableState pState, string pLabel ) : base(DateTime.MinValue, DateTime.MinValue, pState, pLabel)
      {
         this.xMonth = pMonth;
         this.xDayOffset = pDayOffset;
         this.xMode = Mode.Day;
     }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pMonth">int representing the Month. January is 1.</param>
   /// <param name="pDayOffset">int representing the Day of the Month.</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable, or Suggested</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   /// <param name="pCssClass">CSS Class for the cell containing the date</param>
   /// <param name="pOtherMonthCssClass">CSS Class for the cell containing the date when its not in the same month as the rest of the calendar. Only supported in the DayRenderer (3.5 RC) and higher</param>
   public SpecialAnnualDate( short pMonth, short pDayOffset, SelectableState pState, string pLabel, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting ) : base(DateTime.MinValue, DateTime.MinValue, pState, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
      {
         this.xMonth = pMonth;
         this.xDayOffset = pDayOffset;
         this.xMode = Mode.Day;
      }


      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pMonth">int representing the Month. January is 1.</param>
      /// <param name="pWeekOffset">int representing the Week of the Month; -1 is the last week
      /// and 1 is the first week</param>
      /// <param name="pDayOfWeek">int representing the Day of the Week.</param>
      public SpecialAnnualDate( short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek )
         : base(DateTime.MinValue, DateTime.MinValue, SelectableState.Unselectable)
      {
         this.xMonth = pMonth;
         this.xWeekOffset = pWeekOffset;
         this.xDayOfWeek = pDayOfWeek;
         this.xMode = Mode.DayOfWeek;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pMonth">int representing the Month. January is 1.</param>
      /// <param name="pWeekOffset">int representing the Week of the Month; -1 is the last week
      /// and 1 is the first week</param>
      /// <param name="pDayOfWeek">int representing the Day of the Week.</param>
      /// <param name="pState">SelectableState of Selectable or Unselectable</param>
      public SpecialAnnualDate( short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, SelectableState pState )
         : base(DateTime.MinValue, DateTime.MinValue, pState)
      {
         this.xMonth = pMonth;
         this.xWeekOffset = pWeekOffset;
         this.xDayOfWeek = pDayOfWeek;
         this.xMode = Mode.DayOfWeek;
      }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pMonth">int representing the Month. January is 1.</param>
   /// <param name="pWeekOffset">int representing the Week of the Month; -1 is the last week
   /// and 1 is the first week</param>
   /// <param name="pDayOfWeek">int representing the Day of the Week.</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   public SpecialAnnualDate( short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, SelectableState pState, string pLabel )
      : base(DateTime.MinValue, DateTime.MinValue, pState, pLabel)
      {
         this.xMonth = pMonth;
         this.xWeekOffset = pWeekOffset;
         this.xDayOfWeek = pDayOfWeek;
         this.xMode = Mode.DayOfWeek;
     }


   /// <summary>
   /// Constructor
   /// </summary>
   /// <param name="pMonth">int representing the Month. January is 1.</param>
   /// <param name="pWeekOffset">int representing the Week of the Month; -1 is the last week
   /// and 1 is the first week</param>
   /// <param name="pDayOfWeek">int representing the Day of the Week.</param>
   /// <param name="pState">SelectableState of Selectable, Unselectable</param>
   /// <param name="pLabel">Label Text. Set to "" to not display a label</param>
   /// <param name="pCssClass">CSS Class for the cell containing the date</param>
   /// <param name="pOtherMonthCssClass">CSS Class for the cell containing the date when its not in the same month as the rest of the calendar. Only supported in the DayRenderer (3.5 RC) and higher</param>
   public SpecialAnnualDate( short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, SelectableState pState, string pLabel, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting )
            : base(DateTime.MinValue, DateTime.MinValue, pState, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
      {
         this.xMonth = pMonth;
         this.xWeekOffset = pWeekOffset;
         this.xDayOfWeek = pDayOfWeek;
         this.xMode = Mode.DayOfWeek;
      }

      /// <summary>
      /// Intended for internal use. Used to create a clone of a SpecialDate for the process
      /// of translating non-concrete dates into concrete dates.
      /// </summary>
      /// <returns>A SpecialAnnualDate object.</returns>
      public override object Clone()
      {
         SpecialAnnualDate vDate = null;

         // The clone is rebuilt through the constructor that matches the mode, so it gets the same
         // xMode as the original. Values pass through the public setters and are checked again.
         if( this.xMode == Mode.Day )
         {
            vDate = new SpecialAnnualDate (fMonth, fDayOffset, fSelectable, fLabel, fCssClass, fOtherMonthCssClass, fDayCellFormatting );
         }
         else
         {
            vDate = new SpecialAnnualDate ( fMonth, fWeekOffset, fDayOfWeek, fSelectable, fLabel, fCssClass, fOtherMonthCssClass, fDayCellFormatting);
         }
         // Owner is copied separately because no constructor takes it.
         vDate.Owner = this.Owner;

         return vDate;

      }
   }


   /// <summary>
   /// A collection of Special Date Items
   /// </summary>
   [Editor (typeof (SpecialDatesCollectionEditor), typeof (UITypeEditor)),
    TypeConverter (typeof (SpecialDatesCollectionConverter))
   ]
   public class SpecialDatesCollection : ArrayList
   {
      public SpecialDates fOwner;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner">The SpecialDates object that owns this collection</param>
      public SpecialDatesCollection( SpecialDates pOwner )
      {
         this.fOwner = pOwner;
      }

      /// <summary>
      /// Every item gets this collection's owner before it is stored. Anything that is not a
      /// BaseSpecialDate is rejected with ArgumentException.
      /// </summary>
      public override int Add(object pObject)
      {
         if (pObject is BaseSpecialDate)
         {
            ((BaseSpecialDate)pObject).Owner = this.fOwner;
            return base.Add (pObject);
         }
         else
            throw new ArgumentException ("Cannot pass in an object of type " + pObject.GetType().Name);
      }

   }

   /// <summary>
   /// The type editor for SpecialDatesCollection. This is the window that pops up when viewing the xDates
   /// property in the debug window and the Property Builder.
   /// </summary>
   public class SpecialDatesCollectionEditor : CollectionEditor
   {
      protected		System.Type[]		fTypes;	//they list types of SpecialDate Objects to create

      public SpecialDatesCollectionEditor( System.Type pType) : base(pType)
      {
         // These four types populate the editor's Add list, in this order.
         this.fTypes = new Type[] {typeof (SpecialSingleDate), typeof (SpecialDateRange),
                                   typeof (SpecialDayOfWeek), typeof (SpecialAnnualDate)};
      }


      /// <summary>
      /// Standard override to display the UI for editing a value.
      /// </summary>
      public override object EditValue(System.ComponentModel.ITypeDescriptorContext pContext, IServiceProvider pProvider,
         object pValue)
      {
         return base.EditValue (pContext, pProvider, pValue);
      }

      /// <summary>
      /// The list of types to display allow users to create instances.
      /// For Special Dates, we must provide the list of SpecialDate objects that may be added to the collection.
      /// </summary>
      /// <returns>An array of standard .NET Types to use in "Add".</returns>
      protected override System.Type[] CreateNewItemTypes()
      {
         return fTypes;
      }

      /// <summary>
      /// Called after the user has selected one of the types to create.
      /// </summary>
      /// <param name="pType">The type selected by the user.</param>
      /// <returns>A new instance of the created type.</returns>
      protected override object CreateInstance( Type pType )
      {
         // Each listed type is created with its parameterless constructor, so new items start with
         // the class defaults. Any other type throws.
         if (pType == typeof (SpecialSingleDate))
            return new SpecialSingleDate ();

         if (pType == typeof (SpecialDateRange))
            return new SpecialDateRange ();

         if (pType == typeof (SpecialDayOfWeek))
            return new SpecialDayOfWeek ();

         if (pType == typeof (SpecialAnnualDate))
            return new SpecialAnnualDate ();

         throw new ArgumentException ("You can only add SpecialSingleDate, SpecialDateRange and SpecialDayOfWeek instances here.");
      }

      /// <summary>
      /// Collection editor needs to know what to create, events if null (empty collection)
      /// </summary>
      /// <returns>The type</returns>
      protected override Type CreateCollectionItemType()
      {
         // The item type used when the collection is empty or no type is chosen.
         return typeof (SpecialSingleDate);
      }
   }

   /// <summary>
   /// The converter to display a summary of the SpecialDates Collection in the
   /// Property Grid's value column.
   /// </summary>
   public class SpecialDatesCollectionConverter : CollectionConverter
   {
      /// <summary>
      /// This method is used to convert the object to the destination type.
      /// It provides the single line summary of the SpecialDates collection.
      /// </summary>
      /// <param name="pValue">The object to convert</param>
      /// <returns>A string summarizing the collection</returns>
      public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue, Type pDestinationType)
      {
         if (pDestinationType == typeof (string) && pValue is SpecialDatesCollection)
         {
            // Example: a count of 1 gives "1 item", while 0 gives "0 items" and 3 gives "3 items".
            if (((SpecialDatesCollection)pValue).Count == 1)
               return "1 item";
            else
               return ((SpecialDatesCollection)pValue).Count.ToString() + " items";
         }
         else
            return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }

   /// <summary>
   /// The Designer Class for SpecialDates. It provides a summary view of the SpecialDates property
   /// to show in the Design View.
   /// </summary>
   public class SpecialDatesDesigner : ControlDesigner
   {
      /// <summary>
      /// Returns a summary view of the control to pass into the design view
      /// </summary>
      /// <returns></returns>
      public override string GetDesignTimeHtml()
      {
         SpecialDates d = (SpecialDates)this.Component;
         // The design surface shows only a placeholder with the control's ID, for example
         // "[SpecialDates:Dates1]".
         return "[SpecialDates:" + d.ID + "]";
      }

      /// <summary>
      /// List of actions developers can take on the control
      /// </summary>
      public override System.ComponentModel.Design.DesignerVerbCollection Verbs
      {
         get {
            // A new one-verb collection is built on every read of Verbs.
            System.ComponentModel.Design.DesignerVerb[] daVerbs = new System.ComponentModel.Design.DesignerVerb[1];
            daVerbs[0] = new System.ComponentModel.Design.DesignerVerb("Translate xDates", new EventHandler(this.OnTranslateDates));
            return new System.ComponentModel.Design.DesignerVerbCollection(daVerbs);
         }
      }

      /// <summary>
      /// Called if the developer selects the  Verb "Translate xDates". It opens a form
      /// to list how the SpecialDates will be cleaned up.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      protected virtual void OnTranslateDates(object sender, EventArgs e)
      {
         SpecialDates vDates = (SpecialDates)base.Component;
         string vsList = vDates.PrintDesignModeDebugDates();
         // An empty listing would show a blank box, so a message is shown instead.
         if (vsList.Length == 0)
            vsList = "xDate has no items.";

         SpecialDatesDebugForm vForm = new SpecialDatesDebugForm ();
         // The listing is split on '\n' only. Any '\r' before it stays at the end of each line.
         vForm.DetailsText.Lines = vsList.Split ('\n');
         // Clearing the selection puts the caret at the start, so the text is not highlighted and
         // the view opens at the top.
         vForm.DetailsText.Select (0,0);
         // Modal. It returns when the dialog closes, for example through CloseButton, whose
         // DialogResult is Cancel.
         vForm.ShowDialog ();
         vForm.Dispose ();
      }
   }

   /// <summary>
   /// The ControlBuilder for SpecialDates. This class is important if developers are using their
   /// web page in UserControls. 
   /// </summary>
   public class SpecialDatesControlBuilder : ControlBuilder
   {

      public SpecialDatesControlBuilder()
         : base()
      {
      }

      /// <summary>
      /// Edited to remove ID attribute if we are creating SpecialDate instances.
      /// </summary>
      /// <param name="pParser">A template parser.</param>
      /// <param name="pParentBuilder">
      /// The control builder associated with this control.
      /// </param>
      /// <param name="pType">The type of the object to build.</param>
      /// <param name="pTagName">The tag name of the server control.</param>
      /// <param name="pID">The ID assigned to the control.</param>
      /// <param name="pAttribs">The parsed attributes of the control.</param>
      public override void Init(TemplateParser pParser, ControlBuilder pParentBuilder, Type pType, string pTagName, string pID, System.Collections.IDictionary pAttribs)
      {
         // IsSubclassOf is false for BaseSpecialDate itself, so only the four concrete
         // special-date classes lose their ID here.
         if (pType.IsSubclassOf(typeof (BaseSpecialDate)))
         {
            if (pAttribs != null)
               pAttribs.Remove ("ID");

            // Both the ID attribute and pID are cleared, so base.Init receives no ID for
            // special-date items.
            pID = null;
         }
         base.Init(pParser, pParentBuilder, pType, pTagName, pID, pAttribs);
      }

      /// <summary>
      /// Called for each tag found within the SpecialDates tag.
      /// Maps the special date elements to their classes. Assumes attribute runat=server for all children.
      /// </summary>
      /// <param name="pTagName">The tag name.</param>
      /// <param name="pAttribs">
      /// The tag's list of attributes
      /// </param>
      /// <returns>The class that should create the object.</returns>
      public override Type GetChildControlType(string pTagName, System.Collections.IDictionary pAttribs)
      {
         // Matching is on the lowercased end of the tag name, so any prefix and any casing of
         // "SpecialSingleDate" maps here. None of the four names ends with another, so the order
         // of the checks does not matter.
         if (pTagName.ToLower ().EndsWith ("specialsingledate"))
            return typeof (SpecialSingleDate);

         if (pTagName.ToLower ().EndsWith ("specialdaterange"))
            return typeof (SpecialDateRange);

         if (pTagName.ToLower ().EndsWith ("specialdayofweek"))
            return typeof (SpecialDayOfWeek);

         if (pTagName.ToLower ().EndsWith ("specialannualdate"))
            return typeof (SpecialAnnualDate);

         //supress the "SpecialDates child element type must have a runat attribute" error.
         pAttribs["runat"] = "server";
         // Unknown tags reach the base with runat forced to "server". This keeps the parser from
         // rejecting them for lacking the attribute.
         return base.GetChildControlType (pTagName, pAttribs);
      }

      /// <summary>
      /// Standard override to prevent whitespace exceptions.
      /// </summary>
      /// <returns></returns>
      public override bool AllowWhitespaceLiterals()
      {
         // Returning false keeps whitespace between child tags from being added as literal
         // children.
         return false;
      }
   }



   /// <summary>
   /// utilizes standard .NET BaseValidator to allow end developers to display error messages if the end user enters a date marked as unselectable.
   /// The date should be a a required field and not be empty. This validator is not the RequiredFieldValidator, rather when there is no date
   /// in the control, this validator will assume the date is okay.
   /// </summary>
   public class UnselectableDatesValidator : BaseValidator
   {

      [Description ("This is a second error message. Use it when ErrorMessage uses the {0} token. This should be the same type of message but without the {0} token."),
       Category("Appearance"),
       DefaultValue ("")
      ]
      public virtual string xNoLabelErrorMessage
      {
         get
         {
            return fNoLabelErrorMessage;
         }
         set
         {
            fNoLabelErrorMessage = value;
         }
      }
      protected string fNoLabelErrorMessage = "";

      protected string fSavedErrorMessage = "";

      protected override void OnLoad(System.EventArgs pE)
      {
         base.OnLoad (pE);
         // The trimmed text is kept because EvaluateIsValid overwrites ErrorMessage with the
         // formatted message. This saved copy still holds the {0} template. View state is turned
         // off so that the overwritten message is not carried into the next request, and each
         // request starts again from the markup text.
         fSavedErrorMessage = this.ErrorMessage.Trim();
         EnableViewState = false;
      }

      public DateTextBox GetDateTextBoxControl()
      {
         // An empty ControlToValidate, or an ID that finds something other than a DateTextBox,
         // yields null. Callers treat null as "nothing to validate".
         if (ControlToValidate == "")
            return null;
         System.Web.UI.Control vControl = CommonFunctions.FindControlByID (this, ControlToValidate);
         if (vControl != null && vControl is DateTextBox)
            return (DateTextBox)vControl;
         else
            return null;
      }

      protected override void OnPreRender(System.EventArgs pE)
      {
         EnableViewState = false;
         //hide the control if its on UserControl when building the container's HTML page.
         bool vIsPageAccessibleB = this.Page.Request != null;

         DateTextBox vDateBox = GetDateTextBoxControl();
         SpecialDates vDates = (vDateBox != null) ? SpecialDates.GetSpecialDatesControl(this, vDateBox.xSpecialDatesControlID ) : null;

         if (vDateBox != null && vDates != null)
         {
            if (vDateBox.xTrueBrowser.xSupportsValidatorsB == true)
            {
               if (vDateBox.Visible == true)
               {
                  //see if we are dealing with a required field
                  Attributes["evaluationfunction"] = "SD_UnselectableEvaluateIsValid";
                  Attributes["SpDatesID"] = vDates.ClientID;
                  Attributes["EM"] = fSavedErrorMessage;
                  Attributes["NoLabelEM"] = xNoLabelErrorMessage;
                  // Convert.ToString on a bool gives "True" or "False". It is lowercased to "true"
                  // or "false" for the client script.
                  Attributes["HasText"] = Convert.ToString (Text.Length > 0).ToLower ();
               }
               else
               {
                  // A hidden date box has nothing to validate on the client, so only server-side
                  // evaluation remains.
                  EnableClientScript = false;
               }
            }
            else
            {
               // The browser lacks validator support, so no client script is emitted. On the first
               // GET request the validator is hidden too, and it stays visible on postbacks, when
               // the server result is shown.
               EnableClientScript = false;
               //If no javascript support, hide the control during the first request on a UserControl
               if (vIsPageAccessibleB &&
                   this.Page.IsPostBack == false) this.Visible = false;
            }
         }
         else
         {
            // Without a date box or a SpecialDates control the validator renders nothing.
            if (vIsPageAccessibleB) this.Visible = false;
         }
         // This runs after the settings above, so the base class sees the final EnableClientScript
         // and Visible values.
         base.OnPreRender (pE);
      }

      /// <summary>
      /// Determines whether the date is okay.
      /// </summary>
      /// <returns></returns>
      protected override bool EvaluateIsValid()
      {
         DateTextBox vDateBox = GetDateTextBoxControl();
         SpecialDates vDates = (vDateBox != null) ? SpecialDates.GetSpecialDatesControl(this, vDateBox.xSpecialDatesControlID ) : null;

         if (vDateBox != null && vDates != null)
         {
            try
            {
               // An empty box or text that does not parse counts as valid here. Catching those
               // cases is left to other validators, such as a required field validator.
               if (vDateBox.xIsEmpty == false && vDateBox.xIsValidDateB == true)
               {
                  DateTime vDate = vDateBox.xDate;

                  BaseSpecialDate vSpDate = vDates.FindDate(vDate);
                  // Only Unselectable fails. A missing match, Selectable and Suggested all pass.
                  if (vSpDate == null || vSpDate.xSelectable != SelectableState.Unselectable)
                     return true;
                  else
                  {
                     // When no ErrorMessage was given, the message is left untouched, but the date
                     // still fails.
                     if (fSavedErrorMessage.Length > 0)
                     {
                        string vsMsg = "";
                        if (vSpDate.xLabel.Length > 0)
                        {
                           // Example: the template "{0} is closed" with the label "Holiday" gives
                           // "Holiday is closed". Only the literal "{0}" token is replaced.
                           vsMsg = fSavedErrorMessage.Replace ("{0}", vSpDate.xLabel);
                        }
                        else
                           vsMsg = this.xNoLabelErrorMessage;
                        this.ErrorMessage = vsMsg;
                     }


                     return false;
                  }
               }
               else
                  return true;
            }
            catch (Exception)
            {
               // Any exception while reading or matching the date is treated as a valid date, so
               // this validator never blocks the page with an error.
               return true;		//ignore any errors
            }

         }
         else
            return true;	//ignore it
      }

   }


   //-----------------------------------------------------------------------------------





   /// <summary>
   /// A type editor to edit the SpecialDates control SpecialDate property
   /// </summary>
   public class SpecialDatesTypeEditor : BaseControlTypeEditor
   {
      /// <summary>
      /// Registers the types of controls that this editor will support. In our case, we support
      /// references to our SpecialDates control.
      /// </summary>
      protected override void DefineSupportedTypes()
      {
         // Only SpecialDates controls are offered by this editor.
         this.AddSupportedType (typeof (SpecialDates));
      }
   }


   /// <summary>
   /// Summary description for SpecialDatesDebugForm.
   /// </summary>
   public class SpecialDatesDebugForm : System.Windows.Forms.Form
   {
      private System.Windows.Forms.Button CloseButton;
      public System.Windows.Forms.TextBox DetailsText;
      private System.Windows.Forms.Label label1;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

      public SpecialDatesDebugForm()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // Only managed components are released here, and only when disposing explicitly.
         if( disposing )
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.DetailsText = new System.Windows.Forms.TextBox();
         this.CloseButton = new System.Windows.Forms.Button();
         this.label1 = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // DetailsText
         // 
         this.DetailsText.AcceptsReturn = true;
         this.DetailsText.CausesValidation = false;
         this.DetailsText.Location = new System.Drawing.Point(4, 66);
         this.DetailsText.Multiline = true;
         this.DetailsText.Name = "DetailsText";
         this.DetailsText.ReadOnly = true;
         this.DetailsText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
         this.DetailsText.Size = new System.Drawing.Size(444, 216);
         this.DetailsText.TabIndex = 0;
         this.DetailsText.Text = "";
         // 
         // CloseButton
         // 
         this.CloseButton.CausesValidation = false;
         this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.CloseButton.Location = new System.Drawing.Point(374, 288);
         this.CloseButton.Name = "CloseButton";
         this.CloseButton.TabIndex = 1;
         this.CloseButton.Text = "Close";
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(8, 8);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(440, 54);
         this.label1.TabIndex = 2;
         this.label1.Text = "At runtime, dates entered into xDates are sorted and cleaned up into new lists. " +
            "Here are how your dates are cleaned up. Anytime there is an overlap of dates, th" +
            "e overlap is removed by truncating, splitting or deleting the date. Unselectable" +
            " dates take precidence over selectable dates.";
         // 
         // SpecialDatesDebugForm
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.CausesValidation = false;
         this.ClientSize = new System.Drawing.Size(454, 314);
         this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.label1,
                                                                      this.CloseButton,
                                                                      this.DetailsText});
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "SpecialDatesDebugForm";
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Translation of xDates Property";
         this.ResumeLayout(false);

      }
      #endregion
   }
}
