/*
 * Builds a property grid in which every requested tab, whatever type is asked for, is a
 * ModifiedTab. Each tab holds a reference back to this grid so it can read the grid's current
 * selection.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	[ToolboxItem(false)]
	internal class ModifiedPropertyGrid:PropertyGrid
	{
		public ModifiedPropertyGrid()
		{
		}

		protected override System.Windows.Forms.Design.PropertyTab CreatePropertyTab(Type tabType) 
		{
			ModifiedTab TheTab = new ModifiedTab();
			TheTab.MyModifiedPropertyGrid = this;

			return TheTab;
		}

	}
}
