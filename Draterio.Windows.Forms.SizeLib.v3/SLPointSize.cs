/*
 * Holds a minimum and a maximum Point as one serializable value that the designer edits through
 * SLPointSizeTypeConverter. Both start at Point.Empty and are set by the constructor or the
 * properties, with no check that Minimum stays below Maximum.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	[Serializable]
	[TypeConverter(typeof(SLPointSizeTypeConverter))]
	public class SLPointSize
	{
		private System.Drawing.Point PMaximum = Point.Empty;

		private System.Drawing.Point PMinimum = Point.Empty;

		public SLPointSize()
		{
		}

		public SLPointSize(System.Drawing.Point Minimum, System.Drawing.Point Maximum)
		{
			this.PMinimum = Minimum;
			this.PMaximum = Maximum;
		}

		[Description("Indicates the maximum size of the Point.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point Maximum
		{
			get
			{
				return PMaximum;
			}
			set
			{
				PMaximum = value;
			}
		}

		/// <exclude/>
		public bool ShouldSerializeMaximum()
		{
			// The component model finds ShouldSerializeMaximum and ResetMaximum by name. A Maximum
			// of (0,0) equals Point.Empty and is not written, while (0,5) is.
			return this.PMaximum != Point.Empty;
		}

		/// <exclude/>
		public void ResetMaximum()
		{
			this.Maximum = Point.Empty;
		}

		[Description("Indicates the minimum size of the Point.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point Minimum
		{
			get
			{
				return this.PMinimum;
			}
			set
			{
				this.PMinimum = value;
			}
		}

		/// <exclude/>
		public bool ShouldSerializeMinimum()
		{
			return this.PMinimum != Point.Empty;
		}

		/// <exclude/>
		public void ResetMinimum()
		{
			// Resetting goes through the Minimum setter and restores the Point.Empty default that
			// ShouldSerializeMinimum treats as unset.
			this.Minimum = Point.Empty;
		}	
	}
}
