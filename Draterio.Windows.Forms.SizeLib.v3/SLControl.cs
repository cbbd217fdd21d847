namespace Draterio.Windows.Forms.SizeLib.v3
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	/// <summary>
	/// This class defines a control being resized and the extra Settings apply to.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(SLControlTypeConverter))]
	public class SLControl : IDisposable
	{
		#region Properties...
		/// <summary>
		/// Indicates a default value for Resize property.
		/// </summary>
		protected bool PResize = true;
		/// <summary>
		/// Indicates a default value for ResizeVertically property.
		/// </summary>
		protected bool PResizeVertically = true;
		/// <summary>
		/// Indicates a default value for ResizeHorizontally property.
		/// </summary>
		protected bool PResizeHorizontally = true;
		/// <summary>
		/// Indicates a default value for ResizeFont property.
		/// </summary>
		protected bool PResizeFont = true;
		/// <summary>
		/// Indicates the minimum and maximum font size.
		/// </summary>
		protected SLFontSize PFontSize = new SLFontSize(0, 0);
		/// <summary>
		/// indicates a resized control by SizeLib components.
		/// </summary>
		protected Control PControl = null;
		/// <summary>
		/// A collection of custom properties to be resized.
		/// </summary>
		protected SLPropertyItemCollection PProperties = new SLPropertyItemCollection();		
		/// <summary>
		/// Indicates if the image associated with this control will be resized or not.
		/// </summary>
		protected bool PResizeImage = true;
		/// <summary>
		/// Indicates minimum and maximum size for the control.
		/// </summary>
		protected SLSizeSize PControlSize = new SLSizeSize();
		/// <summary>
		/// Indicates minimum and maximum size for the image.
		/// </summary>
		protected SLSizeSize PImageSize = new SLSizeSize();
		/// <summary>
		/// Indicates the kind of ScaleFactor source, ParentContainer or MainContainer.
		/// </summary>
		protected ScaleSource PScaleSource = ScaleSource.MainContainer;
		#endregion

		#region Internal Fields used in calculation process...
		/// <summary>
		/// These calculation fields are NonSerialized, so a binary-serialized copy starts again
		/// from these initial values.
		/// </summary>
		[NonSerialized] internal int FirstLeft = int.MinValue;
		[NonSerialized] internal int FirstTop = int.MinValue;
		[NonSerialized] internal int FirstHeight = int.MinValue;
		[NonSerialized] internal int FirstWidth = int.MinValue;
		[NonSerialized] internal float FirstFontSize = float.MinValue;
		[NonSerialized] internal int LastLeft = int.MinValue;
		[NonSerialized] internal int LastTop = int.MinValue;
		[NonSerialized] internal int LastHeight = int.MinValue;
		[NonSerialized] internal int LastWidth = int.MinValue;
		[NonSerialized] internal float LastFontSize = float.MinValue;
		[NonSerialized] internal Image Image = null;
		[NonSerialized] internal Image LastImage = null;
		[NonSerialized] internal PropertyDescriptor ImageProperty = null;
		[NonSerialized] internal bool HasImageProperty = true;
		[NonSerialized] internal System.Drawing.Size ParentContainerStartSize = System.Drawing.Size.Empty;
		[NonSerialized] internal Control Parent = null;
		[NonSerialized] internal double XScale = 1;
		[NonSerialized] internal double YScale = 1;
		[NonSerialized] internal double FontScale = 1;
		[NonSerialized] internal double LastXScale = 1;
		[NonSerialized] internal double LastYScale = 1;
		[NonSerialized] internal double LastFontScale = 1;
		[NonSerialized] internal bool FontDataPropertyChecked = false;
		[NonSerialized] internal bool HasFontDataProperty = false;
		[NonSerialized] internal PropertyDescriptor SizeInPointsProperty = null;
		[NonSerialized] internal object FontDataProperty = false;
		#endregion
		
		/// <summary>
		/// Initialise a new instance of <see cref="SLControl"/> class.
		/// </summary>
		public SLControl()
		{
			// Links the collection back to the SLControl that owns it.
			PProperties.Parent = this;
		}

		#region Published Properties...
		/// <summary>
		/// Indicates whether the control should be resized.
		/// </summary>
		[Category("Control"), DefaultValue(true), Description("Indicates whether the control should be resized.")]
		public bool Resize
		{
			get{return PResize;}
			set{PResize=value;}
		}
		/// <summary>
		/// Indicates whether the control will be resized vertically or not.
		/// </summary>
		[Category("Control"), DefaultValue(true), Description("Indicates whether the control will be resized vertically or not.")]
		public bool ResizeVertically
		{
			get{return PResizeVertically;}
			set{PResizeVertically=value;}
		}
		/// <summary>
		/// Indicates whether the control will be resized horizontally or not.
		/// </summary>
		[Category("Control"), DefaultValue(true), Description("Indicates whether the control will be resized horizontally or not.")]
		public bool ResizeHorizontally
		{
			get{return PResizeHorizontally;}
			set{PResizeHorizontally=value;}
		}
		/// <summary>
		/// Indicates whether the control's font will be resized or not
		/// </summary>
		[Category("Font"), DefaultValue(true), Description("Indicates whether the control's font will be resized or not")]
		public bool ResizeFont
		{
			get{return PResizeFont;}
			set{PResizeFont=value;}
		}
		/// <summary>
		/// Indicates maximum and minimum size of font.
		/// </summary>
		[Category("Font"), Description("Indicates maximum and minimum size of font.")]
		public SLFontSize FontSize
		{
			get{return PFontSize;}
			set{PFontSize=value;}
		}
		/// <summary>
		/// Determines whether or not the FontSize has a value to be serialized.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeFontSize()
		{return (PFontSize.Maximum != 0 || PFontSize.Minimum != 0);}
		/// <summary>
		/// Resets FontSize property to the default value.
		/// </summary>
		public void ResetFontSize(){FontSize = new SLFontSize();}

		/// <summary>
		/// A collection of custom properties to be resized.
		/// </summary>
		[Category("Custom"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),Description("A collection of custom properties to be resized.")]
		public SLPropertyItemCollection Properties
		{get{return PProperties;}}
		/// <summary>
		/// Determines whether or not the Properties has a value to be serialized.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeProperties()
		{return PProperties.Count != 0;}
		/// <summary>
		/// Resets Properties property to the default value.
		/// </summary>
		public void ResetProperties(){Properties.Clear();}
		
		/// <summary>
		/// Indicates a control which this SLControl class is associated to.
		/// </summary>
		[Category("Control"), DefaultValue(null), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Indicates the control which this SLControl class is associated to.")]
		public Control Control
		{
			get{return PControl;}
			set{PControl=value;}
		}
		/// <summary>
		/// Indicates whether the control's image will be resized or not
		/// </summary>
		[Category("Image"), DefaultValue(true), Description("Indicates whether the control's image will be resized or not")]
		public bool ResizeImage
		{
			get{return PResizeImage;}
			set{PResizeImage=value;}
		}
		/// <summary>
		/// Indicates maximum and minimum size of Control.
		/// </summary>
		[Category("Control"), Description("Indicates maximum and minimum size of Control.")]
		public SLSizeSize ControlSize
		{
			get{return PControlSize;}
			set{PControlSize=value;}
		}
		/// <summary>
		/// Determines whether or not the ControlSize has a value to be serialized.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeControlSize()
		{return (PControlSize.Maximum.Height != 0 || PControlSize.Maximum.Width != 0 || PControlSize.Minimum.Height != 0 || PControlSize.Minimum.Width != 0);}
		/// <summary>
		/// Resets ControlSize property to the default value.
		/// </summary>
		public void ResetControlSize(){ControlSize = new SLSizeSize();}

		/// <summary>
		/// Indicates maximum and minimum size of Image.
		/// </summary>
		[Category("Image"), Description("Indicates maximum and minimum size of Image.")]
		public SLSizeSize ImageSize
		{
			get{return PImageSize;}
			set{PImageSize=value;}
		}
		/// <summary>
		/// Determines whether or not the ImageSize has a value to be serialized.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeImageSize()
		{return (PImageSize.Maximum.Height != 0 || PImageSize.Maximum.Width != 0 || PImageSize.Minimum.Height != 0 || PImageSize.Minimum.Width != 0);}
		/// <summary>
		/// Resets ImageSize property to the default value.
		/// </summary>
		public void ResetImageSize(){ImageSize = new SLSizeSize();}

		/// <summary>
		/// Indicates the source of ScaleFactor for the control which can be MainContainer (Default) or ParentContainer.
		/// </summary>
		[Category("Parent"), DefaultValue(ScaleSource.MainContainer), Description("Indicates the source of ScaleFactor for the control which can be MainContainer (Default) or ParentContainer.")]
		public ScaleSource ScaleSource
		{
			get{return PScaleSource;}
			set{PScaleSource=value;}
		}
		#endregion
		
		/// <summary>
		/// Calculates the horizontal, vertical and font scale factors from the current size of the parent container.
		/// </summary>
		internal void CalculateScales()
		{
			Control RefParent = this.Parent;
			// For a page of a TabControl, the selected page is measured and is resolved again on
			// every call.
			if(Parent is TabPage)
			{
				if(Parent.Parent != null)
					if(((TabControl)Parent.Parent).SelectedTab != null)
						RefParent = ((TabControl)Parent.Parent).SelectedTab;
			}
			// InitializeParent must have run first with a non-empty parent size. With zero, double
			// division gives Infinity or NaN instead of throwing.
			XScale = (double)RefParent.ClientSize.Width / (double)ParentContainerStartSize.Width;
			YScale = (double)RefParent.ClientSize.Height / (double)ParentContainerStartSize.Height;
			// The smaller axis factor drives the font so text fits the tighter direction. Example:
			// 400x300 grown to 800x450 gives XScale 2.0, YScale 1.5 and FontScale 1.5.
			if(XScale > YScale)
				FontScale = YScale;
			else
				FontScale = XScale;
		}
		/// <summary>
		/// Create and initialize parent related fields and properties according to the starting size of resizing process.
		/// </summary>
		internal void InitializeParent()
		{
			// With no parent, Parent stays null and the start size stays Empty.
			if(this.PControl.Parent != null)
			{
				Control RefParent = this.Control.Parent;
				if(this.PControl.Parent is TabPage)
					if(this.PControl.Parent.Parent != null)
						if(((TabControl)this.PControl.Parent.Parent).SelectedTab != null)
							RefParent = ((TabControl)this.PControl.Parent.Parent).SelectedTab;

				// Parent keeps the direct parent, but the start size comes from the selected tab
				// when the parent is a TabPage. CalculateScales resolves the same reference again
				// and measures the same client size.
				this.Parent = this.PControl.Parent;
				this.ParentContainerStartSize = RefParent.ClientSize;
			}
		}

		/// <summary>
		/// Dispose an instance of this class and its child objects.
		/// </summary>
		public void Dispose()
		{
			// Only the cached image and the property items are disposed. The associated Control is
			// not.
			if(Image != null)
				Image.Dispose();
			lock(PProperties)
			{
				foreach(SLPropertyItem SLPI in this.PProperties)
					SLPI.Dispose();
			}
		}
	}
}
