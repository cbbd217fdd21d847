using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.Design;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// The main class for SLResizer. This class is the core of Draterio! Resizer.
	/// </summary>
	[LicenseProviderAttribute(typeof(SizeLibLicenseProvider)),
	ToolboxBitmapAttribute(typeof(SLResizer), "SLResizer.ico"),
	DesignerAttribute(typeof(SLResizerComponentDesigner)),
	ProvidePropertyAttribute("Resizer", typeof(Control))]
	public class SLResizer : Component, ISupportInitialize, IExtenderProvider
	{
		private Container components = null;

		/// <summary>
		/// The main window container which SLResizer deals with.
		/// </summary>
		protected Control PMainContainer;

		/// <summary>
		/// PMainContainer.ClientSize.
		/// It is used when calculating the scale value of a control.
		/// </summary>
		protected Size PMainContainerStartSize;

		/// <summary>
		/// Collection of SLControl elements, which refer to a specific control and contain information about how to resize it.
		/// </summary>
		protected SLControls PControls;

		/// <summary>
		/// Indicates whether the entire instance of Draterio! Resizer is enabled.
		/// </summary>
		protected bool PEnabled;


		private double XScale;
		private double YScale;
		private double FontScale;
		private double LastXScale;
		private double LastYScale;
		private double LastFontScale;
		private bool Initializing=false;
		private bool FirstInitializationDone=false;

		/// <summary>
		/// Occurs just before a control is being resized.
		/// </summary>
		[Category("Resize"), DescriptionAttribute("Occurs just before a control is being resized."), Browsable(true)]
		public event BeforeResizeControlEventHandler BeforeResizeControl;

		/// <summary>
		/// Occurs after the main container has been resized.
		/// </summary>
		[Category("Resize"), DescriptionAttribute("Occurs after the main container has been resized."), Browsable(true)]
		public event AfterResizeEventHandler AfterResize;

		#region Constructor - Destructor
		/// <summary>
		/// Releases the unmanaged resources used by the SLResizer and optionally release the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// True to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(PMainContainer!=null)
				{
					// The handlers are detached before the entries are disposed, so no event can
					// reach an entry that has already been disposed.
					PMainContainer.ControlAdded-=new ControlEventHandler(ControlAdded);
					PMainContainer.ControlRemoved-=new ControlEventHandler(ControlRemoved);
					PMainContainer.Resize-=new EventHandler(ResizeControls);
				}
				for(int j=0;j<PControls.Count;j++)
				{
					if(PControls[j].Control!=null)
					{
						PControls[j].Control.ControlAdded-=new ControlEventHandler(ControlAdded);
						PControls[j].Control.ControlRemoved-=new ControlEventHandler(ControlRemoved);
					}
				}
				lock(PControls)
				{
					foreach(SLControl o in PControls)
					{
						o.Dispose();
					}
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		#region ISupportInitialize Members
		/// <summary>
		/// Signals the Component that initialization is starting.
		/// </summary>
		public void BeginInit()
		{
			Initializing=true;
		}

		/// <summary>
		/// Signals the Component that initialization is complete.
		/// </summary>
		public void EndInit()
		{
			// When the form auto-scales, the first initialization waits for the Load event, after
			// auto-scaling has changed the sizes. Without an owning form it starts at once.
			if(!DesignMode)
			{
				if(PMainContainer is Form)
				{
					if(!((Form)PMainContainer).AutoScale)
					{
						StartFirstInitialization();
					}
				}
				else
				{
					Form frm=PMainContainer.FindForm();
					if(frm!=null)
					{
						if(!frm.AutoScale)
						{
							StartFirstInitialization();
						}
					}
					else{StartFirstInitialization();}
				}
			}
			Initializing=false;
		}

		private void StartFirstInitialization()
		{
			lock ( PControls )
			{
				foreach(SLControl o in PControls)
				{
					lock(o.Properties)
					{
						foreach(SLPropertyItem y in o.Properties)
						{
							if(y.Property.Trim()!=String.Empty)
							{
								if(!y.PropertyChecked)
								{
									y.PropertyChecked=y.CheckPropertyValid(y.Property);
								}
								if(y.PropertyChecked)
								{
									y.InitializeItem();
								}
							}
						}
					}
					if(o.ScaleSource==ScaleSource.ParentContainer)
					{
						o.InitializeParent();
					}
					CheckChangedValues(o);
				}
			}
			FirstInitializationDone=true;
		}
		#endregion

		#region IExtenderProvider Members

		/// <summary>
		/// Gets whether this component can provide its extender properties to the specified object.
		/// </summary>
		/// <param name="extendee">
		/// The System.Object to receive the extender properties.
		/// </param>
		/// <returns>
		/// True if the SLResizer can provide its extender properties to the specified object; otherwise, false.
		/// </returns>
		public bool CanExtend(object extendee)
		{
			if(extendee==null){return false;}
			if(!(extendee is Control)){return false;}
			if(!PControls.ContainsControl((Control)extendee)){return false;}
			return true;
		}

		/// <summary>
		/// Gets the resizer extender property for the specified extendee.
		/// </summary>
		/// <param name="MyControl">
		/// The System.Object to receive the extender properties.
		/// </param>
		/// <returns>
		/// The SLControl of the specified control.
		/// </returns>
		[Category("SLResizer"), DescriptionAttribute("Indicates the details on how the control will be resized by Draterio! Resizer component.")]
		public SLControl GetResizer(Control MyControl)
		{
			return PControls.FromControl(MyControl);
		}

		/// <summary>
		/// Sets the resizer extender property for the specified extendee.
		/// </summary>
		/// <param name="MyControl">
		/// The System.Object to receive the extender properties.
		/// </param>
		/// <param name="sLControl">
		/// The new SLControl which will be assigned to the specified control.
		/// </param>
		public void SetResizer(Control MyControl, SLControl sLControl)
		{
			object o=PControls.FromControl(MyControl);
		}
			
		/// <summary>
		/// Indicates whether the control assigned to the specified MyControl should be loaded in the main designer file (Form1.Designer.cs).
		/// If there is no problem occurs, this function always returns false.
		/// </summary>
		/// <param name="MyControl">
		/// The System.Object to check it's being saved in main designer file.
		/// </param>
		/// <returns>
		/// False in all cases.
		/// </returns>		
		public bool ShouldSerializeResizer(Control MyControl)
		{
			// Always false, so the Resizer extender property is never written to the designer
			// file. The settings are kept through the Controls collection instead.
			return false;
		}

		#endregion

		#region Public Properties
		#region Controls
		/// <summary>
		/// Returns the collection of SLControl elements, which refer to a specific control. Each SLControl
		/// element contains the detail on how the related control should resize.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SLControls Controls
		{
			get {return PControls;}
			set {PControls=value;}
		}
		#endregion

		#region Enabled
		/// <summary>
		/// Indicates whether the control is enabled.
		/// </summary>
		[Category("Options")]
		[DescriptionAttribute("Indicates whether the control is enabled.")]
		[DefaultValue(true)]
		public bool Enabled
		{
			get
			{
				return PEnabled;
			}
			set
			{
				if(!PEnabled) //from disabled to enabled
				{
					if(value)
					{
						CalculateScales();
						foreach(SLControl o in PControls)
						{
							// Going from disabled to enabled resets every recorded value to its
							// minimum. The next CheckChangedValues then treats all values as
							// changed and recaptures the first values under the new scales.
							o.LastTop=int.MinValue;
							o.LastLeft=int.MinValue;
							o.LastHeight=int.MinValue;
							o.LastWidth=int.MinValue;
							o.LastFontSize=float.MinValue;
						}
					}
				}
				PEnabled=value;
			}
		}
		#endregion

		#region MainContainer
		/// <summary>
		/// Gets and sets the main container on the form, this container is the one that SLResizer deals with.
		/// </summary>
		[Browsable(false)]
		public Control MainContainer
		{
			get
			{
				return GetMainContainer();
			}
			set
			{
				// The container can only be set once. Later assignments are ignored, so event
				// handlers are never attached twice.
				if(PMainContainer==null)
				{
					if(value!=null)
					{
						PMainContainer=value;
						if(!DesignMode)
						{
							// Controls already present are registered before the events are hooked
							// up, so none of them is missed.
							foreach(Control c in PMainContainer.Controls)
							{
								ControlAdded(PMainContainer,new ControlEventArgs(c));
							}
							PMainContainer.ControlAdded+=new ControlEventHandler(ControlAdded);
							PMainContainer.ControlRemoved+=new ControlEventHandler(ControlRemoved);
							PMainContainer.Resize+=new EventHandler(ResizeControls);
							if(PMainContainer is Form)
							{
								((Form)PMainContainer).Load+=new EventHandler(MainContainerLoad);
							}
							else if(PMainContainer is UserControl)
							{
								((UserControl)PMainContainer).Load+=new EventHandler(MainContainerLoad);
							}
						}
					}
				}
			}
		}
		#endregion

		#region MainContainerStartSize
		/// <summary>
		/// The client size of the main container which the scale values are calculated from.
		/// </summary>
		[Browsable(false)]
		public Size MainContainerStartSize
		{
			get
			{
				return GetMainContainer().ClientSize;
			}
			set
			{
				PMainContainerStartSize=value;
			}
		}

		private Control GetMainContainer()
		{
			Control ctrl=null;
			// Outside design mode this always returns null. At run time the container is held in
			// PMainContainer.
			if(DesignMode)
			{
				if(Site!=null)
				{
					IDesignerHost dh=(IDesignerHost)Site.GetService(typeof(IDesignerHost));
					if(dh!=null)
					{
						ctrl=(Control)dh.RootComponent;
					}
					return ctrl;
				}
			}
			return null;
		}

		#endregion

		#endregion

		#region Public Functions
		#region General

		internal void CheckControls(Control MainControl)
		{
			CheckAddedControls(MainControl);
			// Entries whose control is no longer under MainControl are dropped. The index steps
			// back after each removal so the next entry is not skipped.
			for(int i=0;i<PControls.Count;i++)
			{
				if(!ControlExists(MainControl,PControls[i]))
				{
					PControls.Remove(PControls[i]);
					i--;
				}
			}
		}

		private void CheckAddedControls(Control MainControl)
		{
			foreach(Control MyControl in MainControl.Controls)
			{
				if(MyControl.Site!=null)
				{
					ControlAdded(MyControl.Parent,new ControlEventArgs(MyControl));
					if(MyControl.Controls.Count>0)
					{
						// The children of a UserControl are not walked, which matches
						// ControlAdded.
						if(!(MyControl is UserControl))
						{
							CheckAddedControls(MyControl);
						}
					}
				}
			}
		}

		private bool ControlExists(Control MainControl,SLControl MySLControl)
		{
			bool result=false;
			for(int name=0;name<MainControl.Controls.Count;name++)
			{
				if(MainControl.Controls[name]==MySLControl.Control)
				{
					return true;
				}
				else if(MainControl.Controls[name].Controls.Count>0)
				{
					result=ControlExists(MainControl.Controls[name],MySLControl);
					if(result)
					{
						return true;
					}
				}
			}
			return result;
		}

		internal void TryToInitialize()
		{
			// Runs only once. The start size is captured from the current client size at this
			// moment.
			if(!FirstInitializationDone)
			{
				PMainContainerStartSize=PMainContainer.ClientSize;
				StartFirstInitialization();
			}
		}
		#endregion
		#endregion

		#region Private Functions

		/// <summary>
		/// Property items whose strings could not be checked at initialization are checked again
		/// here. An invalid property string throws here, not later during a resize.
		/// </summary>
		private void MainContainerLoad(object sender,EventArgs e)
		{
			if(!FirstInitializationDone)
			{
				PMainContainerStartSize=PMainContainer.ClientSize;
				StartFirstInitialization();
			}
			lock ( PControls )
			{
				foreach(SLControl o in PControls)
				{
					lock(o.Properties)
					{
						foreach(SLPropertyItem y in o.Properties)
						{
							if(y.Property.Trim()!=String.Empty)
							{
								if(!y.PropertyChecked)
								{
									y.PropertyChecked=y.CheckPropertyValid(y.Property);
									if(y.PropertyChecked)
									{
										y.InitializeItem();
										if(o.ScaleSource==ScaleSource.ParentContainer)
										{
											y.CheckChangedValue(o.LastXScale,o.LastYScale,o.LastFontScale);
										}
										else
										{
											y.CheckChangedValue(LastXScale,LastYScale,LastFontScale);
										}
									}
									else{throw new ArgumentException("The provided property string is invalid, it can be either a mistake in the string or the type of the property might be incorrect!");}
								}
							}
						}
					}
				}
			}
		}
		private void ControlAdded(Object sender, ControlEventArgs e)
		{
			// MdiClient is never tracked, so it is never rescaled.
			if(e.Control is MdiClient){return;} //Just avoid to MdiClient's resize.

			SLControl sLControl=new SLControl();
			if(!PControls.ContainsControl(e.Control))
			{
				sLControl.Control=e.Control;
				sLControl.Resize=true;
				sLControl.ResizeFont=true;
				sLControl.ResizeHorizontally=true;
				sLControl.ResizeVertically=true;
				sLControl.FontSize=new SLFontSize(0,0);
				sLControl.Properties.CollectionChanged+=new CollectionChangeEventHandler(Properties_CollectionChanged);
				// Children of a TabPage scale from their own parent container, not from the main
				// container.
				if(sender is TabPage)
				{
					sLControl.ScaleSource=ScaleSource.ParentContainer;
				}
				PControls.Add(sLControl);
			}
			else
			{
				sLControl=PControls.FromControl(e.Control);
				sLControl.Properties.CollectionChanged+=new CollectionChangeEventHandler(Properties_CollectionChanged);
				if(!DesignMode)
				{
					// For these tab page types, a control that is already tracked and re-added
					// when a page is reparented keeps its existing entry and recorded values.
					if(((Control)sender).GetType().ToString()=="Infragistics.Win.UltraWinTabControl.UltraTabPageControl" || ((Control)sender).GetType().ToString()=="Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage")
					{
						if(sLControl.Control!=null)
						{
							return;
						}
					}
				}
			}
			if(!DesignMode)
			{
				sLControl.Control=e.Control;
				CheckChangedValues(sLControl);
				RecordLastValues(sLControl);
				// The children of a Form or UserControl are not walked. They are left to the
				// nested control's own layout.
				if(!(e.Control is Form) && !(e.Control is UserControl))
				{
					e.Control.ControlAdded+=new ControlEventHandler(ControlAdded);
					e.Control.ControlRemoved+=new ControlEventHandler(ControlRemoved);
					foreach(Control c in e.Control.Controls)
					{
						ControlAdded(e.Control,new ControlEventArgs(c));
					}
				}
			}
		}
		private void ControlRemoved(Object sender, ControlEventArgs e)
		{
			if(!DesignMode)
			{
				// Removing a control from these tab page types keeps its entry, so its values
				// survive when the page is reattached.
				if(((Control)sender).GetType().ToString()=="Infragistics.Win.UltraWinTabControl.UltraTabPageControl" || ((Control)sender).GetType().ToString()=="Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage")
				{
					return;
				}
			}
			if(PControls.ContainsControl(e.Control))
			{
				SLControl sLControl=PControls.FromControl(e.Control);
				sLControl.Properties.CollectionChanged-=new CollectionChangeEventHandler(Properties_CollectionChanged);
				PControls.Remove(sLControl);
			}
		}

		private void ResizeControls(Object sender,EventArgs e)
		{
			if(!FirstInitializationDone){return;}
			// Zero sizes are rejected, so the divisions in CalculateScales and CheckChangedValues
			// never use a zero start size, and controls are not collapsed to nothing while the
			// container has no area.
			if(!PEnabled || PMainContainerStartSize.Width==0 || PMainContainerStartSize.Height==0  || PMainContainer.Height==0 || PMainContainer.Width==0 || PMainContainer.Controls.Count==0){return;}
			// While minimized the client size shrinks, and rescaling at that moment would wipe out
			// the layout. Restoring the window then rescales from the stored first values.
			if(PMainContainer is Form){if(((Form)PMainContainer).WindowState==FormWindowState.Minimized){return;}}
			CalculateScales();
			// If no scale has changed there is nothing to do, so the BeforeResizeControl and
			// AfterResize events do not fire.
			if(XScale==LastXScale && YScale==LastYScale && FontScale==LastFontScale){return;}
			lock ( PControls )
			{
				// Every control's current values are checked before any control is resized. That
				// way a change made by user code since the last resize is folded into the first
				// values, and is not overwritten by the resizes of controls done earlier in this
				// pass. The loops run from the end of the list backwards.
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentForm)
					{
						CheckChangedValues(sLControl);
					}
				}
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentContainer)
					{
						CheckChangedValues(sLControl);
					}
				}

				// Controls scaled from the main container are resized and recorded first. Controls
				// scaled from their parent container compute their scales from that parent, so
				// they must wait until the parent has its new size.
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentForm)
					{
						ResizeSingleControl(sLControl);
					}
				}
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentForm)
					{
						RecordLastValues(sLControl);
					}
				}
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentContainer)
					{
						sLControl.CalculateScales();
					}
				}
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentContainer)
					{
						ResizeSingleControl(sLControl);
					}
				}
				for(int i=PControls.Count-1;i>-1;i--)
				{
					SLControl sLControl=PControls[i];
					if(sLControl.ScaleSource==ScaleSource.ParentContainer)
					{
						RecordLastValues(sLControl);
					}
				}
			}
			if(AfterResize!=null)
			{
				AfterResizeEventArgs a=new AfterResizeEventArgs(XScale,YScale,FontScale);
				AfterResize(this,a);
			}
			// The last scales are stored only after AfterResize has run. The next
			// CheckChangedValues divides by them to turn current values back into unscaled ones.
			LastXScale=XScale;
			LastYScale=YScale;
			LastFontScale=FontScale;
		}

		/// <summary>
		/// Rebuilds the unscaled "first" values from any value that differs from the one recorded
		/// after the last resize. Example: Left is 150 and LastXScale is 1.5, so FirstLeft becomes
		/// 100. At XScale 2 the control is then placed at 200. Setting a Last value to int.MinValue
		/// forces this recapture.
		/// </summary>
		internal void CheckChangedValues(SLControl MySLControl)
		{
			if(MySLControl.Control==null || PMainContainer==null){return;}
			if(MySLControl.ResizeHorizontally)
			{
				if(MySLControl.Control.Left!=MySLControl.LastLeft)
				{
					if(MySLControl.ScaleSource==ScaleSource.ParentForm)
					{
						MySLControl.FirstLeft=(int)(MySLControl.Control.Left/LastXScale);
					}
					else
					{
						MySLControl.FirstLeft=(int)(MySLControl.Control.Left/MySLControl.LastXScale);
					}
				}
				if(MySLControl.Control.Width!=MySLControl.LastWidth)
				{
					if(MySLControl.ScaleSource==ScaleSource.ParentForm)
					{
						MySLControl.FirstWidth=(int)(MySLControl.Control.Width/LastXScale);
					}
					else
					{
						MySLControl.FirstWidth=(int)(MySLControl.Control.Width/MySLControl.LastXScale);
					}
				}
			}
			if(MySLControl.ResizeVertically)
			{
				if(MySLControl.Control.Top!=MySLControl.LastTop)
				{
					if(MySLControl.ScaleSource==ScaleSource.ParentForm)
					{
						MySLControl.FirstTop=(int)(MySLControl.Control.Top/LastYScale);
					}
					else
					{
						MySLControl.FirstTop=(int)(MySLControl.Control.Top/MySLControl.LastYScale);
					}
				}
				if(MySLControl.Control.Height!=MySLControl.LastHeight)
				{
					if(MySLControl.ScaleSource==ScaleSource.ParentForm)
					{
						MySLControl.FirstHeight=(int)(MySLControl.Control.Height/LastYScale);
					}
					else
					{
						MySLControl.FirstHeight=(int)(MySLControl.Control.Height/MySLControl.LastYScale);
					}
				}
			}
			bool InfragisticSpecialControl=false;
			if(MySLControl.Control.GetType().FullName.IndexOf("Infragistics")>-1)
			{
				PropertyDescriptor prp=TypeDescriptor.GetProperties(MySLControl.Control)["Font"];
				if(!prp.IsBrowsable)
				{
					if(!MySLControl.FontDataPropertyChecked)
					{
						CheckFontDataProperty(MySLControl);
					}
					if(MySLControl.HasFontDataProperty)
					{
						InfragisticSpecialControl=true;
						float InfragisticsFontSize=Convert.ToSingle(MySLControl.SizeInPointsProperty.GetValue(MySLControl.FontDataProperty));
						// A stored size of zero means no size was ever set. The size is taken from
						// a new plain Control's default font instead, so the division below does
						// not give a first size of zero.
						if(InfragisticsFontSize==0) //the property returns 0 if it's value was never set, we have to use the default value, so we'll populate it from a standard Windows Forms control
						{
							Control holder=new Control();
							InfragisticsFontSize=holder.Font.Size;
							holder.Dispose();
						}
						if(InfragisticsFontSize!=MySLControl.LastFontSize)
						{
							if(MySLControl.ScaleSource==ScaleSource.ParentForm)
							{
								MySLControl.FirstFontSize=(float)(InfragisticsFontSize/LastFontScale);
							}
							else
							{
								MySLControl.FirstFontSize=(float)(InfragisticsFontSize/MySLControl.LastFontScale);
							}
							// When font resizing is off, the current size is kept as the last
							// size. ResizeSingleControl then reapplies that size and does not
							// scale it.
							if(!MySLControl.ResizeFont)
							{
								MySLControl.LastFontSize=InfragisticsFontSize;
							}
						}
					}
				}
			}
			if(!InfragisticSpecialControl)
			{
				if(MySLControl.Control.Font.Size!=MySLControl.LastFontSize)
				{
					if(MySLControl.ScaleSource==ScaleSource.ParentForm)
					{
						MySLControl.FirstFontSize=(float)(MySLControl.Control.Font.Size/LastFontScale);
					}
					else
					{
						MySLControl.FirstFontSize=(float)(MySLControl.Control.Font.Size/MySLControl.LastFontScale);
					}
					if(!MySLControl.ResizeFont)
					{
						MySLControl.LastFontSize=MySLControl.Control.Font.Size;
					}
				}
			}
			// The original image is cloned once and kept. Every later resize draws from this
			// untouched copy, not from an image already scaled, so quality does not degrade over
			// repeated resizes. If the control has no Image property, the flag is turned off and
			// the lookup is not repeated.
			if(MySLControl.ResizeImage && MySLControl.Image==null && MySLControl.HasImageProperty)
			{
				MySLControl.ImageProperty=TypeDescriptor.GetProperties(MySLControl.Control)["Image"];
				if(MySLControl.ImageProperty!=null)
				{
					Image img=(Image)MySLControl.ImageProperty.GetValue(MySLControl.Control);
					if(img!=null)
					{
						MySLControl.Image=(Image)img.Clone();
					}
				}
				else{MySLControl.HasImageProperty=false;}
			}

			foreach(SLPropertyItem y in MySLControl.Properties)
			{
				if(y.Property.Trim()!=String.Empty)
				{
					if(y.PropertyChecked)
					{
						if(MySLControl.ScaleSource==ScaleSource.ParentForm)
						{
							y.CheckChangedValue(LastXScale,LastYScale,LastFontScale);
						}
						else
						{
							y.CheckChangedValue(MySLControl.LastXScale,MySLControl.LastYScale,MySLControl.LastFontScale);
						}
					}
				}
			}
		}
		internal void ResizeSingleControl(SLControl MySLControl)
		{
			// Handlers receive the computed values by ref and may change them or set Ignore to
			// skip this control.
			BeforeResizeControlEventArgs e=new BeforeResizeControlEventArgs();
			if(MySLControl.Control==null || PMainContainer==null){return;}
			if(!MySLControl.Resize){return;}
			e.CurrentControl=MySLControl.Control;
			if(MySLControl.ResizeHorizontally)
			{
				if(MySLControl.ScaleSource==ScaleSource.ParentForm)
				{
					// Positions are always computed from the unscaled first values, never from the
					// current values. This keeps rounding errors from piling up across repeated
					// resizes.
					e.NewLeft=Math.Round(XScale * MySLControl.FirstLeft);
					e.NewWidth=Math.Round(XScale * MySLControl.FirstWidth);
				}
				else
				{
					e.NewLeft=Math.Round(MySLControl.XScale * MySLControl.FirstLeft);
					e.NewWidth=Math.Round(MySLControl.XScale * MySLControl.FirstWidth);
				}
			}
			else
			{
				e.NewLeft=(int)MySLControl.LastLeft;
				e.NewWidth=(int)MySLControl.LastWidth;
			}
			if(MySLControl.ResizeVertically)
			{
				if(MySLControl.ScaleSource==ScaleSource.ParentForm)
				{
					e.NewTop=Math.Round(YScale * MySLControl.FirstTop);
					e.NewHeight=Math.Round(YScale * MySLControl.FirstHeight);
				}
				else
				{
					e.NewTop=Math.Round(MySLControl.YScale * MySLControl.FirstTop);
					e.NewHeight=Math.Round(MySLControl.YScale * MySLControl.FirstHeight);
				}
			}
			else
			{
				e.NewTop=(int)MySLControl.LastTop;
				e.NewHeight=(int)MySLControl.LastHeight;
			}
			if(MySLControl.ResizeFont)
			{
				if(MySLControl.ScaleSource==ScaleSource.ParentForm)
				{
					e.NewFontSize=FontScale * MySLControl.FirstFontSize;
				}
				else
				{
					e.NewFontSize=MySLControl.FontScale * MySLControl.FirstFontSize;
				}
			}
			else
			{
				e.NewFontSize=MySLControl.LastFontSize;
			}
			if(MySLControl.ResizeImage && MySLControl.ImageProperty!=null && MySLControl.Image!=null)
			{
				Size NewImageSize=Size.Empty;
				if(MySLControl.ScaleSource==ScaleSource.ParentForm)
				{
					NewImageSize=new Size(Convert.ToInt32(MySLControl.Image.Width*XScale),Convert.ToInt32(MySLControl.Image.Height*YScale));
				}
				else
				{
					NewImageSize=new Size(Convert.ToInt32(MySLControl.Image.Width*MySLControl.XScale),Convert.ToInt32(MySLControl.Image.Height*MySLControl.YScale));
				}
					// The maximum is tested first. The minimum applies only when the maximum did
					// not clamp. A limit of zero or less means no limit.
					if(MySLControl.ImageSize.Maximum.Width>0 && NewImageSize.Width>MySLControl.ImageSize.Maximum.Width)
					{
						NewImageSize.Width=MySLControl.ImageSize.Maximum.Width;
					}
					else if(MySLControl.ImageSize.Minimum.Width>0)
					{
						if(NewImageSize.Width<MySLControl.ImageSize.Minimum.Width)
						{
							NewImageSize.Width=MySLControl.ImageSize.Minimum.Width;
						}
					}
					if(MySLControl.ImageSize.Maximum.Height>0 && NewImageSize.Height>MySLControl.ImageSize.Maximum.Height)
					{
						NewImageSize.Height=MySLControl.ImageSize.Maximum.Height;
					}
					else if(MySLControl.ImageSize.Minimum.Height>0)
					{
						if(NewImageSize.Height<MySLControl.ImageSize.Minimum.Height)
						{
							NewImageSize.Height=MySLControl.ImageSize.Minimum.Height;
						}
					}
				e.NewImageSize=NewImageSize;
			}
			e.Ignore=false;
			if(BeforeResizeControl!=null)
			{
				BeforeResizeControl(this,ref e);
			}
			if(!e.Ignore)
			{
				if(MySLControl.ResizeHorizontally)
				{
					MySLControl.Control.Left=(int)e.NewLeft;
					// The size limits apply after the event, so a handler cannot push the size
					// past them. The position is not limited.
					if(e.NewWidth>MySLControl.ControlSize.Maximum.Width && MySLControl.ControlSize.Maximum.Width>0)
					{
						e.NewWidth=MySLControl.ControlSize.Maximum.Width;
					}
					else if(e.NewWidth<MySLControl.ControlSize.Minimum.Width)
					{
						if(MySLControl.ControlSize.Minimum.Width>0)
						{
							e.NewWidth=MySLControl.ControlSize.Minimum.Width;
						}
					}
					MySLControl.Control.Width=(int)e.NewWidth;
				}
				if(MySLControl.ResizeVertically)
				{
					MySLControl.Control.Top=(int)e.NewTop;
					if(e.NewHeight>MySLControl.ControlSize.Maximum.Height && MySLControl.ControlSize.Maximum.Height>0)
					{
						e.NewHeight=MySLControl.ControlSize.Maximum.Height;
					}
					else if(e.NewHeight<MySLControl.ControlSize.Minimum.Height)
					{
						if(MySLControl.ControlSize.Minimum.Height>0)
						{
							e.NewHeight=MySLControl.ControlSize.Minimum.Height;
						}
					}
					MySLControl.Control.Height=(int)e.NewHeight;
				}
				// Forms and UserControls keep their font. Their children are resized one by one,
				// and changing a container's font could pass the change down to those children
				// again.
				if(MySLControl.ResizeFont && e.NewFontSize>0 && !(MySLControl.Control is UserControl) && !(MySLControl.Control is Form))
				{
					float myFontSize=0f;
					if(MySLControl.FontSize.Maximum>0 || MySLControl.FontSize.Minimum >0)
					{
						if((MySLControl.FontSize.Maximum>0 && e.NewFontSize>MySLControl.FontSize.Maximum) || e.NewFontSize<MySLControl.FontSize.Minimum)
						{
							if(MySLControl.FontSize.Maximum>0 && e.NewFontSize>MySLControl.FontSize.Maximum){myFontSize=(float)MySLControl.FontSize.Maximum;}
							else if(e.NewFontSize<MySLControl.FontSize.Minimum){myFontSize=(float)MySLControl.FontSize.Minimum;}
						}
						else{myFontSize=(float)e.NewFontSize;}
					}
					else{myFontSize=(float)e.NewFontSize;}
					if(MySLControl.HasFontDataProperty)
					{
						MySLControl.SizeInPointsProperty.SetValue(MySLControl.FontDataProperty,myFontSize);
					}
					else
					{
						MySLControl.Control.Font=new Font(MySLControl.Control.Font.FontFamily,myFontSize,MySLControl.Control.Font.Style);
					}
				}
				else
				{
					MySLControl.Control.Font=new Font(MySLControl.Control.Font.FontFamily,(float)MySLControl.LastFontSize,MySLControl.Control.Font.Style);
				}
				if(MySLControl.ResizeImage && MySLControl.ImageProperty!=null && MySLControl.Image!=null)
				{
					// A zero width or height is skipped. A Bitmap cannot be created with a zero
					// dimension.
					if(e.NewImageSize.Width!=0) //This fix is to avoid generating an error when trying to resize the control after setting the width or height to 0 in some cases
					{
						if(e.NewImageSize.Height!=0)
						{
							Bitmap image=new Bitmap(e.NewImageSize.Width, e.NewImageSize.Height);
							Graphics graphics=Graphics.FromImage(image);
							graphics.DrawImage(MySLControl.Image, new Rectangle(Point.Empty, e.NewImageSize), 0, 0, MySLControl.Image.Width, MySLControl.Image.Height, GraphicsUnit.Pixel);
							MySLControl.ImageProperty.SetValue(MySLControl.Control,image);
							graphics.Dispose();
						}
					}
				}
				foreach(SLPropertyItem y in MySLControl.Properties)
				{
					if(y.Property.Trim()!=String.Empty)
					{
						if(MySLControl.ScaleSource==ScaleSource.ParentForm)
						{
							y.Resize(XScale,YScale,FontScale);
						}
						else
						{
							y.Resize(MySLControl.XScale,MySLControl.YScale,MySLControl.FontScale);
						}
					}
				}
			}
		}
		/// <summary>
		/// Stores the values as they are after resizing. CheckChangedValues compares against them
		/// to notice changes made outside this class.
		/// </summary>
		internal void RecordLastValues(SLControl MySLControl)
		{
			if(MySLControl.Control==null || PMainContainer==null){return;}
			MySLControl.LastHeight=MySLControl.Control.Height;
			MySLControl.LastWidth=MySLControl.Control.Width;
			MySLControl.LastLeft=MySLControl.Control.Left;
			MySLControl.LastTop=MySLControl.Control.Top;
			if(MySLControl.HasFontDataProperty)
			{
				MySLControl.LastFontSize=Convert.ToSingle(MySLControl.SizeInPointsProperty.GetValue(MySLControl.FontDataProperty));
			}
			else
			{
				MySLControl.LastFontSize=MySLControl.Control.Font.Size;
			}
			foreach(SLPropertyItem y in MySLControl.Properties)
			{
				if(y.Property.Trim()!=String.Empty)
				{
					y.RecordLastValue();
				}
			}
		}
		/// <summary>
		/// Looks for Appearance.FontData.SizeInPoints through TypeDescriptor. It is checked once
		/// per control, and the FontDataPropertyChecked flag stops the lookup from repeating.
		/// </summary>
		private void CheckFontDataProperty(SLControl MySLControl)
		{
			PropertyDescriptor pdAppearance=TypeDescriptor.GetProperties(MySLControl.Control)["Appearance"];
			if(pdAppearance!=null)
			{
				Object oAppearance=pdAppearance.GetValue(MySLControl.Control);
				PropertyDescriptor pdFontData=TypeDescriptor.GetProperties(oAppearance)["FontData"];
				if(pdFontData!=null)
				{
					Object oFontData=pdFontData.GetValue(oAppearance);
					PropertyDescriptor pdSizeInPoints=TypeDescriptor.GetProperties(oFontData)["SizeInPoints"];
					if(pdSizeInPoints!=null)
					{
						MySLControl.HasFontDataProperty=true;
						MySLControl.FontDataProperty=oFontData;
						MySLControl.SizeInPointsProperty=pdSizeInPoints;
					}
				}			
			}
			MySLControl.FontDataPropertyChecked=true;
		}

		/// <summary>
		/// The font follows the smaller of the two scales, so text does not outgrow a control that
		/// shrank in one direction. Example: the start size is 800x600 and the client size is
		/// 1200x750. XScale is 1.5, YScale is 1.25, and FontScale is 1.25.
		/// </summary>
		private void CalculateScales()
		{
			XScale=(double)PMainContainer.ClientSize.Width/(double)PMainContainerStartSize.Width;
			YScale=(double)PMainContainer.ClientSize.Height/(double)PMainContainerStartSize.Height;
			if(XScale>YScale)
			{
				FontScale=YScale;
			}
			else{FontScale=XScale;}
		}
		#endregion

		private void Properties_CollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			// During BeginInit/EndInit and in the designer, items are initialized by
			// StartFirstInitialization instead.
			if(Initializing||DesignMode){return;}
			if(e.Action==CollectionChangeAction.Add)
			{
				// A property item added at run time takes the container's last scales, so its
				// first value is matched to the current layout.
				SLPropertyItem MyNewPropertyItem=(SLPropertyItem)e.Element;
				MyNewPropertyItem.InitializeItem();
				MyNewPropertyItem.CheckChangedValue(LastXScale,LastYScale,LastFontScale);
			}
		}

		public delegate void AfterResizeEventHandler(object sender,AfterResizeEventArgs e);
		public delegate void BeforeResizeControlEventHandler(object sender,ref BeforeResizeControlEventArgs e);
	}
}
