/*
 * Saves a form's normal bounds and window state to an XML file in the user's application data
 * folder when the form closes, and restores them when it loads. Assigning MainContainer hooks the
 * form's Load, Move, Resize and Closed events and the display-settings event, so that assignment
 * has to happen before the form loads. Between those events, Move and Resize keep the remembered
 * bounds current. Stored sizes and positions are scaled by the ratio of the current screen working
 * area to the working area recorded with them. This happens both on load and whenever the display
 * settings change.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Timers;
using System.IO;
using Microsoft.Win32;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	[System.ComponentModel.LicenseProviderAttribute(typeof(SizeLibLicenseProvider))]
    [DesignerAttribute(typeof(SLSizePosComponentDesigner), typeof(System.ComponentModel.Design.IDesigner))]
    [ToolboxBitmap(typeof(SLSizePos),"SLSizePos.ico")]
    public class SLSizePos : Component
	{
		public delegate void ResolutionChangedEventHandler(object sender, ResolutionChangedEventArgs e);

        [Browsable(true)]
        [Category("Resolution")]
        [Description("Occurs when the screen resolution is changed.")]
		public event ResolutionChangedEventHandler ResolutionChanged;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The tracked form. Every handler reads it, and it is set only through the MainContainer
		/// setter.
		/// </summary>
		Form PMainContainer;

		/// <summary>
		/// Written only by the MainContainer setter; only its first non-empty value is kept.
		/// </summary>
		Size PMainContainerStartSize = Size.Empty;
		/// <summary>
		/// The screen size written by designer code. It is the reference size only when loading
		/// falls into the catch block.
		/// </summary>
		Size PScreenStartSize = Size.Empty;

		/// <summary>
		/// FormHeight, FormWidth, FormLeft and FormTop hold the form's last bounds in the Normal
		/// state. Load and display changes scale them, Move and Resize refresh them, and FormClosed
		/// writes them to the file.
		/// </summary>
		int FormHeight;
		int FormWidth;
		int FormLeft;
		int FormTop;
		/// <summary>
		/// Window state code as stored in the file: 0 is Normal, 1 is Minimized, 2 is Maximized.
		/// </summary>
		int FormState;
		/// <summary>
		/// ScreenWidth and ScreenHeight are the working-area size that the stored bounds refer to.
		/// Each scale factor is the current working area divided by these values.
		/// </summary>
		int ScreenWidth;
		int ScreenHeight;
		/// <summary>
		/// True while this component sets the form's bounds itself. The Move and Resize events
		/// raised by those assignments then leave the fields alone instead of recording
		/// intermediate values.
		/// </summary>
		bool IsBusy = false;

		/// <summary>
		/// These defaults match the DefaultValue(true) attributes on the option properties, so the
		/// designer writes an option only when it is turned off.
		/// </summary>
		bool PCatchResolutionChanges = true;
		bool PSaveFormSize = true;
		bool PSaveFormPosition = true;
		bool PSaveWindowState = true;

		public SLSizePos()
		{
			InitializeComponent();

			// The license check is skipped when the caller is this library's own assembly.
			if (Assembly.GetCallingAssembly() != typeof(SLSizePos).Assembly)
				SizeLibLicenseProvider.CheckLicense(typeof(SLSizePos), this);
		}

		public SLSizePos(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			components = (System.ComponentModel.Container)container;
			// Joining the container is what lets FormLoad find a sibling SLResizer through
			// components.
			container.Add(this);
			InitializeComponent();

			if (Assembly.GetCallingAssembly() != typeof(SLSizePos).Assembly)
				SizeLibLicenseProvider.CheckLicense(typeof(SLSizePos), this);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (PMainContainer != null)
                {
                    this.PMainContainer.Load -= new System.EventHandler(this.FormLoad);
                    this.PMainContainer.Move -= new System.EventHandler(this.FormMove);
                    this.PMainContainer.Resize -= new System.EventHandler(this.FormResize);
                    this.PMainContainer.Closed -= new System.EventHandler(this.FormClosed);
                }

                // DisplaySettingsChanged is a static event, so this component stays referenced
                // until the handler is removed here.
                SystemEvents.DisplaySettingsChanged -= new EventHandler(this.DispSetChanged);

				// components is the form's container, handed to the constructor: this
				// component leaves it, and the form disposes it with the other components.
				if (components != null) 
				{
					components.Remove(this);
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
		}

        [Browsable(false)]
		public Size ScreenStartSize
		{
			get
			{
				// The getter reports the current primary working area, not the stored value.
				// Designer code therefore records the screen size at design time, and the setter
				// holds it for the load fallback.
				return Screen.PrimaryScreen.WorkingArea.Size;
			}
			set
			{
				PScreenStartSize = value;
			}
		}

		/// <summary>
		/// The designer writes ScreenStartSize only when this returns true. For example, a stored
		/// empty size against a 1920x1040 working area returns true, so the current size is
		/// written.
		/// </summary>
		public bool ShouldSerializeScreenStartSize()
		{
			if ((Screen.PrimaryScreen.WorkingArea.Width != PScreenStartSize.Width)
				||
				(Screen.PrimaryScreen.WorkingArea.Height != PScreenStartSize.Height)) 
				return true;

			return false;
		}

        [Browsable(false)]
		public Form MainContainer
		{
			get 
			{
				return GetMainContainer();
			}

			set
			{
				// Only the first form is accepted, so repeated assignments cannot attach the
				// handlers twice. Handlers are hooked only outside design mode.
				if (PMainContainer == null) 
				{
					PMainContainer = value;

					if (DesignMode == false)	
					{
						PMainContainer.Load += new System.EventHandler(this.FormLoad);
						PMainContainer.Move += new System.EventHandler(this.FormMove);
						PMainContainer.Resize += new System.EventHandler(this.FormResize);
						PMainContainer.Closed += new System.EventHandler(this.FormClosed);

						SystemEvents.DisplaySettingsChanged += new EventHandler(this.DispSetChanged);
					}
				}
			}
		}

        [Browsable(false)]
		public Size MainContainerStartSize
		{
			get
			{
				// The getter reads ClientSize of the designer's root form. The setter accepts a
				// value only while either stored dimension is 0, so the first complete size wins.
				return GetMainContainer().ClientSize;
			}
			set
			{
				if ((PMainContainerStartSize.Height == 0) || (PMainContainerStartSize.Width == 0))  
					PMainContainerStartSize = value;
			}
		}

        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Options")]
        [Description("Indicates whether the form's size will be saved.")]
        public bool SaveFormSize
        {
            get
            {
                return PSaveFormSize;
            }
            set
            {
                PSaveFormSize = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Options")]
        [Description("Indicates whether the form's position will be saved.")]
        public bool SaveFormPosition
        {
            get
            {
                return PSaveFormPosition;
            }
            set
            {
                PSaveFormPosition = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Options")]
        [Description("Indicates whether the resolution changes will be catched.")]
        public bool CatchResolutionChanges
        {
            get
            {
                return PCatchResolutionChanges;
            }
            set
            {
                PCatchResolutionChanges = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Options")]
        [Description("Indicates whether the form's windowstate will be saved.")]
        public bool SaveWindowState
        {
            get
            {
                return PSaveWindowState;
            }
            set
            {
                PSaveWindowState = value;
            }
        }

		/// <summary>
		/// Scales the remembered bounds from the old working area to the new one. Example: going
		/// from 1600x900 to 800x600 gives ScaleX 0.5 and ScaleY about 0.667. A width of 800 becomes
		/// 400, a height of 600 becomes 400, Left 200 becomes 100, and Top 150 becomes 100. IsBusy
		/// stays true throughout, so the Move and Resize events raised here change nothing.
		/// </summary>
		private void DispSetChanged (object sender, EventArgs e) 
		{
			IsBusy = true;

			if (PCatchResolutionChanges)
			{
				double ScaleX, ScaleY;

				// The new size is taken from the screen holding the form, the same screen FormMove
				// records.
				Screen currScreen = Screen.FromControl(PMainContainer);
				Rectangle currScreenRectangle =  currScreen.WorkingArea;
				
				ScaleY = Convert.ToDouble(currScreenRectangle.Height) / Convert.ToDouble(ScreenHeight);
				ScaleX = Convert.ToDouble(currScreenRectangle.Width) / Convert.ToDouble(ScreenWidth);
				FormHeight = Convert.ToInt32((ScaleY * FormHeight));
				FormWidth = Convert.ToInt32((ScaleX * FormWidth));
				FormTop = Convert.ToInt32(ScaleY * FormTop);
				FormLeft = Convert.ToInt32(ScaleX * FormLeft);

				// Only a Normal window receives the scaled bounds. For a minimized or maximized
				// window the values wait in the fields until FormResize sees it return to Normal.
				if (FormState == 0) 
				{
					PMainContainer.Height = FormHeight;
					PMainContainer.Width = FormWidth;
					PMainContainer.Top = FormTop;
					PMainContainer.Left = FormLeft;
				}

				// The old size is read before ScreenHeight and ScreenWidth are updated below.
				// Reversing this order would report the new size twice.
				if (ResolutionChanged != null)
				{
					ResolutionChangedEventArgs theResolutionChangedEventArgs = new ResolutionChangedEventArgs();

					theResolutionChangedEventArgs.NewHeight = currScreenRectangle.Height;
					theResolutionChangedEventArgs.NewWidth =  currScreenRectangle.Width;
					theResolutionChangedEventArgs.OldHeight = ScreenHeight;
					theResolutionChangedEventArgs.OldWidth = ScreenWidth;

					ResolutionChanged(this, theResolutionChangedEventArgs);
				}

				ScreenHeight = currScreenRectangle.Height;
				ScreenWidth = currScreenRectangle.Width;
			}

			IsBusy = false;
		}

		private void FormLoad(Object sender, EventArgs e) 
		{
			Form theForm = PMainContainer.FindForm();
			// An SLResizer in the same container is initialized here only if the form does
			// automatic scaling. A component made without a container has none to look in.
			if ((theForm != null) && (theForm.AutoScaleMode != AutoScaleMode.None) && (components != null)) 
			{
				foreach (IComponent myComponent in components.Components) 
				{
					if (myComponent is SLResizer) 
					{
						((SLResizer)myComponent).TryToInitialize();
						break;
					}
				}
			}
 			
			// File prefix is the text of the sender's ToString up to its first dot after the first
			// character; without such a dot it is the form's type name.
			string filePrefix = sender.ToString().IndexOf(".", 1) > 0 ? sender.ToString().Substring(0, sender.ToString().IndexOf(".", 1)) : sender.GetType().FullName;

            // The folder is created here. FormClosed writes into it without checking, so it relies
            // on FormLoad having run first.
            if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Draterio!SizePos\\") == false)
				Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Draterio!SizePos\\");

            // Example: a form named MainForm whose ToString gives "MyApp.MainForm, Text: Main"
            // gets the prefix "MyApp" and reads MyApp.MainForm.spr.
            XmlTextReader myXmlTextReader = new XmlTextReader(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Draterio!SizePos\\" + filePrefix + "." + PMainContainer.Name + ".spr");
			myXmlTextReader.DtdProcessing = DtdProcessing.Ignore;
			
			// Set before any bounds are applied, so the Move and Resize events raised below do not
			// overwrite the fields being restored.
			IsBusy = true;

			try
			{
				double ScaleX, ScaleY;
				Screen LastScreen;
				Rectangle LastScreenRectangle;
				// Every node is read. The attributes are taken from each node whose name equals
				// the form's Name, which is how FormClosed names its element.
				while (myXmlTextReader.Read()) 
				{
					if (myXmlTextReader.Name == PMainContainer.Name) 
					{
						if (PSaveFormPosition)
						{
							// A stored int.MinValue marks an option that was off when the file was
							// written. The form's current value is then kept.
							myXmlTextReader.MoveToAttribute("Top");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue)
							{
								FormTop = PMainContainer.Top;
							}
							else
							{
								FormTop = XmlConvert.ToInt32(myXmlTextReader.Value);
							}
							myXmlTextReader.MoveToAttribute("Left");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue)
							{
								FormLeft = PMainContainer.Left;
							}
							else
							{
								FormLeft = XmlConvert.ToInt32(myXmlTextReader.Value);
							}
							PMainContainer.Top = FormTop;
							PMainContainer.Left = FormLeft;
						}

						if (PSaveFormSize)
						{
							myXmlTextReader.MoveToAttribute("Height");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue) 
							{
								FormHeight = PMainContainer.Height;
							}
							else 
							{
								FormHeight = XmlConvert.ToInt32(myXmlTextReader.Value);
							}
							myXmlTextReader.MoveToAttribute("Width");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue)
							{
								FormWidth = PMainContainer.Width;
							}
							else 
							{
								FormWidth = XmlConvert.ToInt32(myXmlTextReader.Value);
							}
							PMainContainer.Height = FormHeight;
							PMainContainer.Width = FormWidth;
						}

						if (PSaveWindowState)
						{
							myXmlTextReader.MoveToAttribute("WindowState");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue)
							{
								switch (PMainContainer.WindowState) 
								{
									case FormWindowState.Normal:
										FormState = 0;
										break;
									case FormWindowState.Minimized:
										FormState = 1;
										break;
									case FormWindowState.Maximized:
										FormState = 2;
										break;
								}
							}
							else
							{
								FormState = XmlConvert.ToInt32(myXmlTextReader.Value);
							}
							// Codes other than 0, 1 and 2 leave the form's window state unchanged.
							switch (FormState) 
							{
								case 0:
									PMainContainer.WindowState = FormWindowState.Normal;
									break;
								case 1:
									PMainContainer.WindowState =FormWindowState.Minimized;
									break;
								case 2:
									PMainContainer.WindowState =FormWindowState.Maximized;
									break;
							}
						}

						// Stored bounds are scaled from the saved working area to the current one.
						// Example: saved width 1280 and current width 1920 give ScaleX 1.5, so
						// FormLeft 100 becomes 150 and FormWidth 800 becomes 1200. Convert.ToInt32
						// rounds to the nearest integer.
						if (PCatchResolutionChanges)
						{ 
                            // Loading scales against the screen holding the form, as the stored
                            // screen size and later resolution changes do.
                            LastScreen = Screen.FromControl(PMainContainer);
							LastScreenRectangle = LastScreen.WorkingArea;

							myXmlTextReader.MoveToAttribute("ScreenHeight");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue)
							{
								ScreenHeight = LastScreenRectangle.Height;
							}
							else
							{
								ScreenHeight = XmlConvert.ToInt32(myXmlTextReader.Value);
							}
							myXmlTextReader.MoveToAttribute("ScreenWidth");
							if (XmlConvert.ToInt32(myXmlTextReader.Value) == int.MinValue)
							{
								ScreenWidth = LastScreenRectangle.Width;
							}
							else 
							{
								ScreenWidth = XmlConvert.ToInt32(myXmlTextReader.Value);
							}

							ScaleY = Convert.ToDouble(LastScreenRectangle.Height) / Convert.ToDouble(ScreenHeight);
							ScaleX = Convert.ToDouble(LastScreenRectangle.Width) / Convert.ToDouble(ScreenWidth);
							FormHeight = Convert.ToInt32((ScaleY * FormHeight));
							FormWidth = Convert.ToInt32((ScaleX * FormWidth));
							FormTop = Convert.ToInt32(ScaleY * FormTop);
							FormLeft = Convert.ToInt32(ScaleX * FormLeft);

							if (FormState == 0) 
							{
								PMainContainer.Height = FormHeight;
								PMainContainer.Width = FormWidth;
								PMainContainer.Top = FormTop;
								PMainContainer.Left = FormLeft;
							}

							// The current working area becomes the new reference, so later moves
							// and display changes compare against it.
							ScreenHeight = LastScreenRectangle.Height;
							ScreenWidth = LastScreenRectangle.Width;
						}

					}
				} 
			}
			catch
			{
				// Any exception while reading leads here. The form's own current bounds and state
				// become the remembered values.
				FormTop = PMainContainer.Top;
				FormLeft = PMainContainer.Left;
				FormHeight = PMainContainer.Height;
				FormWidth = PMainContainer.Width;
				switch (PMainContainer.WindowState) 
				{
					case FormWindowState.Normal:
						FormState = 0;
						break;
					case FormWindowState.Minimized:
						FormState = 1;
						break;
					case FormWindowState.Maximized:
						FormState = 2;
						break;
				}

				// With no stored start size, the reference is the current primary working area.
				// Both scale factors are then 1 and the bounds stay as they are.
				if (PScreenStartSize.IsEmpty) 
					PScreenStartSize = new Size(Screen.PrimaryScreen.WorkingArea.Size.Width, Screen.PrimaryScreen.WorkingArea.Size.Height);

				ScreenHeight = PScreenStartSize.Height;
				ScreenWidth = PScreenStartSize.Width;
				if (PCatchResolutionChanges)
				{ 
					double ScaleX, ScaleY;
                    Screen NewScreen = Screen.PrimaryScreen;
					Rectangle NewScreenRectangle = NewScreen.WorkingArea;
		
					// Example: designed on a 1280x1024 working area and run on 1920x1080 gives
					// ScaleX 1.5 and ScaleY about 1.055. A 400x300 form becomes 600x316.
					ScaleY = Convert.ToDouble(NewScreenRectangle.Height) / Convert.ToDouble(ScreenHeight);
					ScaleX = Convert.ToDouble(NewScreenRectangle.Width) / Convert.ToDouble(ScreenWidth);
					FormHeight = Convert.ToInt32((ScaleY * FormHeight));
					FormWidth = Convert.ToInt32((ScaleX * FormWidth));
					FormTop = Convert.ToInt32(ScaleY * FormTop);
					FormLeft = Convert.ToInt32(ScaleX * FormLeft);

					if (FormState == 0) 
					{
						PMainContainer.Height = FormHeight;
						PMainContainer.Width = FormWidth;
						PMainContainer.Top = FormTop;
						PMainContainer.Left = FormLeft;
					}
				}
			}
			finally 
			{
				// The reader is closed whether reading succeeded or failed.
				myXmlTextReader.Close();
			}

			IsBusy = false;
		}

		/// <summary>
		/// Writes one element named after the form, with Top, Left, Height, Width, WindowState,
		/// ScreenHeight and ScreenWidth attributes. Options that are off are written as
		/// int.MinValue, so the next load keeps the form's own values for them.
		/// </summary>
		private void FormClosed(Object sender, EventArgs e) 
		{
			string filePrefix = sender.ToString().IndexOf(".", 1) > 0 ? sender.ToString().Substring(0, sender.ToString().IndexOf(".", 1)) : sender.GetType().FullName;

            XmlTextWriter myXmlTextWriter = new XmlTextWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Draterio!SizePos\\" + filePrefix + "." + PMainContainer.Name + ".spr", null);

			myXmlTextWriter.WriteStartElement(PMainContainer.Name);

			if (PSaveFormPosition)
			{
				myXmlTextWriter.WriteAttributeString("Top", FormTop.ToString());
				myXmlTextWriter.WriteAttributeString("Left", FormLeft.ToString());
			}
			else
			{
				myXmlTextWriter.WriteAttributeString("Top", int.MinValue.ToString());
				myXmlTextWriter.WriteAttributeString("Left", int.MinValue.ToString());
			}

			if (PSaveFormSize)
			{
				// These are the last Normal-state bounds kept by FormResize and FormMove, so a
				// form closed while maximized still saves its normal size.
				myXmlTextWriter.WriteAttributeString("Height", FormHeight.ToString());
				myXmlTextWriter.WriteAttributeString("Width", FormWidth.ToString());
			}
			else
			{
				myXmlTextWriter.WriteAttributeString("Height", int.MinValue.ToString());
				myXmlTextWriter.WriteAttributeString("Width", int.MinValue.ToString());
			}

			if (PSaveWindowState)
			{
				// The state is read from the form at close time rather than taken from FormState.
				switch (PMainContainer.WindowState) 
				{
					case FormWindowState.Normal:
						FormState = 0;
						break;
					case FormWindowState.Minimized:
						FormState = 1;
						break;
					case FormWindowState.Maximized:
						FormState = 2;
						break;
				}
				myXmlTextWriter.WriteAttributeString("WindowState", FormState.ToString());
			}
			else
			{
				myXmlTextWriter.WriteAttributeString("WindowState", int.MinValue.ToString());
			}

			if (PCatchResolutionChanges)
			{
				myXmlTextWriter.WriteAttributeString("ScreenHeight", ScreenHeight.ToString());
				myXmlTextWriter.WriteAttributeString("ScreenWidth", ScreenWidth.ToString());
			}
			else
			{
				myXmlTextWriter.WriteAttributeString("ScreenHeight", int.MinValue.ToString());
				myXmlTextWriter.WriteAttributeString("ScreenWidth", int.MinValue.ToString());
			}

			myXmlTextWriter.WriteEndElement();

			myXmlTextWriter.Flush();
			myXmlTextWriter.Close();
		}

		/// <summary>
		/// In Normal state, a window coming back from minimized or maximized (FormState not 0)
		/// first gets the remembered bounds put back. Its size is then recorded. In any other state
		/// only FormState changes, so the normal bounds are kept.
		/// </summary>
		private void FormResize(Object sender, EventArgs e) 
		{
			if (PMainContainer.WindowState == FormWindowState.Normal) 
			{
				if (IsBusy == false )
				{
					if (FormState != 0) 
					{
						// IsBusy stops the Move event raised by these assignments from recording
						// positions mid-change.
						IsBusy = true;
						PMainContainer.Height = FormHeight;
						PMainContainer.Width = FormWidth;
						PMainContainer.Left = FormLeft;
						PMainContainer.Top = FormTop;
						IsBusy = false;
					}
					FormHeight = PMainContainer.Height;
					FormWidth = PMainContainer.Width;
					FormState = 0;
				}
			}
			else 
			{
				switch (PMainContainer.WindowState) 
				{
					case FormWindowState.Minimized:
						FormState = 1;
						break;
					case FormWindowState.Maximized:
						FormState = 2;
						break;
				}
			}
		}

		/// <summary>
		/// Records the position of a Normal window unless this component is moving it. It also
		/// takes the working area of the screen now holding the form as the new reference size, so
		/// a move to another monitor re-bases later scaling.
		/// </summary>
		private void FormMove(Object sender, EventArgs e) 
		{
            Screen currScreen = Screen.FromControl(PMainContainer);
			Rectangle currScreenRectangle =  currScreen.WorkingArea;

			if (PMainContainer.WindowState == FormWindowState.Normal) 
			{
				if (IsBusy == false )
				{
					FormLeft = PMainContainer.Left;
					FormTop = PMainContainer.Top;

					if ((ScreenHeight != currScreenRectangle.Height) | (ScreenWidth != currScreenRectangle.Width)) 
					{
						ScreenHeight = currScreenRectangle.Height;
						ScreenWidth = currScreenRectangle.Width;
					}
				}
			}
		}

		/// <summary>
		/// In design mode with a site, returns the designer host's root component as a Form. In
		/// every other case it returns null.
		/// </summary>
		private Form GetMainContainer() 
		{
			Control rootControl = null;

			if (DesignMode && this.Site != null) 
			{
				IDesignerHost designerHost = (IDesignerHost)this.Site.GetService(typeof(IDesignerHost));
				if (designerHost != null) 
				{
					rootControl = (Control)designerHost.RootComponent;
				}
				return (Form)rootControl;
			}

			return null;
		}
	}
}
