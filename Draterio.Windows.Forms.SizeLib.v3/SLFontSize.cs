namespace Draterio.Windows.Forms.SizeLib.v3
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Represents the minimum and maximum of the child property.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(SLFontSizeTypeConverter))]
	public class SLFontSize
	{
		private float PMaximum = 0;
		private float PMinimum = 0;
		
		/// <summary>
		/// Initialize a new instance of <see cref="SLFontSize"/> class.
		/// </summary>
		public SLFontSize(){}
		/// <summary>
		/// Initialize a new instance of <see cref="SLFontSize"/> class.
		/// </summary>
		/// <param name="Minimum">Minimum size in Points.</param>
		/// <param name="Maximum">Maximum size in Points.</param>
		public SLFontSize(float Minimum, float Maximum)
		{
			PMinimum = Minimum;
			PMaximum = Maximum;
		}
		/// <summary>
		/// Indicates the maximum size of the font.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), DefaultValue(0f), Description("Indicates the maximum size of the font.")]
		public float Maximum
		{
			get{return PMaximum;}
			set{PMaximum=value;}
		}
		/// <summary>
		/// Indicates the minimum size of the font.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), DefaultValue(0f), Description("Indicates the minimum size of the font.")]
		public float Minimum
		{
			get{return PMinimum;}
			set{PMinimum=value;}
		}
	}
}
