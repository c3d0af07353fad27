namespace GarlaNia.ObviVia {
    /// <summary>
    /// Indicates the type of date that was applied to SelectedDate or SelectedDates.
    /// </summary>
    public enum DateType {
        /// <summary>
        /// The date is actual.  No special meaning should be assigned when DateType = DateType.Actual.
        /// </summary>
        Actual,
        /// <summary>
        /// The date is relative to today.
        /// </summary>
        Relative,
        /// <summary>
        /// The date represents a blank value.
        /// </summary>
        Blank,
        /// <summary>
        /// Not set.
        /// </summary>
        NotSet
    } // enum
} // namespace
