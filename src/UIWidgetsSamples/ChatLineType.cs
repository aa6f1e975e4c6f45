namespace UIWidgetsSamples
{
    /// <summary>
    /// ChatLine type.
    /// </summary>
    public enum ChatLineType
    {
        /// <summary>
        /// A line a user wrote.
        /// </summary>
        UserMessage,

        /// <summary>
        /// Something happened, shown in red.
        /// </summary>
        SomethingHappened
    }
}
