namespace Draterio.Windows.Forms.SizeLib.v3
{
    /// <summary>
    /// Source where size and position should scale from
    /// </summary>
    public enum ScaleSource
    {
        /// <summary>
        /// the scale source should take its information from the main container
        /// </summary>
        MainContainer,

        /// <summary>
        /// the scale source should take its information from the parent container
        /// </summary>
        ParentContainer
    }
}
