namespace Draterio.Windows.Forms.SizeLib.v3
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using System.Reflection;
    using Microsoft.Win32;

    /// <summary>
    /// Size &amp; Position component
    /// </summary>
	[ToolboxBitmap(typeof(SLSizePos), "SLSizePos.ico")]
	[Designer(typeof(SLSizePosComponentDesigner))]
	[LicenseProvider(typeof(SizeLibLicenseProvider))]
    public partial class SLSizePos : System.ComponentModel.Component
    {
        /// <summary>
        /// Last known normal-state bounds of the form, captured by FormResize and FormMove and
        /// written out by FormClosed.
        /// </summary>
        private int FormHeight;
        private int FormWidth;
        private int FormLeft;
        private int FormTop;
        /// <summary>
        /// Holds a FormWindowState cast to int so it can be compared and written to the file as a
        /// number.
        /// </summary>
        private int FormState;
        /// <summary>
        /// Working-area size that the stored bounds belong to; DispSetChanged divides by these, so
        /// they must be non-zero before a display change arrives.
        /// </summary>
        private int ScreenWidth;
        private int ScreenHeight;
        /// <summary>
        /// Set while this component moves or resizes the form itself, so FormResize and FormMove
        /// ignore the events that causes.
        /// </summary>
        private bool IsBusy;

        #region Component Properties

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Form PMainContainer = null;
        private Size PMainContainerStartSize = Size.Empty;
        private Size PScreenStartSize = Size.Empty;
        private bool PCatchResolutionChanges = true;
        private bool PSaveFormSize = true;
        private bool PSaveFormPosition = true;
        private bool PSaveWindowState = true;

        #endregion


        #region ResolutionChanged EventHandler/Delegate
        /// <summary>
        /// Represents the method that will handle the ResolutionChanged event. 
        /// </summary>
        public delegate void ResolutionChangedEventHandler(object sender, ResolutionChangedEventArgs e);


        /// <summary>
        /// Occurs when the screen resolution is changed.
        /// </summary>
        [Description("Occurs when the screen resolution is changed."), Category("Resolution"), Browsable(true)]
        public event ResolutionChangedEventHandler ResolutionChanged;
        #endregion


        #region Component Designer generated code

        /// <summary>
        /// c'tor
        /// </summary>
        public SLSizePos()
        {
            // InitializeComponent runs before the license check, so a failing check throws on an
            // already initialised component.
            InitializeComponent();
            //If the executing assembly isn't the same as this component then go and license it.
            if (Assembly.GetCallingAssembly() != typeof(SLSizePos).Assembly)
            {
                SizeLibLicenseProvider.CheckLicense(typeof(SLSizePos), this);
            }//endif
        }


        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="container">Container that should hold this component</param>
		public SLSizePos(IContainer container)
		{
			// The cast throws InvalidCastException if the container is an IContainer that is not a
			// System.ComponentModel.Container.
			components = (System.ComponentModel.Container)container;
			container.Add(this);
			InitializeComponent();
		
			//If the executing assembly isn't the same as this component then go and license it.
			if (Assembly.GetCallingAssembly() != typeof(SLSizePos).Assembly)
			{
				SizeLibLicenseProvider.CheckLicense(typeof(SLSizePos), this);
			}//endif
		}
        
        #region Dispose code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if(PMainContainer != null)
                {
                    PMainContainer.Load -= new System.EventHandler(this.FormLoad);
                    PMainContainer.Move -= new System.EventHandler(this.FormMove);
                    PMainContainer.Resize -= new System.EventHandler(this.FormResize);
                    PMainContainer.Closed -= new System.EventHandler(this.FormClosed);
                }
                // Unsubscribing is required because SystemEvents is static and would otherwise
                // keep this component alive after disposal.
                SystemEvents.DisplaySettingsChanged -= new EventHandler(this.DispSetChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        private void InitializeComponent()
        {
        }

        #endregion


        #region ScreenStartSize Property
        /// <summary>
        /// Screen size. (will be used when restoring form size/position)
        /// </summary>
        [Browsable(false)]
        public Size ScreenStartSize
        {
            get
            {
                // The getter returns the live primary working area, not the stored value, so the
                // designer always sees the current screen.
                return Screen.PrimaryScreen.WorkingArea.Size;
            }
            set
            {
                PScreenStartSize = value;
            }
        }

        /// <summary>
        /// Indicates whether the ScreenStartSize property should be persisted. 
        /// </summary>
        public bool ShouldSerializeScreenStartSize()
        {
            // The value is persisted only when it differs from the current primary working area.
            if(Screen.PrimaryScreen.WorkingArea.Width == PScreenStartSize.Width &&
                Screen.PrimaryScreen.WorkingArea.Height == PScreenStartSize.Height)
            {
                return false;
            }
            return true;
        }
        #endregion


        #region MainContainer Property
        /// <summary>
        /// Form of which position and size you want to catch.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Forms.Form MainContainer
        {
            get
            {
                return this.GetMainContainer();
            }
            set
            {
                // Only the first assignment counts; later ones are ignored, so handlers are never
                // attached twice.
                if(PMainContainer == null)
                {
                    PMainContainer = value;
                    //Subscribe to events
                    if(!base.DesignMode)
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
        #endregion


        #region MainContainerStartSize Property
        /// <summary>
        /// Size of the main container.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Size MainContainerStartSize
        {
            get
            {
                return this.GetMainContainer().ClientSize;
            }
            set
            {
                // The start size is taken once, as soon as both dimensions are non-zero; later
                // assignments are ignored.
                if (PMainContainerStartSize.Height == 0 || PMainContainerStartSize.Width == 0)
                {
                    PMainContainerStartSize = value;
                }
            }
        }
        #endregion


        #region SaveFormSize Property
        /// <summary>
        /// Indicates whether the form's size will be saved.
        /// </summary>
        [Description("Indicates whether the form's size will be saved."), Category("Options"), Browsable(true)]
        [DefaultValue(true)]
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
        #endregion


        #region SaveFormPosition Property
        /// <summary>
        /// Indicates whether the form's position will be saved.
        /// </summary>
        [Description("Indicates whether the form's position will be saved."), Category("Options"), Browsable(true)]
        [DefaultValue(true)]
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
        #endregion


        #region CatchResolutionChanges Property
        /// <summary>
        /// Indicates whether the resolution changes will be catched.
        /// </summary>
        [Description("Indicates whether the resolution changes will be catched."), Category("Options"), Browsable(true)]
        [DefaultValue(true)]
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
        #endregion


        #region SaveWindowState Property
        /// <summary>
        /// Indicates whether the form's windowstate will be saved.
        /// </summary>
        [Description("Indicates whether the form's windowstate will be saved."), Category("Options"), Browsable(true)]
        [DefaultValue(true)]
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
        #endregion


        #region Event Handlers
        #region DispSetChanged Event Handler
        private void DispSetChanged(object sender, EventArgs e)
        {
            // IsBusy stays true while the form is repositioned below, so the resulting Move and
            // Resize events do not overwrite the scaled values.
            IsBusy = true;
            if (PCatchResolutionChanges)
            {
                double ChangeY, ChangeX;
                // Uses the screen the form is on now, not the primary screen.
                Screen cScreen = Screen.FromControl(PMainContainer);
                Rectangle WorkingArea = cScreen.WorkingArea;
                // Ratio of new to old working area; e.g. going from 1600x900 to 1280x720 gives
                // 0.8, so a 1000x500 form at (200,100) becomes 800x400 at (160,80).
                ChangeY = Convert.ToDouble(WorkingArea.Height) / Convert.ToDouble(ScreenHeight);
                ChangeX = Convert.ToDouble(WorkingArea.Width) / Convert.ToDouble(ScreenWidth);

                FormHeight = Convert.ToInt32(ChangeY * FormHeight);
                FormWidth = Convert.ToInt32(ChangeX * FormWidth);
                FormTop = Convert.ToInt32(ChangeY * FormTop);
                FormLeft = Convert.ToInt32(ChangeX * FormLeft);
                
                // A minimized or maximized form keeps its state, but the scaled normal bounds
                // still apply when it is restored.
                if (FormState == (int)FormWindowState.Normal) 
				{
					PMainContainer.Height = FormHeight;
					PMainContainer.Width = FormWidth;
					PMainContainer.Top = FormTop;
					PMainContainer.Left = FormLeft;
				}

                if (ResolutionChanged != null)
                {
                    ResolutionChangedEventArgs eArgs = new ResolutionChangedEventArgs();
                    eArgs.NewHeight = WorkingArea.Height;
                    eArgs.NewWidth = WorkingArea.Width;
                    // The old size is read before ScreenHeight and ScreenWidth are overwritten
                    // below, so listeners receive both sizes.
                    eArgs.OldHeight = ScreenHeight;
                    eArgs.OldWidth = ScreenWidth;
                    ResolutionChanged(this, eArgs);
                }

                // Stored after scaling, so the next change scales relative to this resolution.
                ScreenHeight = WorkingArea.Height;
                ScreenWidth = WorkingArea.Width;
            }
            IsBusy = false;
        }
        #endregion
        

        #region FormClosed Event Handler
        private void FormClosed(object sender, System.EventArgs e)
		{
            // The file name prefix is the text of sender.ToString() up to the first dot after
            // index 0; this throws if there is no such dot.
            string AssemblyName = sender.ToString().Substring(0, sender.ToString().IndexOf(".", 1));

            // Writes to a Draterio!SizePos folder under the roaming application data folder; the
            // writer does not create the folder if it is missing.
            XmlTextWriter XmlWriter = new XmlTextWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString() + "\\Draterio!SizePos\\" + AssemblyName + "." + PMainContainer.Name.ToString() + ".spr", null);

            XmlWriter.WriteStartElement(PMainContainer.Name.ToString());

            if (PSaveFormPosition)
            {
                XmlWriter.WriteAttributeString("Top", FormTop.ToString());
                XmlWriter.WriteAttributeString("Left", FormLeft.ToString());
            }
            else
            {
                // int.MinValue stands for "not saved" in every attribute of the file.
                XmlWriter.WriteAttributeString("Top", int.MinValue.ToString());
                XmlWriter.WriteAttributeString("Left", int.MinValue.ToString());
            }

            if (PSaveFormSize)
            {
                XmlWriter.WriteAttributeString("Height", FormHeight.ToString());
                XmlWriter.WriteAttributeString("Width", FormWidth.ToString());
            }
            else
            {
                XmlWriter.WriteAttributeString("Height", int.MinValue.ToString());
                XmlWriter.WriteAttributeString("Width", int.MinValue.ToString());
            }

            if (PSaveWindowState)
            {
                // FormState is refreshed from the live window state because the last resize event
                // may not reflect the state at close.
                switch (PMainContainer.WindowState)
                {
                    case FormWindowState.Normal:
                        FormState = (int)FormWindowState.Normal;
                        break;
                    case FormWindowState.Minimized:
                        FormState = (int)FormWindowState.Minimized;
                        break;
                    case FormWindowState.Maximized:
                        FormState = (int)FormWindowState.Maximized;
                        break;
                }
                // Only the state is taken from the live form; the bounds written are the last
                // normal-state bounds, so a maximized form reopens at its restored size.
                XmlWriter.WriteAttributeString("WindowState", FormState.ToString());
            }
            else
            {
                XmlWriter.WriteAttributeString("WindowState", int.MinValue.ToString());
            }

            if (PCatchResolutionChanges)
            {
                XmlWriter.WriteAttributeString("ScreenHeight", ScreenHeight.ToString());
                XmlWriter.WriteAttributeString("ScreenWidth", ScreenWidth.ToString());
            }
            else
            {
                XmlWriter.WriteAttributeString("ScreenHeight", int.MinValue.ToString());
                XmlWriter.WriteAttributeString("ScreenWidth", int.MinValue.ToString());
            }


            XmlWriter.WriteEndElement();
            XmlWriter.Flush();
            XmlWriter.Close();
		}
        #endregion


        #region FormResize Event Handler
        private void FormResize(object sender, System.EventArgs e)
		{
			// Only normal-state sizes are recorded, so the stored size is the one to go back to
			// after minimize or maximize.
			if (PMainContainer.WindowState == FormWindowState.Normal && !IsBusy)
			{
				// When coming back from minimized or maximized, the saved normal bounds are
				// reapplied first, with IsBusy set so the resulting events are ignored.
				if (FormState != (int)FormWindowState.Normal) 
				{
                    IsBusy = true;
					PMainContainer.Height = FormHeight;
					PMainContainer.Width = FormWidth;
					PMainContainer.Left = FormLeft;
					PMainContainer.Top = FormTop;
                    IsBusy = false;
				}
				FormHeight = PMainContainer.Height;
				FormWidth = PMainContainer.Width;
				FormState = (int)FormWindowState.Normal;
			} 
			else
			{
				switch (PMainContainer.WindowState)
				{
					case FormWindowState.Minimized:
						FormState = (int)FormWindowState.Minimized;
						break;
					case FormWindowState.Maximized:
						FormState = (int)FormWindowState.Maximized;
						break;
				}
			}
		}
        #endregion


        #region FormMove Event Handler
        private void FormMove(object sender, System.EventArgs e)
		{
            // The working area is looked up before the state check, so it is computed on every
            // move.
            Screen cScreen = Screen.FromControl(PMainContainer);
            Rectangle WorkingArea = cScreen.WorkingArea;
			if (PMainContainer.WindowState == FormWindowState.Normal && !IsBusy) 
			{
				FormLeft = PMainContainer.Left;
				FormTop = PMainContainer.Top;
                // Records the screen size that the new position belongs to, so later scaling
                // starts from the screen the form is on now.
                if (ScreenHeight != WorkingArea.Height || ScreenWidth != WorkingArea.Width)
				{
                    ScreenHeight = WorkingArea.Height;
					ScreenWidth = WorkingArea.Width;
				}
			}
		}
        #endregion
        #endregion


        #region private GetMainContainer Method
        /// <summary>
        /// This method tries to determine the MainContainer.
        /// </summary>
        /// <returns>The Main Container</returns>
        private Form GetMainContainer()
        {
            Control MainContainer = null;
            // Outside the designer this returns null, so MainContainer and MainContainerStartSize
            // return null and throw at run time.
            if( base.DesignMode && base.Site != null)
            {
                IDesignerHost Designer = (IDesignerHost)base.Site.GetService(typeof(IDesignerHost));
                if(Designer != null)
                {
                    MainContainer = (Control)Designer.RootComponent;
                }
                // The cast throws if the designer's root component is not a Form.
                return (Form)MainContainer;
            }
            return null;
        }
        #endregion
    }
}
