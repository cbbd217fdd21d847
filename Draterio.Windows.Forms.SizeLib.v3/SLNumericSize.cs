/*
 * Holds a minimum and maximum bound as doubles for a numeric value, each property reading and
 * writing its own backing field, with the type marked serializable and converted through
 * SLNumericSizeTypeConverter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	[Serializable]
	[TypeConverter(typeof(SLNumericSizeTypeConverter))]
	public class SLNumericSize
	{
		/// <summary>
		/// Both bounds start at 0, which matches their DefaultValue attributes.
		/// </summary>
		double PMaximum = 0;
		[DefaultValue(0d)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Indicates the maximum of the Numeric value.")]
		public double Maximum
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
		double PMinimum = 0;
		[DefaultValue(0d)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Indicates the minimum of the Numeric value.")]
		public double Minimum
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
		public SLNumericSize() {}
		/// <summary>
		/// Arguments come minimum first, then maximum, and are stored as given.
		/// </summary>
		public SLNumericSize(double Minimum,double Maximum) 
		{
			PMinimum = Minimum;
			PMaximum = Maximum;
		}
	}
}
