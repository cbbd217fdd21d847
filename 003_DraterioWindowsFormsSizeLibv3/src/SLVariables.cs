using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    /// <summary>
    /// Axis or font along which a value is scaled.
    /// </summary>
    public enum ScaleType
    {
        XScale,
        YScale,
        FontScale
    }

    public enum ScaleSource
    {
        MainContainer,
        ParentContainer
    }

	public enum PropertyType 
	{
		Font,
		Numeric,
		Image,
		Size,
		Point
	}
}
