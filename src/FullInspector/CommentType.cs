namespace FullInspector {
    /// <summary>
    /// The color type to show in the comments.
    /// </summary>
    public enum CommentType {
        /// <summary>
        /// Displays no type
        /// </summary>
        None,

        /// <summary>
        /// Displays a black comment message
        /// </summary>
        Info,

        /// <summary>
        /// Displays an amber comment message with a warning triangle
        /// </summary>
        Warning,

        /// <summary>
        /// Displays a red comment message with an error icon
        /// </summary>
        Error
    }
}
