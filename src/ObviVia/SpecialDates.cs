/*
 * Collects the special dates declared inside a SpecialDates control tag, turns them into sorted,
 * non-overlapping lists, writes them to the page as script, and answers date lookups on the
 * server. Parsed BaseSpecialDate children go into fDates. CleanUpDates puts day-of-week entries
 * into seven per-weekday lists, expands annual entries into single dates over a span of years, and
 * passes every list through FixOverlaps, which settles conflicts by xPrecedence. The cleaned lists
 * are built when first needed and are then shared by OnPreRender, FindDate and the
 * SequentialSearch pair, which needs InitSequentialSearch called first. BaseSpecialDate orders
 * items by start date and, on equal starts, puts the entry that wins precedence first.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Security.Permissions;

using GarlaNia.RegisterScriptsClasses;
using GarlaNia.CollectionsLibrary;

namespace GarlaNia.ObviVia
{
	/// <summary>
	/// A non-visual control whose child tags become special dates. Its cleaned lists drive both the
	/// emitted client script and the server-side lookups.
	/// </summary>
	[PersistChildren(false)]
	[ParseChildren(false)]
	[ToolboxData("<{0}:SpecialDates runat=server></{0}:SpecialDates>")]
	[Designer(typeof(GarlaNia.ObviVia.SpecialDatesDesigner))]
	[ControlBuilder(typeof(GarlaNia.ObviVia.SpecialDatesControlBuilder))]
	public class SpecialDates : System.Web.UI.Control, IParserAccessor
	{
		/// <summary>
		/// Null means the cleaned lists have not been built yet. The lazy CleanUpDates calls test
		/// this field alone.
		/// </summary>
		protected SpecialDatesCollection fCleanedUpDates = null;
		/// <summary>
		/// One cleaned list per weekday, indexed by Convert.ToInt32(DayOfWeek), so Sunday is 0 and
		/// Saturday is 6.
		/// </summary>
		protected SpecialDatesCollection[] fCleanedUpDaysOfWeekA = new SpecialDatesCollection[7];

		[Category("Data")]
		[Description("A list of the SpecialSingleDate, SpecialDateRange and SpecialDayOfWeek objects.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public SpecialDatesCollection xDates
		{
			get { return fDates; }
		}
		protected SpecialDatesCollection fDates = null;

		[Category("Behavior")]
		[Description("Defines the first year that can show dates of SpecialAnnualDate objects. This value is an offset from DateTime.Today.Year. It can be negative. 0 is this year. -1 is last year.")]
		[DefaultValue(typeof(short), "-5")]
		public virtual short xAnnualDateFirstYearOffset
		{
			get { return fAnnualDateFirstYearOffset; }
			set { fAnnualDateFirstYearOffset = value; }
		}
		/// <summary>
		/// Added to DateTime.Today.Year in TranslateHoliday. With the defaults -5 and 10, annual
		/// dates are produced for the years from five before the current year to four after it.
		/// </summary>
		protected short fAnnualDateFirstYearOffset = -5;

		[Category("Behavior")]
		[Description("The number of sequential years that show dates of SpecialAnnualDate objects. The first year is defined in xAnnualDateFirstYearOffset.")]
		[DefaultValue(typeof(short), "10")]
		public virtual short xAnnualDateYearCount
		{
			get { return fAnnualDateYearCount; }
			set
			{
				// Zero or negative is rejected because TranslateHoliday's year loop would then
				// produce no annual dates at all.
				if (value <= 0)
					throw new System.ArgumentException("xAnnualDateYearCount must be greater than zero. ");
				fAnnualDateYearCount = value;
			}
		}
		protected short fAnnualDateYearCount = 10;

		[Category("Appearance")]
		[Description("A style sheet class name used on the day cell when the date matches and the Special Date is selectable. Applies to the current month days. It overrides the default CssClass on CS_Calendar.")]
		[DefaultValue("SD_Selectable1")]
		public virtual string xSelectableCssClass
		{
			get { return fSelectableCssClass; }
			set { fSelectableCssClass = value; }
		}
		protected string fSelectableCssClass = "SD_Selectable1";

		[Category("Appearance")]
		[Description("A style sheet class name used on the day cell when the date matches and the Special Date is selectable. Applies to the other month days. It overrides the default CssClass on CS_Calendar.")]
		[DefaultValue("SD_SelectableOM1")]
		public virtual string xSelectableOtherMonthCssClass
		{
			get { return fSelectableOtherMonthCssClass; }
			set { fSelectableOtherMonthCssClass = value; }
		}
		protected string fSelectableOtherMonthCssClass = "SD_SelectableOM1";

		[Category("Appearance")]
		[Description("A style sheet class name used on the day cell when the date matches and the Special Date is unselectable. Applies to the current month days. It overrides the default CssClass on CS_Calendar.")]
		[DefaultValue("SD_Unselectable1")]
		public virtual string xUnselectableCssClass
		{
			get { return fUnselectableCssClass; }
			set { fUnselectableCssClass = value; }
		}
		protected string fUnselectableCssClass = "SD_Unselectable1";

		[Category("Appearance")]
		[Description("A style sheet class name used on the day cell when the date matches and the Special Date is unselectable. Applies to the other month days. It overrides the default CssClass on CS_Calendar.")]
		[DefaultValue("SD_UnselectableOM1")]
		public virtual string xUnselectableOtherMonthCssClass
		{
			get { return fUnselectableOtherMonthCssClass; }
			set { fUnselectableOtherMonthCssClass = value; }
		}
		protected string fUnselectableOtherMonthCssClass = "SD_UnselectableOM1";

		[Category("Appearance")]
		[Description("Supply HTML to each day cell that is selectable and matches a Special Date. Overrides CS_Calendar.xDayCellFormatting. When assigned, the date is inserted in to the token {0}. The Special Date's xLabel is inserted into the token {1}. This must contain valid HTML.")]
		[DefaultValue("")]
		public virtual string xSelectableDayCellFormatting
		{
			get { return fSelectableDayCellFormatting; }
			// Double quotes become single quotes because AddDatesToScript wraps this text in a
			// double-quoted script literal.
			set { fSelectableDayCellFormatting = value.Trim().Replace("\"", "'"); }
		}
		protected string fSelectableDayCellFormatting = "";

		[Category("Appearance")]
		[Description("Supply HTML to each day cell that is unselectable and matches a Special Date. Overrides CS_Calendar.xDayCellFormatting. When assigned, the date is inserted in to the token {0}. The Special Date's xLabel is inserted into the token {1}. This must contain valid HTML.")]
		[DefaultValue("")]
		public virtual string xUnselectableDayCellFormatting
		{
			get { return fUnselectableDayCellFormatting; }
			set { fUnselectableDayCellFormatting = value.Trim().Replace("\"", "'"); }
		}
		protected string fUnselectableDayCellFormatting = "";

		[Category("Behavior")]
		[Description("Determines whether selectable or unselectable dates take precedence when there are overlapping dates in the list.")]
		[DefaultValue(SelectableState.Unselectable)]
		public virtual SelectableState xPrecedence
		{
			get { return fPrecedence; }
			set
			{
		    // Only Unselectable or Selectable can rank overlapping dates. Suggested is rejected
		    // here, so fUnselectablePrecedenceB always matches fPrecedence.
		    if ( value == SelectableState.Suggested )
		    {
		      throw new System.ArgumentException("Cannot assign Suggested to xPrecedence. Please choose between Unselectable and Selectable.");
		    }
		    fPrecedence = value;
		    fUnselectablePrecedenceB = value == SelectableState.Unselectable ;
			}

		}
		protected SelectableState fPrecedence = SelectableState.Unselectable;
		/// <summary>
		/// Cached form of xPrecedence, read by the overlap and lookup comparisons and by
		/// BaseSpecialDate.CompareTo through Owner. With it true, a greater SelectableState value
		/// wins; with it false, a smaller one wins.
		/// </summary>
		internal bool fUnselectablePrecedenceB = true ;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool EnableViewState
		{
			// Always reports false and ignores assignment. The date list comes from markup on each
			// request rather than from view state.
			get { return false; }
			set { }
		}

		/// <summary>
		/// Cursor state for SequentialSearchOne over the master list: a position of -1 means no
		/// binary search has run yet.
		/// </summary>
		protected int fLastSearchPos = -1;
		protected BaseSpecialDate fLastSearchBSD = null;
    /// <summary>
    /// Per-weekday cursors, indexed like fCleanedUpDaysOfWeekA.
    /// </summary>
    protected int[]  fLastSearchPosDOWA = new int[7];
    protected BaseSpecialDate[] fLastSearchBSDDOWA = new BaseSpecialDate[7] ;


		public SpecialDates()
		{
			fDates = new SpecialDatesCollection(this);
		}



		/// <summary>
		/// Intercepts each object within the opening and ending tags.
		/// </summary>
		/// <param name="pObj"></param>
		protected override void AddParsedSubObject(Object pObj) {

			// Only BaseSpecialDate children are kept. Literal text and other controls between the
			// tags are dropped.
			if (pObj is BaseSpecialDate) {
				fDates.Add(pObj) ;
			}
		}

		protected override void OnPreRender(System.EventArgs pE)
		{
			// The lists are built before the script is written, and only once, so later FindDate
			// calls on the same request reuse them.
			if ( fCleanedUpDates == null )
				CleanUpDates();
				

			base.OnPreRender(pE);


			TrueBrowser lBrowser = CommonFunctions.GetTrueBrowser(this.Page) ;
			// Browsers without JavaScript 1.2 support get no date data at all.
			if ( lBrowser.xSupportsJavaScript1_2B )
			{
				StringBuilder lScript = new StringBuilder(2000);

				// Prepare script system
				RegisterScripts.PrepareControl(this);
				CommonFunctions.RegisterGlobalScriptFile(this.Page);

				CommonFunctions.RegisterScriptFile(this.Page, "SpecialDates.js", "PBC_SpecialDates_ScriptFile");

				// The client side learns the precedence rule through a per-control global named
				// with ClientID, so several SpecialDates controls on one page do not collide.
				lScript.Append("var gCUD_UnselPrec_" + this.ClientID + "=" + (xPrecedence == SelectableState.Unselectable? "true" : "false") + ";\n") ;			
				// Slot 0 holds single dates and ranges, and slots 1 to 7 hold Sunday through
				// Saturday. gCUD_InitTemp is a shared alias that later statements in this block
				// fill through.
				lScript.Append("var gCUD_" + this.ClientID + " = new Array(8);\ngCUD_InitTemp = gCUD_" + this.ClientID + ";\n") ;
				lScript.Append("gCUD_InitTemp[0] = new Array(" + fCleanedUpDates.Count.ToString() + ");\n");
				int lI;
				for ( lI = 0 ; lI < 7 ; lI++ ) {
					// Each weekday array is sized from its cleaned list, offset by one to match
					// the slot layout.
					lScript.Append("gCUD_InitTemp[" + Convert.ToString(lI + 1) + "] = new Array(" + fCleanedUpDaysOfWeekA[lI].Count.ToString() + ");\n") ;
				}
				
				AddDatesToScript(lScript, fCleanedUpDates, 0);
				int lJ;
				for ( lJ = 0 ; lJ < 7 ; lJ++ ) {
					AddDatesToScript(lScript, fCleanedUpDaysOfWeekA[lJ], lJ+1);
				}

				// The block is keyed by this control's ClientID, so each instance registers its
				// own data once.
				RegisterScripts.RegisterClientScriptBlock(this.Page, "gCUD_" + this.ClientID, lScript.ToString(), true, 10);
			}

		}

		/// <summary>
		/// Always rebuilds the cleaned lists, even if they already exist, and returns them as
		/// readable text for the designer.
		/// </summary>
		public virtual string PrintDesignModeDebugDates()
		{
			CleanUpDates();

			string lS = PrintDates(fCleanedUpDates, "SpecialSingleDate and SpecialDateRanges");
			DayOfWeek lDay ;
			for ( lDay = DayOfWeek.Sunday ; Convert.ToInt32(lDay) <= 6 ; lDay++ ) {
				lS = lS + PrintDates( fCleanedUpDaysOfWeekA[Convert.ToInt32(lDay)], "Day of Week: " + lDay.ToString());
			}

			return lS;

		}
		protected virtual string PrintDates(SpecialDatesCollection pList, string pTitle)
		{
			string lS = "";
			// An empty list yields an empty string, so weekdays without entries leave no header in
			// the debug output.
			if ( pList.Count > 0 ) {
				lS = "[" + pTitle + "]\n";
				int lI;
				for ( lI = 0 ; lI < pList.Count ; lI++ ) {
					BaseSpecialDate lObj = (BaseSpecialDate) pList[lI];
					lS = lS + lObj.xStartDate.ToShortDateString() + " " + lObj.xEndDate.ToShortDateString() + " " + lObj.xSelectable.ToString() + "       Label: " + lObj.xLabel + "\n";
				}
				lS = lS + "\n";
			}
			return lS;
		}


		protected virtual void AddDatesToScript(StringBuilder pScript, SpecialDatesCollection pList, int pArrayIndex)
		{

			int lK;
			for ( lK = 0 ; lK < pList.Count ; lK++ ) {
				BaseSpecialDate lBS = (BaseSpecialDate) pList[lK];
				// Emits one SD_InstallSD call per item, with slot index, position, then start and
				// end as year, zero-based month (hence Month-1, as JavaScript Date expects) and
				// day. Single quotes in the label are escaped because the label sits in a
				// single-quoted literal. Every state other than Unselectable is sent as true.
				pScript.Append("SD_InstallSD(" + pArrayIndex.ToString() + "," + lK.ToString() + "," + lBS.xStartDate.Year.ToString() + "," + Convert.ToString(lBS.xStartDate.Month-1) + "," + lBS.xStartDate.Day.ToString() + "," + lBS.xEndDate.Year.ToString() + "," + Convert.ToString(lBS.xEndDate.Month-1) + "," + lBS.xEndDate.Day.ToString() + "," + (lBS.xSelectable != SelectableState.Unselectable ? "true" : "false") + ",'" + lBS.xLabel.Replace("'", "\\'") +  "','" + GetCssClass(lBS) + "','" + GetOtherMonthCssClass(lBS) + "',\"" + GetDayCellFormatting(lBS) + "\");\n");
			}
	
		}

		/// <summary>
		/// Rebuilds every cleaned list from fDates. ProcessFixItem relies on these temporary lists
		/// staying in start-date order.
		/// </summary>
		protected virtual void CleanUpDates()
		{
			
			AutoSortArrayList lTempListMaster = new AutoSortArrayList(true) ;
			lTempListMaster.xDuplicatesAllowedB = true;

			AutoSortArrayList[] lTempListDaysOfWeekA = new AutoSortArrayList[7] ;
			int lK;
			for ( lK = 0 ; lK < 7  ; lK++ ) {
				lTempListDaysOfWeekA[lK] = new AutoSortArrayList(true);
				lTempListDaysOfWeekA[lK].xDuplicatesAllowedB = true;
			}

			int lI;
			for ( lI = 0 ; lI < fDates.Count  ; lI++ ) {
				BaseSpecialDate lBSD = (BaseSpecialDate) ((BaseSpecialDate)fDates[lI]).Clone();

				// An end left at DateTime.MinValue means open-ended. Turning it into MaxValue
				// makes the entry cover every later day in comparisons.
				if ( lBSD.xEndDate == DateTime.MinValue )
					lBSD.xEndDate = DateTime.MaxValue;

				if (lBSD is SpecialDayOfWeek )
					lTempListDaysOfWeekA[Convert.ToInt32(((SpecialDayOfWeek)lBSD).xDayOfWeek)].Add(lBSD) ;
				else if ( lBSD is SpecialAnnualDate )
					TranslateHoliday(lTempListMaster, (SpecialAnnualDate) lBSD);
				else
					lTempListMaster.Add(lBSD);
			}

			// Each weekday list is fixed on its own, so weekday entries never trim single dates or
			// ranges. FindDate and SequentialSearch choose between the two results at lookup time.
			fCleanedUpDates = FixOverlaps(lTempListMaster);
			for ( lK = 0 ; lK < 7  ; lK++ ) {
				fCleanedUpDaysOfWeekA[lK] = FixOverlaps(lTempListDaysOfWeekA[lK]);
			}

		}

		protected virtual SpecialDatesCollection FixOverlaps(AutoSortArrayList pSortedList)
		{
			// ProcessFixItem may remove or add items ahead of the cursor, so pSortedList.Count is
			// re-read on each pass. Each pass appends exactly one surviving item, in order.
			SpecialDatesCollection lFinal = new SpecialDatesCollection(this);


			int lI;
			for ( lI = 0 ; lI < pSortedList.Count ; lI++ ) 
			{
				ProcessFixItem(lI, pSortedList, lFinal);
			}

			return lFinal;
		}

    // Called once per item. Incoming list is sorted by start date.
		protected virtual void ProcessFixItem(int pPos, AutoSortArrayList pSortedList, SpecialDatesCollection pFinalList) 
		{

			// Items before pPos are already final. Only lBSD1 and the items after it are changed
			// here.
			BaseSpecialDate lBSD1 = (BaseSpecialDate) pSortedList[pPos] ;
			// The end is saved before the merge loop below can shorten lBSD1, so the containment
			// test uses the full original range.
			DateTime lOriginalLBSD1End = lBSD1.xEndDate ;
			int lJ = pPos + 1 ;
			// Drops later items that lie wholly inside lBSD1 and do not outrank it. Since the list
			// is sorted by start, a later item ending by lBSD1's end is contained. For example,
			// with unselectable precedence, an unselectable day 1–10 swallows a selectable day
			// 4–6.
			while ( lJ < pSortedList.Count )
			{
				BaseSpecialDate lBSD2 = (BaseSpecialDate) pSortedList[lJ] ;
				if ( fUnselectablePrecedenceB && lBSD2.xSelectable <= lBSD1.xSelectable && lBSD2.xEndDate <= lOriginalLBSD1End )
					pSortedList.RemoveAt(lJ);
				else if (!fUnselectablePrecedenceB && lBSD2.xSelectable >= lBSD1.xSelectable && lBSD2.xEndDate <= lOriginalLBSD1End )
					pSortedList.RemoveAt(lJ);
				else
					lJ++;
			}

			// This is the key - we need a do/while loop so we can recheck the same item 
			// and catch more overlaps. (This is because I allow Start and End to change.
			bool lRecheckB = false;
			// Repeats as long as a neighbour was removed or moved, because the item now at pPos+1
			// may overlap lBSD1 as well.
			do {

				lRecheckB = false;

				// UnselectablePrecedence determines which one takes over when the dates overlap:
				// unselectable dates override selectable dates.
				// First create and fix dates so that they do not overlap and they have the right
				// xSelectable and Label.
				if ( pPos  < pSortedList.Count - 1 )
				{ // don't attempt is this is the last one
					BaseSpecialDate lBSD2 = (BaseSpecialDate) pSortedList[pPos + 1] ;
					// Dates are inclusive, so touching ranges (end day 5, next start day 5) count
					// as overlapping, while day 5 followed by day 6 does not.
					if ( lBSD1.xEndDate >= lBSD2.xStartDate )
					{
						// Instead of fixing overlaps, merge overlaps.
						//	
						//	Range1 End=      5/1
						//    /  
						// up to here doesn't change
						//     \  - new range1 Start = 5/5
						//    Range2 Start = 5/5

						//			 or erase range2 if it is later (same as the loop of inner items) 
						//			 OR - create a third, if this range is inside the second
						//	
						//	Range1 End=      5/8
						//    /  
						//  up to here changes from 5/1 to 5/5
						//     \  - new range1 Start = 5/9
						//    Range2 Start = 5/5 End=5/8

						if ( (fUnselectablePrecedenceB && lBSD1.xSelectable < lBSD2.xSelectable) || 
							(!fUnselectablePrecedenceB && lBSD1.xSelectable > lBSD2.xSelectable) )
						{
							// Range2 overrides range 1 overlap
							if ( lBSD1.xEndDate > lBSD2.xEndDate ) {
								// create a third one to span up to this one.
								BaseSpecialDate lBSD3 = (BaseSpecialDate) lBSD1.Clone();
								// The winning lBSD2 sits inside lBSD1, so lBSD1 is split. For
								// example, selectable days 1–10 with unselectable days 4–6 under
								// unselectable precedence become 1–3 here and a new copy for 7–10,
								// which is added to the list for a later pass.
								lBSD3.xStartDate = lBSD2.xEndDate.AddDays(1);
								pSortedList.Add(lBSD3);	
								lBSD1.xEndDate = lBSD2.xStartDate.AddDays(-1);
							} 
							else if ( lBSD1.xStartDate < lBSD2.xStartDate ) {
								// lBSD2 wins and runs past lBSD1's end, so lBSD1 is cut to end the
								// day before lBSD2 starts.
								lBSD1.xEndDate = lBSD2.xStartDate.AddDays(-1);
							}
							else {
								// Unless the xSelectable or Label are different, that 
								// 2nd range is useless because we wipe it out.
								pSortedList.RemoveAt(pPos + 1);
								lBSD2 = null;
								lRecheckB = true;
							}
						}
						else
						{ // range 1 overrides or has equal. 
							// erase the end of range2, because it is useless

							if  ( lBSD1.xEndDate >= lBSD2.xEndDate ) {
								// range2 lies entirely within range1
								pSortedList.RemoveAt(pPos + 1);
								lBSD2 = null;

							}
							else {
								// lBSD1 wins and lBSD2 runs past it, so lBSD2 keeps only its tail.
								// For example, unselectable days 1–5 against selectable days 3–8
								// leave the selectable part as days 6–8.
								lBSD2.xStartDate = lBSD1.xEndDate.AddDays(1);
							// For the leftover - we must update it's position in the sorted list.
							// Why? The code says lBSD2 = pSortedList[ Pos+1 ] and then that code compares 
							// to it in the next loop - so if its start date changes, we may not
							// find an overlap.

								pSortedList.RemoveAt(pPos + 1);
								// Removing and re-adding puts the shortened item back in its
								// sorted place, so the pPos+1 comparison on the next pass sees the
								// right neighbour.
								pSortedList.Add(lBSD2);

							}
							// force a reloop in case the "previous Range" (the one we update) was the one who attacks this range
							lRecheckB = true ;


						}
					} // end of lBSD2 start <= lBSD1 end
				} // end if last item check

			} while (lRecheckB == true) ;

			// add selectable state to iteration list.
			pFinalList.Add(lBSD1);

		}

		protected virtual void TranslateHoliday(AutoSortArrayList pList, SpecialAnnualDate pSpecialAnnualDate)
		{
			// Used only to get the month's last day for the backward search.
			System.Globalization.Calendar lCalendar = new GregorianCalendar();

			int lI;
			for ( lI = 0 ; lI < xAnnualDateYearCount ; lI++ ) {
				// Each year from Today.Year + xAnnualDateFirstYearOffset onward, for
				// xAnnualDateYearCount years, is tried. It is kept only inside the entry's
				// inclusive xMinYear to xMaxYear bounds.
				int lYear = DateTime.Today.Year + xAnnualDateFirstYearOffset + lI;
				if ( lYear >= pSpecialAnnualDate.xMinYear && lYear <= pSpecialAnnualDate.xMaxYear ) {
					// A DateTime constructor that gets a day the month lacks, such as day 30 in
					// February, throws. The catch skips that year only and keeps the loop going.
					try {
						DateTime lDate;
						// In Day mode, xDayOffset is taken directly as the day of the month.
						if ( pSpecialAnnualDate.xMode == SpecialAnnualDate.Mode.Day )
							lDate = new DateTime(lYear, pSpecialAnnualDate.xMonth, pSpecialAnnualDate.xDayOffset);
						else {
							// WEEK, DAYOFWEEK, MONTH  
							// first calc the week, then calculate the DayOfWeek to settle which date we have
							// then search for the offset that the xDayOffset suggests.
							if ( pSpecialAnnualDate.xWeekOffset > 0 ) {
								// positions forwards from the first day
								lDate = new DateTime(lYear, pSpecialAnnualDate.xMonth, 1);
								// Moves forward from the 1st to the first wanted weekday. If the
								// 1st is a Wednesday (3) and Monday (1) is wanted, 7+1-3 = 5 days
								// gives the 6th.
								int lS1 = Convert.ToInt32(lDate.DayOfWeek) ;
								int lS2 = Convert.ToInt32(pSpecialAnnualDate.xDayOfWeek);
								if ( lS1 > lS2 )
									lDate = lDate.AddDays(7+lS2-lS1);
								else if ( lS1 < lS2 )
									lDate = lDate.AddDays(lS2-lS1);
							}
							else {
								// positions backwards from the Last Day
								lDate = new DateTime(lYear, pSpecialAnnualDate.xMonth, lCalendar.GetDaysInMonth(lYear, pSpecialAnnualDate.xMonth));
								// Any xWeekOffset of zero or less counts from the month's last
								// day, so 0 gives the same result as -1.
								int lS1 = Convert.ToInt32(lDate.DayOfWeek) ;
								int lS2 = Convert.ToInt32(pSpecialAnnualDate.xDayOfWeek);
								// Moves back to the last wanted weekday. If the last day is a
								// Friday (5) and Monday (1) is wanted, 1-5 = -4 days.
								if ( lS1 < lS2 ) // goes backwards
									lDate = lDate.AddDays(-7+lS2-lS1);
								else if ( lS1 > lS2 ) 
									lDate = lDate.AddDays(lS2-lS1);
							}
							// adjust offset
							if ( pSpecialAnnualDate.xWeekOffset > 1 )
								lDate = lDate.AddDays((pSpecialAnnualDate.xWeekOffset-1)*7);
							else if ( pSpecialAnnualDate.xWeekOffset < -1 )
								lDate = lDate.AddDays((pSpecialAnnualDate.xWeekOffset+1)*7);
						}
						// create the single date with the settings and add it to the list
						SpecialSingleDate lSSD = new SpecialSingleDate(lDate, 
							pSpecialAnnualDate.xSelectable, 
							pSpecialAnnualDate.xLabel, 
							pSpecialAnnualDate.xCssClass, pSpecialAnnualDate.xOtherMonthCssClass, 
							pSpecialAnnualDate.xDayCellFormatting) ;
						// Owner must be set because CompareTo reads the owner's precedence flag
						// when starts match.
						lSSD.Owner = this;

						pList.Add(lSSD);
					} catch (System.Exception) {
						// ignore; holiday is out of bounds
					}
				}
			}

		}

		public virtual BaseSpecialDate FindDate(DateTime pDate) {
			if ( fCleanedUpDates == null )
				CleanUpDates();

			// The weekday list is checked first. A match whose state equals xPrecedence cannot be
			// outranked, so it is returned at once.
			int lDay = Convert.ToInt32(pDate.DayOfWeek);
			BaseSpecialDate lBSD1 = FindOne(pDate, fCleanedUpDaysOfWeekA[lDay]);
			if ( lBSD1 != null && lBSD1.xSelectable == xPrecedence ) 
				return lBSD1;

			BaseSpecialDate lBSD2 = FindOne(pDate, fCleanedUpDates);
			// When both lists match, the single date or range is returned if it ranks at least as
			// high, so ties go to it. Otherwise the weekday entry wins.
			if ( lBSD1 != null && lBSD2 != null ) {
				if (fUnselectablePrecedenceB && lBSD2.xSelectable >= lBSD1.xSelectable || 
					!fUnselectablePrecedenceB && lBSD2.xSelectable <= lBSD1.xSelectable) 
					return lBSD2;
				else 
					return lBSD1;
			}
			else if ( lBSD2 != null ) return lBSD2 ;
			else return lBSD1;

		}

		protected virtual BaseSpecialDate FindOne(DateTime pDate, SpecialDatesCollection pList) {
			
			BaseSpecialDate lFound = null;
			int lPos ;
			// The probe compares by start date only. An exact hit means an item starts on pDate.
			lPos = pList.BinarySearch( new SpecialSingleDate(this, pDate), new BaseSpecialDateComparer() ) ;
			if ( lPos > -1 ) {
				lFound = (BaseSpecialDate)pList[ lPos ] ;
			}
			else {
				// A miss returns the complement of the insertion index. Minus one gives the last
				// item starting before pDate, the only one that can contain it in a
				// non-overlapping list. With starts on days 1, 10 and 20, a search for day 12
				// gives ~2, then 1: the day-10 item, returned if it ends on day 12 or later.
				lPos = ~lPos - 1;
				if ( lPos >= 0 && lPos < pList.Count ) {
					BaseSpecialDate lObj = (BaseSpecialDate) pList[lPos];
					if ( lObj.xStartDate <= pDate && lObj.xEndDate >= pDate ) 
						lFound = lObj;
				}
			}

			return lFound;
			
		}

		/// <summary>
		/// Must come before a run of SequentialSearch calls. It builds the lists if needed and
		/// resets every cursor to -1, so the next search starts with a binary search.
		/// </summary>
		public virtual void InitSequentialSearch() {
			if ( fCleanedUpDates == null )
				CleanUpDates();

			fLastSearchPos = -1;
			fLastSearchBSD = null;
      int lI ;
      for ( lI = 0 ; lI < 7; lI ++ ) {
        fLastSearchPosDOWA[lI] = -1;
        fLastSearchBSDDOWA[lI] = null;
      }

		}

		public virtual BaseSpecialDate SequentialSearch(DateTime pDate) {
			// Unlike FindDate, the master list is checked first here. The weekday list is
			// consulted only when the master result is missing or is not already the precedence
			// state.
			BaseSpecialDate lBSD1 = SequentialSearchOne(pDate, fCleanedUpDates, ref fLastSearchPos, ref fLastSearchBSD);
			if ( lBSD1 == null || lBSD1.xSelectable != xPrecedence ) {

				int lDay = Convert.ToInt32(pDate.DayOfWeek);
				BaseSpecialDate lBSD2 = SequentialSearchOne(pDate, fCleanedUpDaysOfWeekA[lDay], ref fLastSearchPosDOWA[lDay], ref fLastSearchBSDDOWA[lDay]);

				if ( lBSD2 != null && lBSD1 != null ) {
					// The weekday match replaces the master match only when it ranks strictly
					// higher, so ties keep the master match.
					if (fUnselectablePrecedenceB && lBSD1.xSelectable < lBSD2.xSelectable || 
						!fUnselectablePrecedenceB && lBSD1.xSelectable > lBSD2.xSelectable) 
						lBSD1 = lBSD2 ;
				}
				else if ( lBSD2 != null ) lBSD1 = lBSD2 ;
			}
			return lBSD1;
		}


		protected virtual BaseSpecialDate SequentialSearchOne(DateTime pDate, SpecialDatesCollection pList, ref int pPos, ref BaseSpecialDate pBSD) {
			BaseSpecialDate lFound = null;

			if ( pPos == -1 )
			{
				// First call for this list: places the cursor by binary search. A date before
				// every start clamps the cursor to the first item.
				pPos = pList.BinarySearch( new SpecialSingleDate(this, pDate), new BaseSpecialDateComparer() ) ;
				if ( pPos > -1 ) {
					pBSD = (BaseSpecialDate)pList[ pPos ] ;
				}
				else {
					pPos = ~pPos - 1;
					if ( pPos == -1 ) pPos = 0;
					if ( pPos < pList.Count ) 
						pBSD = (BaseSpecialDate) pList[pPos];
				}

			}


			// After placement, the cursor moves at most one item per call and never back. It fits
			// dates given in ascending order, such as consecutive calendar days.
			if ( pBSD != null )
			{
				if ( pBSD.xStartDate <= pDate && pBSD.xEndDate >= pDate ) 
					lFound = pBSD;
				else if ( pBSD.xEndDate < pDate ) 
				{ // step forward - this is the fastest way.
					pPos ++;
					if ( pPos < pList.Count ) {
						pBSD = (BaseSpecialDate) pList[pPos];
						if ( pBSD.xStartDate <= pDate && pBSD.xEndDate >= pDate ) 
							lFound = pBSD;
					}
					else
						pBSD = null;
				}

			}

			return lFound;
		}

		//--------------------------------------------
		// STATIC

		/// <summary>
		/// Locates and returns the SpecialDates control as defined by the ID parameter. 
		/// Returns null if none found
		/// </summary>
		/// <param name="pCaller">Any ASP.NET control. It calls FindControlByID.</param>
		/// <param name="pID">The ID of the SpecialDates control to locate.</param>
		public static SpecialDates GetSpecialDatesControl(System.Web.UI.Control pCaller, string pID)
		{
			// Returns null when no control has the ID, but throws when the ID belongs to a control
			// of another type.
			Control lControl = CommonFunctions.FindControlByID(pCaller, pID);
			if ( lControl != null ) {
				if ( lControl is SpecialDates )
					return (SpecialDates) lControl;
			  else
			    throw new System.Exception("xSpecialDatesControlID is assigned to an ID that is not a SpecialDates control.");
			}
			return null;
		}

		public virtual void UpdateContextMenu(GarlaNia.CS_MenuControls.CS_Menu pContextMenu, int pPos, string pFunction, short pMonthShift)
		{
			int lI ;
			// Reads the raw xDates rather than the cleaned lists. Only single dates marked
			// Suggested with a non-empty label become menu commands.
			for ( lI = 0 ; lI < xDates.Count ; lI++ ) {
				BaseSpecialDate lBS = (BaseSpecialDate) xDates[lI];
				if ( lBS is SpecialSingleDate && lBS.xSelectable == SelectableState.Suggested && lBS.xLabel.Length > 0 ) {

					// pFunction is a format string taking year, month plus pMonthShift, and day as
					// tokens {0}, {1} and {2}.
					String lLabel = String.Format(pFunction, lBS.xStartDate.Year, lBS.xStartDate.Month + pMonthShift, lBS.xStartDate.Day);
					pContextMenu.xItems.InsertCommand(pPos, 0, lBS.xLabel, "", lLabel);
					// Each insert moves the position on, so the commands keep the order of xDates.
					pPos++;
				}
			}
		}

		public virtual string GetCssClass(BaseSpecialDate pBSD)
		{
			// A per-item class always wins. Otherwise Unselectable items get the control's
			// unselectable class, and Selectable and Suggested both get the selectable class. The
			// two methods below use the same rule.
			if ( pBSD.xCssClass.Length > 0 ) 
				return pBSD.xCssClass;
			if ( pBSD.xSelectable == SelectableState.Unselectable ) 
				return xUnselectableCssClass;
			return xSelectableCssClass;
		}

		public virtual string GetOtherMonthCssClass(BaseSpecialDate pBSD)
		{
			if ( pBSD.xOtherMonthCssClass.Length > 0 ) 
				return pBSD.xOtherMonthCssClass;
			if ( pBSD.xSelectable == SelectableState.Unselectable ) 
				return xUnselectableOtherMonthCssClass;
			return xSelectableOtherMonthCssClass;
		}

		public virtual string GetDayCellFormatting(BaseSpecialDate pBSD)
		{
			if ( pBSD.xDayCellFormatting.Length > 0 ) 
				return pBSD.xDayCellFormatting;
			if ( pBSD.xSelectable == SelectableState.Unselectable ) 
				return xUnselectableDayCellFormatting;
			return xSelectableDayCellFormatting;
		}


	}


  /// <summary>
  /// Compares start dates only, so a probe built from a bare date can binary-search lists of any
  /// kind of special date.
  /// </summary>
  public class BaseSpecialDateComparer : IComparer
  {
	  public int Compare(object pObj1, object pObj2) {
			return ((BaseSpecialDate)pObj1).xStartDate.CompareTo(((BaseSpecialDate)pObj2).xStartDate);
		}
  }


	public abstract class BaseSpecialDate : System.IComparable, System.ICloneable
	{
		public abstract object Clone(); 

    /// <summary>
    /// Gives CompareTo access to the owning control's precedence flag.
    /// </summary>
    internal SpecialDates Owner = null;

		[Category("Data")]
		[Description("The start date.")]
		public virtual DateTime xStartDate
		{
			get { return fStartDate; }
			set { 
				fStartDate = value; 
			}
		}
		protected DateTime fStartDate = DateTime.MinValue;

		[Category("Data")]
		[Description("The end date.")]
		public virtual DateTime xEndDate
		{
			get { return fEndDate; }
			set { 
				fEndDate = value; 
			}
		}
		protected DateTime fEndDate = DateTime.MinValue;

		[Category("Behavior")]
		[Description("Determines whether the dates are off limits, selectable, or selectable and on the context menu.")]
		[DefaultValue(SelectableState.Unselectable)]
		public virtual SelectableState xSelectable
		{
			get { return fSelectable; }
			set { 
				fSelectable = value; 
			}
		}
		protected SelectableState fSelectable = SelectableState.Unselectable;


		[Category("Appearance")]
		[Description("An optional label for the date. If assigned, it is used as a tooltip on CS_Calendar, part of UnselectableDatesValidator's ErrorMessage and as the name in the Context Menu.")]
		[DefaultValue("")]
		public virtual String xLabel
		{
			get { return fLabel; }
			set { 
				// Leading and trailing spaces are removed, so a label of spaces becomes empty and
				// fails the Length checks in UpdateContextMenu.
				fLabel = value.Trim(); 
			}
		}
		protected String fLabel = "";

		[Category("Appearance")]
		[Description("A style sheet class name used on the day cell when the date matches. Applies to the current month days.")]
		[DefaultValue("")]
		public virtual String xCssClass
		{
			get { return fCssClass; }
			set { 
				fCssClass = value; 
			}

		}
		protected String fCssClass = "";


		[Category("Appearance")]
		[Description("A style sheet class name used on the day cell when the date matches. Applies to the other month days.")]
		[DefaultValue("")]
		public virtual String xOtherMonthCssClass
		{
			get { return fOtherMonthCssClass; }
			set { 
				fOtherMonthCssClass = value; 
			}

		}
		protected String fOtherMonthCssClass = "";

		[Category("Appearance")]
		[Description("Supply HTML to each day cell. Overrides CS_Calendar.xDayCellFormatting. When assigned, the calendar day is inserted in to the token {0}. xLabel is inserted into the token {1}. This must contain valid HTML.")]
		[DefaultValue("")]
		public virtual String xDayCellFormatting
		{
			get { return fDayCellFormatting; }
			set { 
				// Double quotes are swapped for single quotes for the same script-literal reason
				// as the control's formatting properties.
				fDayCellFormatting = value.Trim().Replace("\"", "'"); 
			}
		}
		protected String fDayCellFormatting = "";



		public BaseSpecialDate() {
			
		}

		public BaseSpecialDate(DateTime pStartDate, DateTime pEndDate, SelectableState pState) {
			xStartDate = pStartDate;
			xEndDate = pEndDate;
			xSelectable = pState;
		}

		public BaseSpecialDate(DateTime pStartDate, DateTime pEndDate, SelectableState pState, String pLabel) {
			xStartDate = pStartDate;
			xEndDate = pEndDate;
			xSelectable = pState;
			xLabel = pLabel;
		}

		public BaseSpecialDate(DateTime pStartDate, DateTime pEndDate, SelectableState pState, String pLabel, String pCssClass, String pOtherMonthCssClass, string pDayCellFormatting) {
			xStartDate = pStartDate;
			xEndDate = pEndDate;
			xSelectable = pState;
			xLabel = pLabel;
			xCssClass = pCssClass;
			xOtherMonthCssClass = pOtherMonthCssClass;
			xDayCellFormatting = pDayCellFormatting;
		}


		/// <summary>
		/// Orders by start date first. On equal starts with different states, the one that wins
		/// precedence sorts first, so ProcessFixItem sees the winner as lBSD1. A null argument
		/// sorts before this item.
		/// </summary>
		public virtual int CompareTo(object pOtherDate) {
			if (pOtherDate == null) { return 1; }

			BaseSpecialDate lSD = (BaseSpecialDate)pOtherDate ;
			if (this.xStartDate > lSD.xStartDate) { return 1; }
			if (this.xStartDate < lSD.xStartDate) { return -1; }
			if ( this.xSelectable == lSD.xSelectable ) { return 0; }
			// Owner is dereferenced here, so it must be assigned before items with equal starts
			// and different states are compared.
			if ( Owner.fUnselectablePrecedenceB && this.xSelectable < lSD.xSelectable ) 
				return 1;
			if ( !Owner.fUnselectablePrecedenceB && this.xSelectable > lSD.xSelectable ) 
				return 1;
			return -1;

		}
	}

} // end of namespace
