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

#region SLFontSizeTypeConverter (Class)

/// <summary>
/// Lets the designer serialize an SLFontSize and shows it in the grid as "minimum;maximum".
/// </summary>
internal class SLFontSizeTypeConverter : ExpandableObjectConverter
{
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
	{

		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			return true;
		}
		return base.CanConvertTo(context, destType);
	}


	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	{
		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			ConstructorInfo ci = typeof(SLFontSize).GetConstructor(Type.EmptyTypes);
			// Uses the parameterless constructor with isComplete false. The serializer then writes
			// the object's remaining public properties as separate assignments after construction.
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
		}
		else if (destType == typeof(string))
		{
			// With a minimum of 8 and a maximum of 12, this gives "8;12".
			return(((SLFontSize) value).Minimum) + ";" + (((SLFontSize) value).Maximum);
		}
		return base.ConvertTo(context, culture, value, destType);
	}
}
#endregion

#region SLControlTypeConverter (Class)

/// <summary>
/// Only supports designer serialization. Other conversions fall to the expandable base converter.
/// </summary>
internal class SLControlTypeConverter : ExpandableObjectConverter
{
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
	{

		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			return true;
		}
		return base.CanConvertTo(context, destType);
	}
	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	{
		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			ConstructorInfo ci = typeof(SLControl).GetConstructor(Type.EmptyTypes);
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
		}
		return base.ConvertTo(context, culture, value, destType);
	}
}
#endregion

#region SLPropertyItemTypeConverter (Class)

internal class SLPropertyItemTypeConverter : ExpandableObjectConverter
{
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
	{

		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			return true;
		}
		return base.CanConvertTo(context, destType);
	}
	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	{
		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			ConstructorInfo ci = typeof(SLPropertyItem).GetConstructor(Type.EmptyTypes);
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
		}
		else if (destType == typeof(string))
		{
			SLPropertyItem PI = (SLPropertyItem) value;
			// A property name that is only whitespace counts as no property and is shown as
			// "[None]".
			if (PI.Property.Trim() == "")
			{
				return "[None]";
			}
			else
			{
				// A chosen property such as Text shows as "[Text]".
				return "[" + PI.Property + "]";
			}
		}
		else
		{
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
#endregion

#region SLSizeSizeTypeConverter (Class)

/// <summary>
/// The string form is empty, so the grid row shows no summary and the values are read by expanding
/// it.
/// </summary>
internal class SLSizeSizeTypeConverter : ExpandableObjectConverter
{
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
	{

		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			return true;
		}
		return base.CanConvertTo(context, destType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	{
		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			ConstructorInfo ci = typeof(SLSizeSize).GetConstructor(Type.EmptyTypes);
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
		}
		else if (destType == typeof(string))
		{
			// The grid shows nothing beside the collapsed entry. Minimum and Maximum appear only
			// when it is expanded.
			return "";
		}
		return base.ConvertTo(context, culture, value, destType);;
	}
}
#endregion

#region SLNumericSizeTypeConverter (Class)

internal class SLNumericSizeTypeConverter : ExpandableObjectConverter
{
	/// <summary>
	/// Despite its name, the parameter is the source type. A string source is accepted here.
	/// </summary>
	public override bool CanConvertFrom(ITypeDescriptorContext context, Type destType)
	{
		if (destType == typeof(string))
		{
			return true;
		}
		return base.CanConvertFrom(context, destType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	{
		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			ConstructorInfo ci = typeof(SLNumericSize).GetConstructor(Type.EmptyTypes);
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
		}
		else if (destType == typeof(string))
		{
			// Shown as "minimum;maximum", for example "0;100".
			return(((SLNumericSize) value).Minimum) + ";" + (((SLNumericSize) value).Maximum);
		}
		return base.ConvertTo(context, culture, value, destType);;
	}
}
#endregion

#region SLPointSizeTypeConverter (Class)

/// <summary>
/// Designer serialization uses the parameterless constructor. The grid summary is left empty, as
/// for SLSizeSize.
/// </summary>
internal class SLPointSizeTypeConverter : ExpandableObjectConverter
{
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
	{

		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			return true;
		}
		return base.CanConvertTo(context, destType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	{
		if (destType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			ConstructorInfo ci = typeof(SLPointSize).GetConstructor(Type.EmptyTypes);
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
		}

		else if (destType == typeof(string))
		{
			return "";
		}
		return base.ConvertTo(context, culture, value, destType);;
	}
}
#endregion

#region ResolutionChangedEventArgs (Class)

/// <summary>
/// Carries the screen size before and after a resolution change. The values are whatever the raiser
/// sets and are not checked here.
/// </summary>
public class ResolutionChangedEventArgs : System.EventArgs
{
	// The variables.
	private int PNewHeight;

	private int PNewWidth;

	private int POldHeight;

	private int POldWidth;

	// The properties
	public int NewHeight
	{
		get
		{
			return PNewHeight;
		}
		set
		{
			PNewHeight = value;
		}
	}

	public int NewWidth
	{
		get
		{
			return PNewWidth;
		}
		set
		{
			PNewWidth = value;
		}
	}

	public int OldWidth
	{
		get
		{
			return POldWidth;
		}
		set
		{
			POldWidth = value;
		}
	}

	public int OldHeight
	{
		get
		{
			return POldHeight;
		}
		set
		{
			POldHeight = value;
		}
	}
}
#endregion

#region SLSizePosComponentDesigner (Class)

/// <summary> This designer is responsible for the deletion of the sizepos values.</summary>
internal class SLSizePosComponentDesigner : System.ComponentModel.Design.ComponentDesigner
{
	///<remarks>Adding a designer verb.</remarks>
	public override System.ComponentModel.Design.DesignerVerbCollection Verbs
	{
		get
		{
			System.ComponentModel.Design.DesignerVerbCollection Verbs = new System.ComponentModel.Design.DesignerVerbCollection();
			Verbs.Add(new System.ComponentModel.Design.DesignerVerb("Clean Stored Form Values", new System.EventHandler(CleanValuesVerbHandler)));
			return Verbs;
		}
	}

	/// <summary>
	/// Deletes stored form size and position files from a folder under the user's application data
	/// folder.
	/// </summary>
	private void CleanValuesVerbHandler(object sender, System.EventArgs e)
	{
		//deletes all the .spr file in the c:\Documents and Settings\USER\Application Data\Draterio!SizePos\ directory.
		try
		{
			// If the folder does not exist nothing is deleted, and success is still reported.
			if (System.IO.Directory.Exists(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString() + @"\Draterio!SizePos\"))
			{
				foreach (string FileName in System.IO.Directory.GetFiles(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString() + @"\Draterio!SizePos\"))
				{
					// Matches ".spr" anywhere in the full path, case-sensitively. Files without it
					// are kept.
					if (FileName.IndexOf(".spr") >-1)
					{
						// A failure on any file stops the loop. Files already deleted stay deleted
						// and the error message is shown.
						System.IO.File.Delete(FileName);
					}
				}
			}
			MessageBox.Show("Clean Succeded!","Success!", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		catch 
		{
			// Every exception type ends up here, and no detail of the cause is shown.
			MessageBox.Show("An error occured while cleaning the values!","Error!",MessageBoxButtons.OK, MessageBoxIcon.Error); 
		}
	}
}
#endregion
} // Draterio.Windows.Forms.SizeLib.v3

#endregion
