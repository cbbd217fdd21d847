using System;
using System.ComponentModel;
using System.Drawing;

namespace Draterio.Windows.Forms.SizeLib.v3
{
#region SLSizeSize (Class)

/// <remarks> This class holds the different sizes this sizesize has.</remarks>
[Serializable()]
[TypeConverterAttribute(typeof(SLSizeSizeTypeConverter))]
public class SLSizeSize
{
	/// <remarks> Holds the maximum size</remarks>
	private System.Drawing.Size PMaximum = Size.Empty;

	///<remarks> Holds the minimum size</remarks>
	private System.Drawing.Size PMinimum = Size.Empty;

	///<remarks> Needed to serialize the sizes</remarks>
	public SLSizeSize()
	{}

	///<remarks> Sets the properties</remarks>
	public SLSizeSize(System.Drawing.Size Minimum, System.Drawing.Size Maximum)
	{
		this.PMinimum = Minimum;
		this.PMaximum = Maximum;
	}

	///<remarks> Gets and sets the maximum size.</remarks>
	[RefreshPropertiesAttribute(RefreshProperties.Repaint), DescriptionAttribute("Indicates the maximum size of the Size.")] 
	public System.Drawing.Size Maximum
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
	///<remarks> Whether the maximum property should be serialized.</remarks>
	public bool ShouldSerializeMaximum() 
	{
		// Size.Empty stands for "not set". An unset maximum writes no code and is what Reset
		// restores.
		return PMaximum!=Size.Empty;
	}

	///<remarks> Sets the maximum property to nothing.</remarks>
	public void ResetMaximum()
	{
		Maximum = Size.Empty;
	}


	///<remarks> Gets and sets the minimum size.</remarks>
	[DescriptionAttribute("Indicates the minimum size of the Size."),RefreshPropertiesAttribute(RefreshProperties.Repaint)] 
	public System.Drawing.Size Minimum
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

	///<remarks> Whether the minimum property should be serialized.</remarks>
	public bool ShouldSerializeMinimum() 
	{
		// Same rule as Maximum: an empty minimum is treated as unset and not serialized.
		return PMinimum!=Size.Empty;
	}

	///<remarks> Sets the minimum property to nothing.</remarks>
	public void ResetMinimum()
	{
		Minimum = Size.Empty;
	}
}
#endregion
}
