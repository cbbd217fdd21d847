/*
 * Supplies the grid's single tab, named "Properties". It lists the browsable properties of the
 * selected object's runtime type and leaves some out by name. MyModifiedPropertyGrid must be set
 * before any properties are asked for, because the filter reads the grid's selection count.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	internal class ModifiedTab:PropertyTab
	{
		public ModifiedPropertyGrid MyModifiedPropertyGrid;

		public ModifiedTab()
		{
		}

		public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes) 
		{
			PropertyDescriptorCollection allProps = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

			foreach(PropertyDescriptor p in TypeDescriptor.GetProperties(component.GetType()))
			{
				// Resize is always hidden. Properties is hidden only while two or more objects are
				// selected together.
				if (p.Name == "Resize")
				{
					// Skip this Property
				}
				else if ((MyModifiedPropertyGrid.SelectedObjects.Length > 1) && (p.Name == "Properties"))
				{
					// Skip this Property
				}
				else
				{
					if (p.IsBrowsable)
					{
						allProps.Add(p);
					}
				}
			}

			return allProps;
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
				// The tab image is a blank 16x16 bitmap, and a new one is made on every read.
				return new Bitmap (16, 16);
			}
		}
	}
}
