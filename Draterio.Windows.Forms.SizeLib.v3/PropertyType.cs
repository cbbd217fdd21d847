namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// The type of target control's property
	/// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// The target's property is a font and it should navigate to its FontFamily
        /// </summary>
        Font,

        /// <summary>
        /// The target's property is a number
        /// </summary>
        Numeric,

        /// <summary>
        /// The target's property is an Image
        /// </summary>
        Image,

        /// <summary>
        /// The target's property is a Size
        /// </summary>
        Size,

        /// <summary>
        /// The target's property is a Point
        /// </summary>
        Point
    }
}
