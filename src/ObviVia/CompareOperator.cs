namespace GarlaNia.ObviVia {
    /// <summary>
    /// This type is used with the TimeTextBoxCompareValidator to determine how the two
    /// controls must compare.
    /// 
    /// For example, to test if ControlToValidate greater than ControlToCompare, you
    /// set the Operator property to GreaterThan.
    /// </summary>
    public enum CompareOperator {
        /// <summary>
        /// Specifies an equal comparison.
        /// </summary>
        Equal,
        /// <summary>
        /// Specifies an inequality comparison.
        /// </summary>
        NotEqual,
        /// <summary>
        /// The left value is greater than the right value.
        /// </summary>
        GreaterThan,
        /// <summary>
        /// The left value is greater than or equal to the right value.
        /// </summary>
        GreaterThanEqual,
        /// <summary>
        /// The left value is less than the right value.
        /// </summary>
        LessThan,
        /// <summary>
        /// The left value is less than or equal to the right value.
        /// </summary>
        LessThanEqual
    } // enum
} // namespace
