/*
 * Gives the SLResizer component a Resize Wizard designer verb. The handler first calls
 * CheckControls on the resizer's main container. It then copies every entry, with its property
 * items, into a fresh collection and hands that copy to the wizard. Only when the wizard closes
 * with OK is the wizard's collection written back, through the Controls property descriptor.
 * Cancel therefore leaves the resizer's own entries as they were.
 */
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
#region SLResizerComponentDesigner (Class)

internal class SLResizerComponentDesigner : System.ComponentModel.Design.ComponentDesigner
{
	///<remarks>Adding a designer verb.</remarks>
	public override System.ComponentModel.Design.DesignerVerbCollection Verbs
	{
		get
		{
			System.ComponentModel.Design.DesignerVerbCollection Verbs = new System.ComponentModel.Design.DesignerVerbCollection();
			Verbs.Add(new System.ComponentModel.Design.DesignerVerb("Resize Wizard", new System.EventHandler(ResizeWizardVerbHandler)));
			return Verbs;
		}
	}

	private void ResizeWizardVerbHandler(object sender, System.EventArgs e)
	//Handles the resizewizard verb that is displayed in the propertygrid.
	{
		SLControls MyControls = new SLControls();
		SLControls ResizerControls;
		PPageResizeWizard MyResizerWizard = new PPageResizeWizard();
		SLControl MyControl;

		((SLResizer) this.Component).CheckControls(((SLResizer) this.Component).MainContainer);

		// This is read after CheckControls, so the copy below sees the entries as that call leaves
		// them.
		ResizerControls = ((SLResizer) this.Component).Controls;
		

		int t;
		// Each entry is copied field by field so that the wizard edits copies, and a cancelled run
		// changes nothing. The Control reference itself is shared, not copied.
		for (t = 0;t<=ResizerControls.Count-1;t++)
		{
			MyControl = new SLControl();
			MyControl.Control = ResizerControls[t].Control;
			MyControl.Resize = ResizerControls[t].Resize;
			MyControl.ResizeFont = ResizerControls[t].ResizeFont;
			MyControl.ResizeHorizontally = ResizerControls[t].ResizeHorizontally;
			MyControl.ResizeVertically = ResizerControls[t].ResizeVertically;
			MyControl.FontSize = ResizerControls[t].FontSize;
			MyControl.ControlSize = ResizerControls[t].ControlSize;
			MyControl.ImageSize = ResizerControls[t].ImageSize;
			MyControl.ResizeImage = ResizerControls[t].ResizeImage;
			MyControl.ScaleSource = ResizerControls[t].ScaleSource;

			// The property items are copied as well. Without this, the wizard could reach the
			// originals through each entry's Properties.
			CopyPropertyItems(ResizerControls[t].Properties, MyControl.Properties);

			MyControls.Add(MyControl);
		}
		//Add all matching controls to the mycontrols-array.
		MyResizerWizard.MyControls = MyControls;
		if (MyResizerWizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
			// Setting the value through the property descriptor, rather than assigning it
			// directly, raises the designer's component-change notifications, so the designer
			// records the new collection.
			PropertyDescriptor PDescriptor = TypeDescriptor.GetProperties(this.Component)["Controls"];
			if (PDescriptor != null)
			{
				PDescriptor.SetValue(this.Component, MyResizerWizard.MyControls);
			}
		}
		// A form shown modally is hidden, not disposed, when it closes.
		MyResizerWizard.Dispose();
	}

	/// <summary>
	/// Each copied item takes the source item's Parent. The copy therefore points at the original
	/// entry, not at the new SLControl it is added to.
	/// </summary>
	private void CopyPropertyItems(SLPropertyItemCollection SourceCollection, SLPropertyItemCollection DestinationCollection)
	{
		foreach (SLPropertyItem SourceItem in SourceCollection)
		{
			SLPropertyItem DestinationItem = new SLPropertyItem();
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

} // Draterio.Windows.Forms.SizeLib.v3

#endregion
