using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// Holds optional per-axis limits for a scaled Point. An axis whose limit is 0 or less is not
	/// limited.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SLPointSizeTypeConverter))]
	public class SLPointSize
	{
		Point PMaximum = Point.Empty;
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Indicates the maximum size of the Point.")]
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
		/// <summary>
		/// Point.Empty (0,0) means "no limit", so only a non-empty maximum is written to designer
		/// code.
		/// </summary>
		public bool ShouldSerializeMaximum()
		{
			return PMaximum != Point.Empty;
		}
		public void ResetMaximum()
		{
			Maximum = Point.Empty;
		}
		Point PMinimum = Point.Empty;
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Indicates the minimum size of the Point.")]
		public Point Minimum
		{
			get
			{
				return PMinimum;
			}
			set
			{
				PMinimum = value;
			}
		}
		/// <summary>
		/// As with Maximum, an empty Point means "no minimum" and is not serialized.
		/// </summary>
		public bool ShouldSerializeMinimum()
		{
			return PMinimum != Point.Empty;
		}
		public void ResetMinimum()
		{
			Minimum = Point.Empty;
		}
		public SLPointSize() {}
		public SLPointSize(Point Minimum,Point Maximum) 
		{
			PMinimum = Minimum;
			PMaximum = Maximum;
		}
	}
}
