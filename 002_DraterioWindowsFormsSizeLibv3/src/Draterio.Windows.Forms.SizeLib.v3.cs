using System;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
#region Namespace Draterio.Windows.Forms.SizeLib.v3

namespace Draterio.Windows.Forms.SizeLib.v3
{
#region SLPropertyUITypeEditor (Class)

public class SLPropertyUITypeEditor : System.Drawing.Design.UITypeEditor
{
	private System.Windows.Forms.Design.IWindowsFormsEditorService MyEditorService;

	public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
	{
		return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
	}

	public override bool GetPaintValueSupported (ITypeDescriptorContext context)
	{
		return false;
	}

	public override object EditValue (System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
	{
		if (context != null) 
		{
			// Kept in a field because the OK and Cancel handlers must close the drop-down through
			// this same service.
			MyEditorService = ((System.Windows.Forms.Design.IWindowsFormsEditorService) (provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))));
		
			// The grid must call this editor only on an SLPropertyItem, otherwise this cast
			// throws. Its Parent control and type scope the properties the picker lists.
			SLPropertyItem ThisPropertyItem = (SLPropertyItem) context.Instance;
			
			CtlPropertyPicker MyPropertyPicker = new CtlPropertyPicker(ThisPropertyItem.PropertyType, ThisPropertyItem.Parent.Control, ThisPropertyItem.Property);
			
			MyPropertyPicker.OKClicked	  += new System.EventHandler(this.MyPropertyPicker_OKClicked);
			MyPropertyPicker.CancelClicked += new System.EventHandler(this.MyPropertyPicker_CancelClicked);
			MyEditorService.DropDownControl(MyPropertyPicker);
			// DropDownControl blocks until one of the picker handlers calls CloseDropDown. The
			// picker's PropertyPath is then returned whichever button closed it.
			return base.EditValue (context, provider, MyPropertyPicker.PropertyPath);
		}
		// Without a context there is no item to build the picker from, so the incoming value
		// passes through unchanged.
		return base.EditValue (context, provider, value); 
	}

	private void MyPropertyPicker_OKClicked (object sender, System.EventArgs e)
	{
		MyEditorService.CloseDropDown();
	}

	private void MyPropertyPicker_CancelClicked (object sender, System.EventArgs e)
	{
		MyEditorService.CloseDropDown();
	}

}
#endregion

#region SLResizerComponentDesigner (Class)

internal class SLResizerComponentDesigner : System.ComponentModel.Design.ComponentDesigner
{
	///<remarks>Adding a designer verb.</remarks>
	public override System.ComponentModel.Design.DesignerVerbCollection Verbs
	{
		get
		{
			System.ComponentModel.Design.DesignerVerbCollection Verbs = new System.ComponentModel.Design.DesignerVerbCollection();
			// A new collection is built on every read, so the verb list always holds exactly this
			// one verb.
			Verbs.Add(new System.ComponentModel.Design.DesignerVerb("Resize Wizard", new System.EventHandler(ResizeWizardVerbHandler)));
			return Verbs;
		}
	}

	private void ResizeWizardVerbHandler(object sender, System.EventArgs e)
	//Handles the resizewizard verb that is displayed in the propertygrid.
	{
		SLControls MyControls = new SLControls();
		SLControls TempControls = new SLControls();
		PPageResizeWizard MyResizerWizard = new PPageResizeWizard();
		SLControl MyControl;

		((SLResizer) this.Component).CheckControls(((SLResizer) this.Component).MainContainer);

		TempControls = ((SLResizer) this.Component).Controls;
		

		int t;
		// Each entry is copied, so edits made in the wizard leave the component untouched unless
		// OK is pressed.
		for (t = 0;t<=TempControls.Count-1;t++)
		{
			MyControl = new SLControl();
			MyControl.Control = TempControls[t].Control;
			MyControl.Resize = TempControls[t].Resize;
			MyControl.ResizeFont = TempControls[t].ResizeFont;
			MyControl.ResizeHorizontally = TempControls[t].ResizeHorizontally;
			MyControl.ResizeVertically = TempControls[t].ResizeVertically;
			MyControl.FontSize = TempControls[t].FontSize;
			MyControl.ControlSize = TempControls[t].ControlSize;
			MyControl.ImageSize = TempControls[t].ImageSize;
			MyControl.ResizeImage = TempControls[t].ResizeImage;
			MyControl.ScaleSource = TempControls[t].ScaleSource;

			// Property items get new objects too. Their Parent still points at the source item's
			// parent, because the reference is copied.
			CopyPropertyItems(TempControls[t].Properties, MyControl.Properties);

			MyControls.Add(MyControl);
		}
		//Add all matching controls to the mycontrols-array.
		MyResizerWizard.MyControls = MyControls;
		// Any result other than OK discards the copies and leaves the component unchanged.
		if (MyResizerWizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
			// The new list is assigned through the property descriptor rather than the property
			// itself. That way the designer is notified of the change and the form is marked as
			// modified and reserialized.
			PropertyDescriptor PDescriptor = TypeDescriptor.GetProperties((SLResizer) this.Component)["Controls"];
			if (PDescriptor != null)
			{
				PDescriptor.  SetValue((SLResizer) this.Component, MyResizerWizard.MyControls);
			}
		}
		// A form shown modally is hidden, not disposed, when it closes.
		MyResizerWizard.Dispose();
	}

	/// <summary>
	/// Appends one new item per source item to the destination. An empty source adds nothing.
	/// </summary>
	private void CopyPropertyItems(SLPropertyItemCollection SourceCollection, SLPropertyItemCollection DestinationCollection)
	{
		foreach (SLPropertyItem SourceItem in SourceCollection)
		{
			SLPropertyItem DestinationItem;
			DestinationItem = new SLPropertyItem();
			DestinationItem.Parent = SourceItem.Parent;
			DestinationItem.PropertyType = SourceItem.PropertyType;
			DestinationItem.ScaleType = SourceItem.ScaleType;
			DestinationItem.Property = SourceItem.Property;
			DestinationItem.FontSize = SourceItem.FontSize;
			DestinationItem.ImageSize = SourceItem.ImageSize;
			DestinationItem.NumericSize = SourceItem.NumericSize;
			DestinationItem.PointSize = SourceItem.PointSize;
			DestinationItem.SizeSize = SourceItem.SizeSize;
			DestinationCollection.Add(DestinationItem);
		}
	}
}

#endregion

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

} // Draterio.Windows.Forms.SizeLib.v3

#endregion
