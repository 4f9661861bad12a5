namespace DoozyUI {
    /// <summary>
    /// THe types of sounds that the UI Sound Manager accepts
    /// </summary>
    public enum SoundType {
        /// <summary>
        /// All is the first member, so it is the default value.
        /// </summary>
        All,
        UIButtons,
        UIElements
    }

}
