/*
 * Scales the position, size, font, image and listed extra properties of each registered child
 * control of one main container. The scaling follows how far the container's client area has grown
 * or shrunk from a recorded start size. Setting MainContainer registers the existing child tree
 * and hooks its add, remove, resize and load events; the first initialisation then turns each
 * control's current values into unscaled base values. On each resize the scales are recalculated
 * and base values are refreshed for anything changed outside this component. New values are then
 * computed, offered to BeforeResizeControl, applied within the entry's limits and recorded for the
 * next comparison. Each control scales either against the main container or against its own
 * parent, and the passes are ordered so the second kind sees its parent already resized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Reflection;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    /// <summary>
    /// A component placed on a form or user control that gives each registered control a
    /// designer-visible Resizer property and holds that control's resize rules in its SLControls
    /// registry. Designer code sets it up inside BeginInit and EndInit.
    /// </summary>
    [ProvideProperty("Resizer", typeof(Control))]
    [Designer(typeof(SLResizerComponentDesigner))]
    [LicenseProvider(typeof(SizeLibLicenseProvider))]
    [ToolboxBitmap(typeof(SLResizer), "SLResizer.ico")]
    public class SLResizer : Component, ISupportInitialize, IExtenderProvider
    {
        #region Private Fields
        /// <summary>
        /// The container passed to the second constructor, kept so Dispose can take this component
        /// out of it; it stays null when the parameterless constructor is used.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// The form or control whose client area drives the scales. It is assigned once through
        /// MainContainer, and its events are hooked only outside design mode.
        /// </summary>
        protected Control PMainContainer;
        /// <summary>
        /// The client size that stands for a scale of 1. CalculateScales divides by it, so
        /// ResizeControls returns early while either dimension is 0.
        /// </summary>
        protected Size PMainContainerStartSize = new Size(0, 0);
        /// <summary>
        /// The registry of controls this component resizes, one SLControl each. The dispose,
        /// initialisation, load and resize loops lock on this object while they walk it.
        /// </summary>
        protected SLControls PControls = new SLControls();
        /// <summary>
        /// True between BeginInit and EndInit; Properties_CollectionChanged ignores item additions
        /// while it is set.
        /// </summary>
        private bool Initializing = false;
        /// <summary>
        /// Set when StartFirstInitialization finishes. ResizeControls does nothing until it is set,
        /// and Load and TryToInitialize skip the first initialisation after it.
        /// </summary>
        private bool FirstInitializationDone = false;
        protected bool PEnabled = true;
        /// <summary>
        /// The current ratios of the main container's client size to its start size; FontScale is
        /// the smaller of the two.
        /// </summary>
        private double XScale = 1;
        private double YScale = 1;
        private double FontScale = 1;
        /// <summary>
        /// The scales at the end of the last completed resize. Base values for main-container
        /// entries are recovered by dividing by these, and a resize whose new scales all equal them
        /// is skipped.
        /// </summary>
        private double LastXScale = 1;
        private double LastYScale = 1;
        private double LastFontScale = 1;
        #endregion

        #region Event Declarations
        /// <summary>
        /// Raised for each control just before its new bounds, font and image are applied. Handlers
        /// get the arguments by reference and may change the proposed values, or set Ignore to
        /// leave the control untouched in that pass.
        /// </summary>
        [Description("Occurs just before a control is being resized."), Category("Resize"),
        Browsable(true)]
        public event BeforeResizeControlEventHandler BeforeResizeControl;
        public delegate void BeforeResizeControlEventHandler(object sender, ref BeforeResizeControlEventArgs e);
        /// <summary>
        /// Raised once per resize pass after every registered control has been handled, carrying
        /// the new X, Y and font scales.
        /// </summary>
        [Description("Occurs after the main container has been resized."), Category("Resize"),
        Browsable(true)]
        public event AfterResizeEventHandler AfterResize;
        public delegate void AfterResizeEventHandler(object sender, AfterResizeEventArgs e);
        #endregion

        #region Constructor and Main Methods

        #region Constructor
        /// <summary>
        /// The licence check runs only when the constructor is called from an assembly other than
        /// this library's own.
        /// </summary>
        public SLResizer()
        {
            InitializeComponent();
            if (Assembly.GetCallingAssembly() != typeof(SLResizer).Assembly)
            {
                SizeLibLicenseProvider.CheckLicense(typeof(SLResizer), this);
            }
        }
        /// <summary>
        /// Adds itself to the given container so that disposing the container disposes this
        /// component too. A container of any type other than System.ComponentModel.Container makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public SLResizer(IContainer container)
        {
            components = (System.ComponentModel.Container)container;
            container.Add(this);
            InitializeComponent();
            if (Assembly.GetCallingAssembly() != typeof(SLResizer).Assembly)
            {
                SizeLibLicenseProvider.CheckLicense(typeof(SLResizer), this);
            }
        }
        #endregion

        #region Destroy
        /// <summary>
        /// Removes every handler this component attached, both on the main container and on each
        /// registered control. None of them can then call into a disposed resizer. Each SLControl
        /// entry is then disposed under the registry lock.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.PMainContainer != null)
                {
                    this.PMainContainer.ControlAdded -= new System.Windows.Forms.ControlEventHandler(ControlAdded);
                    this.PMainContainer.ControlRemoved -= new System.Windows.Forms.ControlEventHandler(ControlRemoved);
                    this.PMainContainer.Resize -= new System.EventHandler(ResizeControls);
                }
                for (int i = 0; i <= this.PControls.Count - 1; i++)
                {
                    if (this.PControls[i].Control != null)
                    {
                        this.PControls[i].Control.ControlAdded -= new System.Windows.Forms.ControlEventHandler(ControlAdded);
                        this.PControls[i].Control.ControlRemoved -= new System.Windows.Forms.ControlEventHandler(ControlRemoved);
                    }
                }
                lock (PControls)
                {
                    foreach (SLControl SLControl in PControls)
                    {
                        SLControl.Dispose();
                    }
                }
                // components is the form's container, handed to the constructor: this component
                // leaves it, and the form disposes it with the other components.
                if (components != null)
                {
                    components.Remove(this);
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Code generated for the component
        private void InitializeComponent()
        {
        }
        #endregion

        #endregion

        #region IExtenderProvider implementing

        /// <summary>
        /// Offers the Resizer property only for controls already in the registry. Null, a
        /// non-control object or an unregistered control gets no extended property.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            if (extendee != null)
            {
                if (extendee is Control)
                {
                    if (PControls.ContainsControl((Control)extendee))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the registry entry for the given control, which is the object the property grid
        /// shows for the extended Resizer property.
        /// </summary>
        [Category("SLResizer"), Description("Indicates the details on how the control will be resized by Draterio! Resizer component.")]
        public SLControl GetResizer(Control MyControl)
        {
            return PControls.FromControl(MyControl);
        }

        public void SetResizer(Control MyControl, SLControl sLControl)
        {
        }

        /// <summary>
        /// Returning false keeps the designer from writing the extended Resizer property into
        /// generated code. The entries reach that code through the Controls collection, which is
        /// serialized by content.
        /// </summary>
        public bool ShouldSerializeResizer(Control MyControl)
        {
            return false;
        }

        #endregion

        #region Code Generated by the ISupportInitialize interface
        /// <summary>
        /// Opens the block in which designer code sets this component's properties.
        /// </summary>
        public void BeginInit()
        {
            Initializing = true;
        }

        /// <summary>
        /// Outside design mode, decides whether the first initialisation runs now or waits for Load
        /// or TryToInitialize. A form as main container is initialised here only when its
        /// AutoScaleMode is None. Any other main container is initialised here when its enclosing
        /// form uses automatic scaling, or when there is no enclosing form. The start size used is
        /// whatever MainContainerStartSize stored.
        /// </summary>
        public void EndInit()
        {
            if (!base.DesignMode)
            {
                if (PMainContainer is Form)
                {
                    if (((Form)PMainContainer).AutoScaleMode == AutoScaleMode.None)
                    {
                        StartFirstInitialization();
                    }
                }
                else
                {
                    Form theForm = PMainContainer.FindForm();
                    if (theForm != null)
                    {
                        if (theForm.AutoScaleMode != AutoScaleMode.None)
                        {
                            StartFirstInitialization();
                        }
                    }
                    else
                    {
                        StartFirstInitialization();
                    }
                }
            }
            // Cleared in every case, design mode included, so item additions made after this point
            // are handled again.
            Initializing = false;
        }

        /// <summary>
        /// Validates and initialises every non-blank property string of every entry, then takes
        /// base values. Validity is checked once and cached in PropertyChecked. Invalid strings are
        /// skipped silently here; MainContainerLoad checks them again and throws.
        /// </summary>
        private void StartFirstInitialization()
        {
            lock (PControls)
            {
                foreach (SLControl SLControl in PControls)
                {
                    lock (SLControl.Properties)
                    {
                        foreach (SLPropertyItem SLPropertyItem in SLControl.Properties)
                        {
                            if (SLPropertyItem.Property.Trim() != string.Empty)
                            {
                                if (!SLPropertyItem.PropertyChecked)
                                {
                                    SLPropertyItem.PropertyChecked = SLPropertyItem.CheckPropertyValid(SLPropertyItem.Property);
                                }
                                if (SLPropertyItem.PropertyChecked)
                                {
                                    SLPropertyItem.InitializeItem();
                                }
                            }
                        }
                    }
                    // Parent-scaled entries measure their parent here, before their base values
                    // are taken.
                    if (SLControl.ScaleSource == ScaleSource.ParentContainer)
                    {
                        SLControl.InitializeParent();
                    }
                    // Base values come from the current values divided by the source's last
                    // scales. With a last X scale of 1, a Left of 20 gives a base of 20, and every
                    // later resize multiplies from that.
                    CheckChangedValues(SLControl);
                }
            }
            FirstInitializationDone = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serialized by content, so designer code fills the collection this property returns
        /// rather than assigning a new one.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SLControls Controls
        {
            get
            {
                return PControls;
            }
            set
            {
                PControls = value;
            }
        }

        [Description("Indicates whether the control is enabled."), Category("Options"), DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return PEnabled;
            }
            set
            {
                // Re-enabling recalculates the scales and sets every entry's recorded values to
                // their minimum. The next CheckChangedValues then treats position, size and font
                // as changed and takes new base values from the controls as they stand. While the
                // component is disabled, ResizeControls returns early and the last scales keep the
                // values they had.
                if ((!PEnabled))
                {
                    if (value)
                    {
                        CalculateScales();
                        foreach (SLControl SLControl in PControls)
                        {
                            SLControl.LastTop = int.MinValue;
                            SLControl.LastLeft = int.MinValue;
                            SLControl.LastHeight = int.MinValue;
                            SLControl.LastWidth = int.MinValue;
                            SLControl.LastFontSize = float.MinValue;
                        }
                    }
                }
                PEnabled = value;
            }
        }

        /// <summary>
        /// Returns the designer's root component while designing and null at run time, whatever
        /// PMainContainer holds.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Forms.Control MainContainer
        {
            get
            {
                return GetMainContainer();
            }
            set
            {
                // Only the first non-null value is taken; later assignments are ignored.
                if (this.PMainContainer == null)
                {
                    if ((value != null))
                    {
                        this.PMainContainer = value;
                        // At run time the existing child tree is registered first, through the
                        // same handler that serves later additions, and only then are the events
                        // hooked. The Load subscription gives forms and user controls their
                        // deferred first initialisation.
                        if (!DesignMode)
                        {
                            foreach (System.Windows.Forms.Control MyControl in PMainContainer.Controls)
                            {
                                this.ControlAdded(this.PMainContainer, new System.Windows.Forms.ControlEventArgs(MyControl));
                            }
                            this.PMainContainer.ControlAdded += new System.Windows.Forms.ControlEventHandler(ControlAdded);
                            this.PMainContainer.ControlRemoved += new System.Windows.Forms.ControlEventHandler(ControlRemoved);
                            this.PMainContainer.Resize += new System.EventHandler(ResizeControls);
                            if (PMainContainer is System.Windows.Forms.Form)
                            {
                                ((System.Windows.Forms.Form)PMainContainer).Load += new EventHandler(MainContainerLoad);
                            }
                            else if (PMainContainer is UserControl)
                            {
                                ((UserControl)PMainContainer).Load += new EventHandler(MainContainerLoad);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The getter reports the designer root's current client size, not the stored field. The
        /// setter stores the size that stands for a scale of 1.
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
                PMainContainerStartSize = value;
            }
        }

        /// <summary>
        /// A result exists only in design mode, and only when the component is sited in a designer
        /// host: the root component cast to Control. In every other case the result is null.
        /// </summary>
        private System.Windows.Forms.Control GetMainContainer()
        {
            System.Windows.Forms.Control MyContainer = null;
            if (!DesignMode)
            {
                return null;
            }
            else
            {
                if (this.Site != null)
                {
                    IDesignerHost designerHost = (IDesignerHost)this.Site.GetService(typeof(IDesignerHost));
                    if (designerHost != null)
                    {
                        MyContainer = (System.Windows.Forms.Control)designerHost.RootComponent;
                    }
                }
            }
            return MyContainer;
        }
        #endregion

        #region Replace Controls

        /// <summary>
        /// Brings the registry in line with the tree under MainControl. It first adds every sited
        /// control that CheckAddedControls finds, then drops entries whose control no longer lies
        /// anywhere beneath MainControl. After a removal, i is stepped back because the next entry
        /// has moved into slot i. For example, removing index 2 of 5 moves the old index 3 to 2,
        /// and the loop reads slot 2 next.
        /// </summary>
        internal void CheckControls(Control MainControl)
        {
            CheckAddedControls(MainControl);
            for (int i = 0; i <= PControls.Count - 1; i++)
            {
                if (!ControlExists(MainControl, PControls[i]))
                {
                    PControls.Remove(PControls[i]);
                    i -= 1;
                }
            }
        }
        /// <summary>
        /// Walks the tree depth first and registers only controls that have a site. It does not
        /// descend below an unsited control, nor into a user control, whose children stay part of
        /// that block.
        /// </summary>
        private void CheckAddedControls(Control MainControl)
        {
            foreach (Control MyControl in MainControl.Controls)
            {
                if (MyControl.Site != null)
                {
                    ControlAdded(MyControl.Parent, new ControlEventArgs(MyControl));
                    if (MyControl.Controls.Count > 0 && !(MyControl is UserControl))
                    {
                        CheckAddedControls(MyControl);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search for the entry's control anywhere below MainControl. It returns true
        /// at the first match and false once the whole tree has been searched.
        /// </summary>
        private bool ControlExists(Control MainControl, SLControl theSLControl)
        {
            bool result = false;
            for (int i = 0; i <= MainControl.Controls.Count - 1; i++)
            {
                if (MainControl.Controls[i] == theSLControl.Control)
                {
                    return true;
                }
                else if ((MainControl.Controls[i].Controls.Count > 0))
                {
                    result = ControlExists(MainControl.Controls[i], theSLControl);
                    if (result)
                    {
                        return true;
                    }
                }
            }
            return result;
        }

        #endregion

        #region Events Triggers

        /// <summary>
        /// Lets other code trigger the first initialisation, using the container's current client
        /// size as the start size. It does nothing once that initialisation has run.
        /// </summary>
        internal void TryToInitialize()
        {
            if (!FirstInitializationDone)
            {
                PMainContainerStartSize = PMainContainer.ClientSize;
                StartFirstInitialization();
            }
        }

        /// <summary>
        /// If EndInit left the first initialisation pending, it runs here with the client size at
        /// load as the start size. Any property string not yet validated is then checked again. A
        /// valid one is initialised and rebased with its source's last scales; an invalid one
        /// throws ArgumentException out of the Load handler.
        /// </summary>
        private void MainContainerLoad(object sender, EventArgs e)
        {
            if (!FirstInitializationDone)
            {
                PMainContainerStartSize = PMainContainer.ClientSize;
                StartFirstInitialization();
            }
            lock (PControls)
            {
                foreach (SLControl SLControl in PControls)
                {
                    lock (SLControl.Properties)
                    {
                        foreach (SLPropertyItem SLPropertyItem in SLControl.Properties)
                        {
                            if (SLPropertyItem.Property.Trim() != string.Empty)
                            {
                                if (!SLPropertyItem.PropertyChecked)
                                {
                                    SLPropertyItem.PropertyChecked = SLPropertyItem.CheckPropertyValid(SLPropertyItem.Property);
                                    if (SLPropertyItem.PropertyChecked)
                                    {
                                        SLPropertyItem.InitializeItem();
                                        if (SLControl.ScaleSource == ScaleSource.MainContainer)
                                        {
                                            SLPropertyItem.CheckChangedValue(LastXScale, LastYScale, LastFontScale);
                                        }
                                        else
                                        {
                                            SLPropertyItem.CheckChangedValue(SLControl.LastXScale, SLControl.LastYScale, SLControl.LastFontScale);
                                        }
                                    }
                                    else
                                    {
                                        throw new System.ArgumentException("The provided property string is invalid, it can be either a mistake in the string or the type of the property might be incorrect!");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a control added to the main container or to any hooked descendant. The new
        /// entry has every resize flag on. MDI client areas are not registered here.
        /// </summary>
        private void ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is MdiClient)
            {
                return;
            }
            SLControl theSLControl = new SLControl();
            if (!PControls.ContainsControl(e.Control))
            {
                theSLControl.Control = e.Control;
                theSLControl.Resize = true;
                theSLControl.ResizeFont = true;
                theSLControl.ResizeHorizontally = true;
                theSLControl.ResizeVertically = true;
                // Limits of 0 turn font clamping off. ResizeSingleControl applies a maximum only
                // when it is above 0, and a proposed size above 0 never falls below a minimum of
                // 0.
                theSLControl.FontSize = new SLFontSize(0, 0);
                // Property items added to this entry later are initialised through
                // Properties_CollectionChanged.
                theSLControl.Properties.CollectionChanged += new CollectionChangeEventHandler(Properties_CollectionChanged);
                if (sender is TabPage)
                {
                    // Controls inside a TabPage scale against the tab page instead of the main
                    // container, from the page's size now; the first initialisation measures it
                    // again.
                    theSLControl.ScaleSource = ScaleSource.ParentContainer;
                    theSLControl.InitializeParent();
                }
                PControls.Add(theSLControl);
            }
            else
            {
                // A control already in the registry keeps its existing entry and settings; only
                // the subscription is renewed.
                theSLControl = PControls.FromControl(e.Control);
                // Taken off first, so an entry that passes here again keeps one subscription.
                theSLControl.Properties.CollectionChanged -= new CollectionChangeEventHandler(Properties_CollectionChanged);
                theSLControl.Properties.CollectionChanged += new CollectionChangeEventHandler(Properties_CollectionChanged);

                if (!DesignMode)
                {
                    // Infragistics tab pages re-add their controls; already known controls are skipped
                    if (((Control) sender).GetType().ToString() == "Infragistics.Win.UltraWinTabControl.UltraTabPageControl" ||
                        ((Control) sender).GetType().ToString() == "Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage")
                    {
                        if (theSLControl.Control != null)
                        {
                            return;
                        }
                    }
                }
            }

            // At run time the entry is bound to the control and its base values are taken from the
            // current values and the last scales. Those current values are then recorded, so the
            // next resize can tell changes made elsewhere from its own.
            if (!DesignMode)
            {
                theSLControl.Control = e.Control;
                CheckChangedValues(theSLControl);
                RecordLastValues(theSLControl);

                // Forms and user controls are scaled as single blocks. Their children are neither
                // hooked nor registered. A control that passes here again is hooked once.
                if (!(e.Control is Form) && !(e.Control is UserControl))
                {
                    e.Control.ControlAdded -= new ControlEventHandler(ControlAdded);
                    e.Control.ControlRemoved -= new ControlEventHandler(ControlRemoved);
                    e.Control.ControlAdded += new ControlEventHandler(ControlAdded);
                    e.Control.ControlRemoved += new ControlEventHandler(ControlRemoved);
                    foreach (Control MyControl in e.Control.Controls)
                    {
                        this.ControlAdded(e.Control, new System.Windows.Forms.ControlEventArgs(MyControl));
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters the removed control and, through the recursion, all of its children, and
        /// takes off the handlers that ControlAdded attached to them. A control that is not in the
        /// registry is ignored, and so are its children.
        /// </summary>
        private void ControlRemoved(object sender, ControlEventArgs e)
        {
            if (!DesignMode)
            {
                // Infragistics tab pages temporarily remove their controls; keep them registered
                if (((Control) sender).GetType().ToString() == "Infragistics.Win.UltraWinTabControl.UltraTabPageControl" ||
                    ((Control) sender).GetType().ToString() == "Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage")
                {
                    return;
                }
            }

            if (PControls.ContainsControl(e.Control))
            {
                SLControl theSLControl = PControls.FromControl(e.Control);
                theSLControl.Properties.CollectionChanged -= new CollectionChangeEventHandler(Properties_CollectionChanged);
                PControls.Remove(theSLControl);
                // The handlers and children that ControlAdded registered go with the control.
                e.Control.ControlAdded -= new ControlEventHandler(ControlAdded);
                e.Control.ControlRemoved -= new ControlEventHandler(ControlRemoved);
                foreach (Control MyControl in e.Control.Controls)
                {
                    this.ControlRemoved(e.Control, new ControlEventArgs(MyControl));
                }
            }
        }

        /// <summary>
        /// Runs on every Resize of the main container. Nothing happens before the first
        /// initialisation or while the component is disabled.
        /// </summary>
        private void ResizeControls(object sender, EventArgs e)
        {
            if (!FirstInitializationDone)
            {
                return;
            }
            // A start or current dimension of 0 would give scales of 0 or infinity, so such sizes
            // end the pass, as does a container without children.
            if (!PEnabled || PMainContainerStartSize.Width == 0 || PMainContainerStartSize.Height == 0 || PMainContainer.Height == 0 || PMainContainer.Width == 0 || PMainContainer.Controls.Count == 0)
            {
                return;
            }
            if (PMainContainer is Form)
            {
                if (((Form)PMainContainer).WindowState == FormWindowState.Minimized)
                {
                    return;
                }
            }
            // Example: a start size of 400 × 300 and a client size of 600 × 300 give XScale 1.5,
            // YScale 1 and FontScale 1. If all three equal the last scales, nothing needs to move.
            CalculateScales();
            if (XScale == LastXScale & YScale == LastYScale & FontScale == LastFontScale)
            {
                return;
            }
            // Base values of every entry are refreshed against the old scales before anything
            // moves. Main-container entries are resized and recorded next. Only after that do
            // parent-scaled entries compute their own scales, so they read their parent's size
            // after this pass has changed it; they are then resized and recorded.
            lock (PControls)
            {
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        CheckChangedValues(SLControl);
                    }
                }
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.ParentContainer)
                    {
                        CheckChangedValues(SLControl);
                    }
                }
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        ResizeSingleControl(SLControl);
                    }
                }
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        RecordLastValues(SLControl);
                    }
                }
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.ParentContainer)
                    {
                        SLControl.CalculateScales();
                    }
                }
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.ParentContainer)
                    {
                        ResizeSingleControl(SLControl);
                    }
                }
                for (int myCounter = PControls.Count - 1; myCounter > -1; myCounter--)
                {
                    SLControl SLControl = PControls[myCounter];
                    if (SLControl.ScaleSource == ScaleSource.ParentContainer)
                    {
                        // Parent-scaled entries keep their own last scales, copied here once their
                        // values are applied. Main-container entries share the component's last
                        // scales, which are updated after AfterResize.
                        RecordLastValues(SLControl);
                        SLControl.LastXScale = SLControl.XScale;
                        SLControl.LastYScale = SLControl.YScale;
                        SLControl.LastFontScale = SLControl.FontScale;
                    }
                }
            }
            // Handlers see the new scales while LastXScale and the others still hold the previous
            // ones.
            if (AfterResize != null)
            {
                AfterResizeEventArgs theAfterResizeEventArgs = new AfterResizeEventArgs(XScale, YScale, FontScale);
                AfterResize(this, theAfterResizeEventArgs);
            }
            LastXScale = XScale;
            LastYScale = YScale;
            LastFontScale = FontScale;
        }
        #endregion

        #region Procedures and Functions

        /// <summary>
        /// Recovers unscaled base values from what the control shows now, but only for values that
        /// differ from those RecordLastValues stored, meaning they were changed outside this
        /// component. Dividing by the last scale of the entry's source undoes the scaling: a Left
        /// of 45 at a last X scale of 1.5 gives 30. The int cast truncates, so 47 / 1.5 = 31.33
        /// becomes 31.
        /// </summary>
        internal void CheckChangedValues(SLControl MySLControl)
        {
            if (MySLControl.Control == null || PMainContainer == null)
            {
                return;
            }
            if (MySLControl.ResizeHorizontally)
            {
                if ((MySLControl.Control.Left != MySLControl.LastLeft))
                {
                    if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        // Main-container entries divide by the component's last scales,
                        // parent-scaled entries by their own; every branch below follows the same
                        // split.
                        MySLControl.FirstLeft = (int)(MySLControl.Control.Left / LastXScale);
                    }
                    else
                    {
                        MySLControl.FirstLeft = (int)(MySLControl.Control.Left / MySLControl.LastXScale);
                    }
                }
                if ((MySLControl.Control.Width != MySLControl.LastWidth))
                {
                    if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        MySLControl.FirstWidth = (int)(MySLControl.Control.Width / LastXScale);
                    }
                    else
                    {
                        MySLControl.FirstWidth = (int)(MySLControl.Control.Width / MySLControl.LastXScale);
                    }
                }
            }
            if (MySLControl.ResizeVertically)
            {
                if (MySLControl.Control.Top != MySLControl.LastTop)
                {
                    if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        MySLControl.FirstTop = (int)(MySLControl.Control.Top / LastYScale);
                    }
                    else
                    {
                        MySLControl.FirstTop = (int)(MySLControl.Control.Top / MySLControl.LastYScale);
                    }
                }
                if ((MySLControl.Control.Height != MySLControl.LastHeight))
                {
                    if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        MySLControl.FirstHeight = (int)(MySLControl.Control.Height / LastYScale);
                    }
                    else
                    {
                        MySLControl.FirstHeight = (int)(MySLControl.Control.Height / MySLControl.LastYScale);
                    }
                }
            }
            // A control whose type name contains that string and whose Font property is hidden
            // from the designer gets its size from the Appearance FontData SizeInPoints path that
            // CheckFontDataProperty finds. Any other control, or one without that path, uses
            // Font.Size.
            bool FontPropertyFound = false;
            if (MySLControl.Control.GetType().FullName.IndexOf("Infragistics") > -1)
            {
                PropertyDescriptor theFontProperty = TypeDescriptor.GetProperties(MySLControl.Control)["Font"];
                if (!theFontProperty.IsBrowsable)
                {
                    if (!MySLControl.FontDataPropertyChecked)
                    {
                        CheckFontDataProperty(MySLControl);
                    }
                    if (MySLControl.HasFontDataProperty)
                    {
                        FontPropertyFound = true;
                        float myCurFontSize = Convert.ToSingle(MySLControl.SizeInPointsProperty.GetValue(MySLControl.FontDataProperty));
                        // A size of 0 is replaced with the default font size of a new Control, so
                        // the base font size never comes out as 0.
                        if (myCurFontSize == 0)
                        {
                            Control temp = new Control();
                            myCurFontSize = temp.Font.Size;
                            temp.Dispose();
                        }
                        if (myCurFontSize != MySLControl.LastFontSize)
                        {
                            if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                            {
                                MySLControl.FirstFontSize = (float)(myCurFontSize / LastFontScale);
                            }
                            else
                            {
                                MySLControl.FirstFontSize = (float)(myCurFontSize / MySLControl.LastFontScale);
                            }
                            // With font resizing off, the current size is recorded at once.
                            // ResizeSingleControl then falls back to LastFontSize and keeps the
                            // font that was set.
                            if (!MySLControl.ResizeFont)
                            {
                                MySLControl.LastFontSize = myCurFontSize;
                            }
                        }
                    }
                }
            }

            if (!FontPropertyFound)
            {
                if (MySLControl.Control.Font.Size != MySLControl.LastFontSize)
                {
                    if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        MySLControl.FirstFontSize = (float)(MySLControl.Control.Font.Size / LastFontScale);
                    }
                    else
                    {
                        MySLControl.FirstFontSize = (float)(MySLControl.Control.Font.Size / MySLControl.LastFontScale);
                    }
                    if (!MySLControl.ResizeFont)
                    {
                        MySLControl.LastFontSize = MySLControl.Control.Font.Size;
                    }
                }
            }

            // The original image is cloned once and kept as the source, so each scaled copy is
            // drawn from the original rather than from an earlier copy. The lookup runs only while
            // HasImageProperty is true. A control without an Image property turns that flag off
            // and is not asked again.
            if (MySLControl.ResizeImage)
            {
                if (MySLControl.Image == null && MySLControl.HasImageProperty)
                {
                    MySLControl.ImageProperty = TypeDescriptor.GetProperties(MySLControl.Control)["Image"];
                    if ((MySLControl.ImageProperty != null))
                    {
                        object TheImage = MySLControl.ImageProperty.GetValue(MySLControl.Control);
                        if (TheImage != null)
                        {
                            MySLControl.Image = (Image)((Image)TheImage).Clone();
                        }
                    }
                    else
                    {
                        MySLControl.HasImageProperty = false;
                    }
                }
            }

            // Only items that passed validation are rebased, each with the same last scales as its
            // control.
            foreach (SLPropertyItem MySLPropertyItem in MySLControl.Properties)
            {
                if (MySLPropertyItem.Property.Trim() != string.Empty && MySLPropertyItem.PropertyChecked)
                {
                    if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                    {
                        MySLPropertyItem.CheckChangedValue(LastXScale, LastYScale, LastFontScale);
                    }
                    else
                    {
                        MySLPropertyItem.CheckChangedValue(MySLControl.LastXScale, MySLControl.LastYScale, MySLControl.LastFontScale);
                    }
                }
            }
        }

        /// <summary>
        /// Builds proposed bounds, font size and image size from the base values and the current
        /// scales of the entry's source. BeforeResizeControl may then adjust or cancel them, and
        /// whatever remains is applied within the entry's limits. Nothing happens without a control
        /// or a main container, or when Resize is off.
        /// </summary>
        internal void ResizeSingleControl(SLControl MySLControl)
        {
            BeforeResizeControlEventArgs MyBeforeResizeArgs = new BeforeResizeControlEventArgs();
            if (MySLControl.Control == null || PMainContainer == null || !MySLControl.Resize)
            {
                return;
            }
            MyBeforeResizeArgs.CurrentControl = MySLControl.Control;
            // With an XScale of 1.5, a base Left of 20 and a base Width of 101 become 30 and 152.
            // Math.Round sends 151.5 to the even neighbour, 152.
            if (MySLControl.ResizeHorizontally)
            {
                if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                {
                    MyBeforeResizeArgs.NewLeft = Math.Round(XScale * MySLControl.FirstLeft);
                    MyBeforeResizeArgs.NewWidth = Math.Round(XScale * MySLControl.FirstWidth);
                }
                else
                {
                    MyBeforeResizeArgs.NewLeft = Math.Round(MySLControl.XScale * MySLControl.FirstLeft);
                    MyBeforeResizeArgs.NewWidth = Math.Round(MySLControl.XScale * MySLControl.FirstWidth);
                }
            }
            else
            {
                // An axis that is not resized proposes its recorded current values, so the event
                // still receives complete arguments.
                MyBeforeResizeArgs.NewLeft = MySLControl.LastLeft;
                MyBeforeResizeArgs.NewWidth = MySLControl.LastWidth;
            }
            if (MySLControl.ResizeVertically)
            {
                if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                {
                    MyBeforeResizeArgs.NewTop = Math.Round(YScale * MySLControl.FirstTop);
                    MyBeforeResizeArgs.NewHeight = Math.Round(YScale * MySLControl.FirstHeight);
                }
                else
                {
                    MyBeforeResizeArgs.NewTop = Math.Round(MySLControl.YScale * MySLControl.FirstTop);
                    MyBeforeResizeArgs.NewHeight = Math.Round(MySLControl.YScale * MySLControl.FirstHeight);
                }
            }
            else
            {
                MyBeforeResizeArgs.NewTop = MySLControl.LastTop;
                MyBeforeResizeArgs.NewHeight = MySLControl.LastHeight;
            }
            if (MySLControl.ResizeFont)
            {
                if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                {
                    MyBeforeResizeArgs.NewFontSize = FontScale * MySLControl.FirstFontSize;
                }
                else
                {
                    MyBeforeResizeArgs.NewFontSize = MySLControl.FontScale * MySLControl.FirstFontSize;
                }
            }
            else
            {
                MyBeforeResizeArgs.NewFontSize = MySLControl.LastFontSize;
            }

            // The image size is the original's size times the source scales, clamped per axis. The
            // maximum is checked first, so a size above it is not also raised to the minimum. A
            // limit of 0 means no limit on that side.
            if (MySLControl.ResizeImage)
            {
                if (MySLControl.ImageProperty != null)
                {
                    if (MySLControl.Image != null)
                    {
                        Size MyImageSize = Size.Empty;
                        if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                        {
                            MyImageSize = new Size(Convert.ToInt32(MySLControl.Image.Width * XScale), Convert.ToInt32(MySLControl.Image.Height * YScale));
                        }
                        else
                        {
                            MyImageSize = new Size(Convert.ToInt32(MySLControl.Image.Width * MySLControl.XScale), Convert.ToInt32(MySLControl.Image.Height * MySLControl.YScale));
                        }
                        if (MySLControl.ImageSize.Maximum.Width > 0 && MyImageSize.Width > MySLControl.ImageSize.Maximum.Width)
                        {
                            MyImageSize.Width = MySLControl.ImageSize.Maximum.Width;
                        }
                        else if (MySLControl.ImageSize.Minimum.Width > 0 && MyImageSize.Width < MySLControl.ImageSize.Minimum.Width)
                        {
                            MyImageSize.Width = MySLControl.ImageSize.Minimum.Width;
                        }
                        if (MySLControl.ImageSize.Maximum.Height > 0 && MyImageSize.Height > MySLControl.ImageSize.Maximum.Height)
                        {
                            MyImageSize.Height = MySLControl.ImageSize.Maximum.Height;
                        }
                        else if (MySLControl.ImageSize.Minimum.Height > 0 && MyImageSize.Height < MySLControl.ImageSize.Minimum.Height)
                        {
                            MyImageSize.Height = MySLControl.ImageSize.Minimum.Height;
                        }
                        MyBeforeResizeArgs.NewImageSize = MyImageSize;
                    }
                }
            }

            // Handlers may change any proposed value. Setting Ignore to true leaves this control
            // as it is in this pass, though ResizeControls still records its values afterwards.
            MyBeforeResizeArgs.Ignore = false;
            if (BeforeResizeControl != null)
            {
                BeforeResizeControl(this, ref MyBeforeResizeArgs);
            }
            if (!MyBeforeResizeArgs.Ignore)
            {
                if (MySLControl.ResizeHorizontally)
                {
                    // Left is set from the proposal before the size limits are applied, so a
                    // clamped control keeps its scaled position.
                    MySLControl.Control.Left = (int)MyBeforeResizeArgs.NewLeft;
                    if (MyBeforeResizeArgs.NewWidth > MySLControl.ControlSize.Maximum.Width && MySLControl.ControlSize.Maximum.Width > 0)
                    {
                        MyBeforeResizeArgs.NewWidth = MySLControl.ControlSize.Maximum.Width;
                    }
                    else if (MyBeforeResizeArgs.NewWidth < MySLControl.ControlSize.Minimum.Width && MySLControl.ControlSize.Minimum.Width > 0)
                    {
                        MyBeforeResizeArgs.NewWidth = MySLControl.ControlSize.Minimum.Width;
                    }
                    MySLControl.Control.Width = (int)MyBeforeResizeArgs.NewWidth;
                }
                if (MySLControl.ResizeVertically)
                {
                    MySLControl.Control.Top = (int)MyBeforeResizeArgs.NewTop;
                    if (MyBeforeResizeArgs.NewHeight > MySLControl.ControlSize.Maximum.Height && MySLControl.ControlSize.Maximum.Height > 0)
                    {
                        MyBeforeResizeArgs.NewHeight = MySLControl.ControlSize.Maximum.Height;
                    }
                    else if (MyBeforeResizeArgs.NewHeight < MySLControl.ControlSize.Minimum.Height && MySLControl.ControlSize.Minimum.Height > 0)
                    {
                        MyBeforeResizeArgs.NewHeight = MySLControl.ControlSize.Minimum.Height;
                    }
                    MySLControl.Control.Height = (int)MyBeforeResizeArgs.NewHeight;
                }
                // Forms, user controls, entries with font resizing off and proposals of 0 or less
                // all take the else branch, which sets the recorded LastFontSize again.
                if (MySLControl.ResizeFont && MyBeforeResizeArgs.NewFontSize > 0 && (!(MySLControl.Control is UserControl)) && (!(MySLControl.Control is Form)))
                {
                    // Applying the Font Resizing
                    float MyNewFontSize = 0;
                    // Example: a proposed 15 with a Maximum of 12 gives 12, and a proposed 6 with
                    // a Minimum of 8 gives 8. With both limits at 0 the proposal is used
                    // unchanged.
                    if ((MySLControl.FontSize.Maximum > 0 | MySLControl.FontSize.Minimum > 0) && ((MySLControl.FontSize.Maximum > 0 && MyBeforeResizeArgs.NewFontSize > MySLControl.FontSize.Maximum) | MyBeforeResizeArgs.NewFontSize < MySLControl.FontSize.Minimum))
                    {
                        if (MySLControl.FontSize.Maximum > 0 && MyBeforeResizeArgs.NewFontSize > MySLControl.FontSize.Maximum)
                        {
                            MyNewFontSize = MySLControl.FontSize.Maximum;
                        }
                        else if (MyBeforeResizeArgs.NewFontSize < MySLControl.FontSize.Minimum)
                        {
                            MyNewFontSize = MySLControl.FontSize.Minimum;
                        }
                    }
                    else
                    {
                        MyNewFontSize = (float)MyBeforeResizeArgs.NewFontSize;
                    }
                    // A control with a font data path gets the size written there rather than a
                    // new Font object.
                    if (MySLControl.HasFontDataProperty)
                    {
                        MySLControl.SizeInPointsProperty.SetValue(MySLControl.FontDataProperty, MyNewFontSize);
                    }
                    else
                    {
                        MySLControl.Control.Font = new Font(MySLControl.Control.Font.FontFamily, MyNewFontSize, MySLControl.Control.Font.Style);
                    }
                }
                else
                {
                    MySLControl.Control.Font = new Font(MySLControl.Control.Font.FontFamily, MySLControl.LastFontSize, MySLControl.Control.Font.Style);
                }

                if (MySLControl.ResizeImage)
                {
                    if (MySLControl.ImageProperty != null)
                    {
                        if (MySLControl.Image != null)
                        {
                            // A scaled width or height of 0 produces no bitmap, and the control
                            // keeps the image it already shows.
                            if (MyBeforeResizeArgs.NewImageSize.Width != 0)
                            {
                                if (MyBeforeResizeArgs.NewImageSize.Height != 0)
                                {
                                    Bitmap NewBMP = new System.Drawing.Bitmap(MyBeforeResizeArgs.NewImageSize.Width, MyBeforeResizeArgs.NewImageSize.Height);
                                    Graphics graph = Graphics.FromImage(NewBMP);
                                    graph.DrawImage(MySLControl.Image, new Rectangle(System.Drawing.Point.Empty, MyBeforeResizeArgs.NewImageSize), 0, 0, MySLControl.Image.Width, MySLControl.Image.Height, GraphicsUnit.Pixel);
                                    MySLControl.ImageProperty.SetValue(MySLControl.Control, NewBMP);
                                    graph.Dispose();
                                    // The bitmap of the resize before is shown no more. The
                                    // control's own first image is the program's and stays.
                                    if (MySLControl.LastImage != null)
                                    {
                                        MySLControl.LastImage.Dispose();
                                    }
                                    MySLControl.LastImage = NewBMP;
                                }
                            }
                        }
                    }
                }

                // Each listed property is resized by its own item with the same scales as the
                // control; items with a blank property string are skipped.
                foreach (SLPropertyItem theSLPropertyItem in MySLControl.Properties)
                {
                    if (theSLPropertyItem.Property.Trim() != string.Empty)
                    {
                        if (MySLControl.ScaleSource == ScaleSource.MainContainer)
                        {
                            theSLPropertyItem.Resize(XScale, YScale, FontScale);
                        }
                        else
                        {
                            theSLPropertyItem.Resize(MySLControl.XScale, MySLControl.YScale, MySLControl.FontScale);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots what the control shows after registration or after a resize.
        /// CheckChangedValues compares against these values to tell changes made elsewhere from
        /// this component's own.
        /// </summary>
        internal void RecordLastValues(SLControl MySLControl)
        {
            if (MySLControl.Control == null || PMainContainer == null)
            {
                return;
            }
            MySLControl.LastHeight = MySLControl.Control.Height;
            MySLControl.LastWidth = MySLControl.Control.Width;
            MySLControl.LastLeft = MySLControl.Control.Left;
            MySLControl.LastTop = MySLControl.Control.Top;
            // The font size is read from the same place ResizeSingleControl writes it, the font
            // data path when one was found.
            if (MySLControl.HasFontDataProperty)
            {
                MySLControl.LastFontSize = Convert.ToSingle(MySLControl.SizeInPointsProperty.GetValue(MySLControl.FontDataProperty));
            }
            else
            {
                MySLControl.LastFontSize = MySLControl.Control.Font.Size;
            }
            foreach (SLPropertyItem MySLPropertyItem in MySLControl.Properties)
            {
                if (MySLPropertyItem.Property.Trim() != string.Empty)
                {
                    MySLPropertyItem.RecordLastValue();
                }
            }
        }

        /// <summary>
        /// Looks up Appearance, then its FontData, then that object's SizeInPoints through
        /// TypeDescriptor, and keeps the font data object and descriptor for later reads and
        /// writes. FontDataPropertyChecked is set whether or not the path exists, so the lookup
        /// runs once per entry.
        /// </summary>
        private void CheckFontDataProperty(SLControl MySLControl)
        {
            PropertyDescriptor myAppearanceProperty;
            myAppearanceProperty = TypeDescriptor.GetProperties(MySLControl.Control)["Appearance"];
            if ((myAppearanceProperty != null))
            {
                object TheAppearance = myAppearanceProperty.GetValue(MySLControl.Control);
                PropertyDescriptor myFontDataProperty;
                myFontDataProperty = TypeDescriptor.GetProperties(TheAppearance)["FontData"];
                if ((myFontDataProperty != null))
                {
                    object TheFontData = myFontDataProperty.GetValue(TheAppearance);
                    PropertyDescriptor mySizeInPointsProperty;
                    mySizeInPointsProperty = TypeDescriptor.GetProperties(TheFontData)["SizeInPoints"];
                    if ((mySizeInPointsProperty != null))
                    {
                        MySLControl.HasFontDataProperty = true;
                        MySLControl.FontDataProperty = TheFontData;
                        MySLControl.SizeInPointsProperty = mySizeInPointsProperty;
                    }
                }
            }
            MySLControl.FontDataPropertyChecked = true;
        }

        /// <summary>
        /// Divides the current client size by the start size on each axis. The font follows the
        /// smaller ratio, so text grows only as far as the tighter axis allows. Example: 800 × 450
        /// against 400 × 300 gives 2 and 1.5, so FontScale is 1.5.
        /// </summary>
        private void CalculateScales()
        {
            XScale = PMainContainer.ClientSize.Width / (double)PMainContainerStartSize.Width;
            YScale = PMainContainer.ClientSize.Height / (double)PMainContainerStartSize.Height;
            if (XScale > YScale)
            {
                FontScale = YScale;
            }
            else
            {
                FontScale = XScale;
            }
        }
        #endregion

        #region Extended Properties
        /// <summary>
        /// At run time, outside BeginInit and EndInit, a property item added to an entry is
        /// initialised and given its base value at once. It uses the last scales of its parent
        /// entry's source, so the next resize scales it like the rest of that control.
        /// </summary>
        private void Properties_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (Initializing || DesignMode)
            {
                return;
            }
            if (e.Action == CollectionChangeAction.Add)
            {
                SLPropertyItem MySLPropertyItem = (SLPropertyItem)e.Element;
                MySLPropertyItem.InitializeItem();
                if (MySLPropertyItem.Parent.ScaleSource == ScaleSource.MainContainer)
                {
                    MySLPropertyItem.CheckChangedValue(LastXScale, LastYScale, LastFontScale);
                }
                else
                {
                    MySLPropertyItem.CheckChangedValue(MySLPropertyItem.Parent.LastXScale, MySLPropertyItem.Parent.LastYScale, MySLPropertyItem.Parent.LastFontScale);
                }
            }
        }
        #endregion
    }
}
