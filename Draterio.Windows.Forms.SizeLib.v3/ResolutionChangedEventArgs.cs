/*
 * Carries the old and new width and height of a resolution change as an EventArgs payload. Each
 * value sits in its own private field behind a plain read-write property, with no range checks.
 */
using System;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	public class ResolutionChangedEventArgs : EventArgs
	{
		private int PNewHeight;

		private int PNewWidth;

		private int POldHeight;

		private int POldWidth;

		public int NewHeight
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

		public int NewWidth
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

		public int OldWidth
		{
			get
			{
				return this.POldWidth;
			}
			set
			{
				this.POldWidth = value;
			}
		}

		public int OldHeight
		{
			get
			{
				return this.POldHeight;
			}
			set
			{
				this.POldHeight = value;
			}
		}
	}
}
