namespace Draterio.Windows.Forms.SizeLib.v3
{
    /// <summary>
    /// Scale type
    /// </summary>
    public enum ScaleType
    {
        /// <summary>
        /// X Scale (Width)
        /// </summary>
        XScale,

        /// <summary>
        /// Y Scale (Height)
        /// </summary>
        YScale,

        /// <summary>
        /// Font Scale (Font Size)
        /// </summary>
        FontScale
    }
}
