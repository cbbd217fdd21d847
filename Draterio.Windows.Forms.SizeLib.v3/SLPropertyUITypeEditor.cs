/*
 * Edits an SLPropertyItem's property path in a property grid through a drop-down
 * CtlPropertyPicker. EditValue builds the picker from the item's type, its parent's control and
 * its current path. It keeps the editor service in a field so that the picker's OK and Cancel
 * handlers can both close the drop-down.
 */
using System.ComponentModel;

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
			MyEditorService = ((System.Windows.Forms.Design.IWindowsFormsEditorService) (provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))));
		
			SLPropertyItem ThisPropertyItem = (SLPropertyItem) context.Instance;
			
			CtlPropertyPicker MyPropertyPicker = new CtlPropertyPicker(ThisPropertyItem.PropertyType, ThisPropertyItem.Parent.Control, ThisPropertyItem.Property);
			
			MyPropertyPicker.OKClicked	  += new System.EventHandler(this.MyPropertyPicker_OKClicked);
			MyPropertyPicker.CancelClicked += new System.EventHandler(this.MyPropertyPicker_CancelClicked);
			// DropDownControl does not return until CloseDropDown is called, so PropertyPath is
			// read only after either button has closed the picker.
			MyEditorService.DropDownControl(MyPropertyPicker);
			return base.EditValue (context, provider, MyPropertyPicker.PropertyPath);
		}
		// With no context, no picker is shown and the value comes back as it was given.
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
}
