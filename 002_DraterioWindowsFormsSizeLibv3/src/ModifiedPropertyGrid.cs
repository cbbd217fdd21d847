using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.ComponentModel;

namespace Draterio.Windows.Forms.SizeLib.v3
{

	[ToolboxItem(false)]
	internal class ModifiedPropertyGrid : System.Windows.Forms.PropertyGrid
	{
		public ModifiedPropertyGrid() : base()
		{
		}


		/// <summary>
		/// Every tab the grid creates is replaced by the filtering tab, whatever tab type is asked
		/// for.
		/// </summary>
		protected override System.Windows.Forms.Design.PropertyTab CreatePropertyTab(System.Type tabType)
		{
			ModifiedTab myPropertyTab = new ModifiedTab();
			myPropertyTab.MyModifiedPropertyGrid = this;
			return myPropertyTab;
		}
	}


	internal class ModifiedTab : System.Windows.Forms.Design.PropertyTab
	{
		public ModifiedPropertyGrid MyModifiedPropertyGrid = null;

		public ModifiedTab() : base()
		{
		}


		/// <summary>
		/// Lists the browsable properties of the component but hides "Resize", and hides
		/// "Properties" when more than one object is selected.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
		{
			PropertyDescriptorCollection myPropertyDescriptorCollection;
			PropertyDescriptor[] props = new PropertyDescriptor[]	{};

			myPropertyDescriptorCollection = new PropertyDescriptorCollection(props);

			// Properties are read from the component's type, not the instance, and the attributes
			// argument is not used to filter them.
			foreach (PropertyDescriptor myPropertyDescriptor in TypeDescriptor.GetProperties(component.GetType()))
			{
				if (myPropertyDescriptor.Name != "Resize")
				{
					if (!(MyModifiedPropertyGrid.SelectedObjects.Length > 1 && myPropertyDescriptor.Name == "Properties"))
					{
						if (myPropertyDescriptor.IsBrowsable)
						{
							myPropertyDescriptorCollection.Add(myPropertyDescriptor);
						}
					}
				}
			}

			return myPropertyDescriptorCollection;
		}


		public override PropertyDescriptorCollection GetProperties(object component)
		{
			return GetProperties(component, null);
		}


		public override string TabName
		{
			get
			{
				return "Properties";
			}
		}


		public override Bitmap Bitmap
		{
			get 
			{
				// A blank 16 by 16 image is returned for the tab button, as a new bitmap on each
				// call.
				return new Bitmap(16, 16);
			}
		}
	}
}
