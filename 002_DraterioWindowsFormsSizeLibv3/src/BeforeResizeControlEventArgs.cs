using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// The BeforeResizeControlEventArgs class represents the arguments used by the 
	/// BeforeResizeControl event.
	/// </summary>
	public class BeforeResizeControlEventArgs : EventArgs
	{
		private Control PCurrentControl;

		/// <summary>
		/// Positions and sizes are doubles so fractional results of scaling are kept until they are
		/// applied.
		/// </summary>
		private double PNewLeft;
		private double PNewTop;
		private double PNewWidth;
		private double PNewHeight;
		private double PNewFontSize;
		/// <summary>
		/// Empty by default, meaning no image size is given.
		/// </summary>
		private Size PNewImageSize = Size.Empty;
		/// <summary>
		/// False by default, so a control is resized unless a handler sets this to true.
		/// </summary>
		private bool PIgnore;

		/// <summary>
		/// The empty constructor provided should never be used directly.
		/// </summary>
		public BeforeResizeControlEventArgs() : base()
		{
		}

		/// <summary>
		/// The CurrentControl property specifies the current control object being 
		/// resized.
		/// </summary>
		public Control CurrentControl
		{
			get
			{
				return this.PCurrentControl;
			}
			set
			{
				this.PCurrentControl = value;
			}
		}

		/// <summary>
		/// The NewLeft property specifies the new Left position for the control being 
		/// resized.
		/// </summary>
		public double NewLeft
		{
			get
			{
				return this.PNewLeft;
			}
			set
			{
				this.PNewLeft = value;
			}
		}

		/// <summary>
		/// The NewTop property specifies the new Top position for the control being 
		/// resized.
		/// </summary>
		public double NewTop
		{
			get
			{
				return this.PNewTop;
			}
			set
			{
				this.PNewTop = value;
			}
		}

		/// <summary>
		/// The NewWidth property specifies the new Width size for the control being 
		/// resized.
		/// </summary>
		public double NewWidth
		{
			get
			{
				return this.PNewWidth;
			}
			set
			{
				this.PNewWidth = value;
			}
		}

		/// <summary>
		/// The NewHeight property specifies the new Height size for the control being 
		/// resized.
		/// </summary>
		public double NewHeight
		{
			get
			{
				return this.PNewHeight;
			}
			set
			{
				this.PNewHeight = value;
			}
		}

		/// <summary>
		/// The NewFontSize property specifies the new Font size for the control being 
		/// resized.
		/// </summary>
		public double NewFontSize
		{
			get
			{
				return this.PNewFontSize;
			}
			set
			{
				this.PNewFontSize = value;
			}
		}

		/// <summary>
		/// The NewImageSize property specifies the new image size for the Image property.
		/// </summary>
		public Size NewImageSize
		{
			get
			{
				return this.PNewImageSize;
			}
			set
			{
				this.PNewImageSize = value;
			}
		}

		/// <summary>
		/// Specifies whether or not the control being resized will be ignored;
		/// </summary>
		public bool Ignore
		{
			get
			{
				return this.PIgnore;
			}
			set
			{
				this.PIgnore = value;
			}
		}
	}
}
