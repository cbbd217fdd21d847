/*
 * MainContainerStartSize equals the initial ClientSize of 424 by 230, which the resizer takes as
 * its starting size. Each property item reaches one column's Width by a path that indexes Columns,
 * from 0 to 2.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draterio.Windows.Forms.SizeLib.v3;

namespace SizeLibNetSample
{
	/// <summary>
	/// The resizer's entry for the grid holds one Numeric property item per column, so the column
	/// widths scale with the form's width.
	/// </summary>
	public class Form4 : Form
	{
		internal DataGridView DataGridView1;
		internal DataGridViewTextBoxColumn Column1;
		internal DataGridViewTextBoxColumn Column2;
		internal DataGridViewTextBoxColumn Column3;
		private SLResizer slResizer1;
		private System.ComponentModel.IContainer components;

		public Form4()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			SLControl sLControl1 = new SLControl();
			SLPropertyItem sLPropertyItem1 = new SLPropertyItem();
			SLPropertyItem sLPropertyItem2 = new SLPropertyItem();
			SLPropertyItem sLPropertyItem3 = new SLPropertyItem();
			DataGridView1 = new DataGridView();
			Column1 = new DataGridViewTextBoxColumn();
			Column2 = new DataGridViewTextBoxColumn();
			Column3 = new DataGridViewTextBoxColumn();
			slResizer1 = new SLResizer(this.components);
			((System.ComponentModel.ISupportInitialize)DataGridView1).BeginInit();
			((System.ComponentModel.ISupportInitialize)slResizer1).BeginInit();
			this.SuspendLayout();
			//
			//DataGridView1
			//
			DataGridView1.AllowUserToAddRows = false;
			DataGridView1.Columns.AddRange(new DataGridViewColumn[] {Column1, Column2, Column3});
			DataGridView1.Location = new Point(8, 8);
			DataGridView1.Name = "DataGridView1";
			DataGridView1.RowHeadersVisible = false;
			DataGridView1.Size = new Size(408, 214);
			DataGridView1.TabIndex = 0;
			DataGridView1.Rows.Add("Norway", "Oslo", "5.4");
			DataGridView1.Rows.Add("Portugal", "Lisbon", "10.3");
			DataGridView1.Rows.Add("Turkey", "Ankara", "85.3");
			//
			//Column1
			//
			Column1.HeaderText = "Country";
			Column1.Name = "Column1";
			Column1.Width = 160;
			//
			//Column2
			//
			Column2.HeaderText = "Capital";
			Column2.Name = "Column2";
			Column2.Width = 136;
			//
			//Column3
			//
			Column3.HeaderText = "Population (m)";
			Column3.Name = "Column3";
			Column3.Width = 96;
			//
			//slResizer1
			//
			sLPropertyItem1.Property = "Columns.DataGridViewTextBoxColumn[0].Width";
			sLPropertyItem1.PropertyType = PropertyType.Numeric;
			sLPropertyItem1.ScaleType = ScaleType.XScale;
			sLPropertyItem2.Property = "Columns.DataGridViewTextBoxColumn[1].Width";
			sLPropertyItem2.PropertyType = PropertyType.Numeric;
			sLPropertyItem2.ScaleType = ScaleType.XScale;
			sLPropertyItem3.Property = "Columns.DataGridViewTextBoxColumn[2].Width";
			sLPropertyItem3.PropertyType = PropertyType.Numeric;
			sLPropertyItem3.ScaleType = ScaleType.XScale;
			sLControl1.Control = DataGridView1;
			sLControl1.Properties.Add(sLPropertyItem1);
			sLControl1.Properties.Add(sLPropertyItem2);
			sLControl1.Properties.Add(sLPropertyItem3);
			slResizer1.Controls.Add(sLControl1);
			slResizer1.MainContainer = this;
			slResizer1.MainContainerStartSize = new Size(424, 230);
			//
			//Form4
			//
			ClientSize = new Size(424, 230);
			Controls.Add(DataGridView1);
			Name = "Form4";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Resize Grid Columns";
			((System.ComponentModel.ISupportInitialize)DataGridView1).EndInit();
			((System.ComponentModel.ISupportInitialize)slResizer1).EndInit();
			this.ResumeLayout(false);

		}

	}

}
