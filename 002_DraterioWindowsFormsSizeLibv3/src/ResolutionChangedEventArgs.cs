namespace Draterio.Windows.Forms.SizeLib.v3
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;


    /// <summary>
    /// Provides data for the ResolutionChanged event.
    /// </summary>
    public class ResolutionChangedEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// New sizes are the working area of the form's screen after the change; old sizes are the
        /// values stored before it.
        /// </summary>
        public int NewHeight;
        public int NewWidth;
        public int OldHeight;
        public int OldWidth;
        #endregion
    }
}
