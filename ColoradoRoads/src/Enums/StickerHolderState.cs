namespace ColoradoRoads.Enums
{
    /// <summary>
    /// Sticker holder state.
    /// </summary>
    public enum StickerHolderState
    {
        /// <summary>
        /// The collapsed.
        /// </summary>
        Collapsed,
        /// <summary>
        /// The expanded.
        /// </summary>
        Expanded,
        /// <summary>
        /// The expand.
        /// </summary>
        Expand,
        /// <summary>
        /// The flipped.
        /// </summary>
        Flipped
    }
}
