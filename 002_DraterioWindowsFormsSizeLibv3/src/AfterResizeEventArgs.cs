using System;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// The AfterResizeEventArgs class represents the arguments used by the AfterResize event.
	/// </summary>
	public class AfterResizeEventArgs : EventArgs
	{
		/// <summary>
		/// Without the parameterised constructor all three factors are zero.
		/// </summary>
		private double PXScale;
		private double PYScale;
		private double PFontScale;

		/// <summary>
		/// The empty constructor provided should never be used directly.
		/// </summary>
		public AfterResizeEventArgs() : base()
		{
		}

		/// <summary>
		/// X and Y are separate factors, so width and height can scale by different amounts, for
		/// example 1.5 and 1.2; fonts use their own factor.
		/// </summary>
		public AfterResizeEventArgs(double XScale, double YScale, double FontScale) : base()
		{
			this.PXScale = XScale;
			this.PYScale = YScale;
			this.PFontScale = FontScale;
		}

		/// <summary>
		/// The XScale property specifies the X scaling factor to use for adjusting 
		/// control resized control sizes.
		/// </summary>
		public double XScale
		{
			get
			{
				return this.PXScale;
			}
			set
			{
				this.PXScale = value;
			}
		}

		/// <summary>
		/// The YScale property specifies the Y scaling factor to use for adjusting 
		/// control resized control sizes.
		/// </summary>
		public double YScale
		{
			get
			{
				return this.PYScale;
			}
			set
			{
				this.PYScale = value;
			}
		
		}

		/// <summary>
		/// The FontScale property specifies the scaling factor to use for adjusting 
		/// control related fonts.
		/// </summary>
		public double FontScale
		{
			get
			{
				return this.PFontScale;
			}
			set
			{
				this.PFontScale = value;
			}
		}
	}
}
