namespace LorveRel.BusinessRules.ThumbnailHelper
{
    /// <summary>
    /// Value type, so assigning copies it; default instance is 0 by 0.
    /// </summary>
    public struct ImageInformation
    {
        /// <summary>
        ///Image finished width.
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        ///Image finished height.
        /// </summary>
        public int Height { get; set; }
    }
}
