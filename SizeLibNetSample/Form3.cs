using System;
using System.Drawing;
using System.Windows.Forms;

namespace SizeLibNetSample
{
	/// <summary>
	/// The track bar zooms CtlZoom from 50 to 200 per cent of its designed size, 224 by 200; the
	/// control's own resizer scales its fields.
	/// </summary>
	public class Form3 : Form
	{
		internal TrackBar TrackBar1;
		internal CtlZoom CtlZoom1;
		private System.ComponentModel.IContainer components;

		public Form3()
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
			TrackBar1 = new TrackBar();
			CtlZoom1 = new CtlZoom();
			((System.ComponentModel.ISupportInitialize)TrackBar1).BeginInit();
			this.SuspendLayout();
			//
			//TrackBar1
			//
			TrackBar1.Location = new Point(8, 8);
			TrackBar1.Maximum = 200;
			TrackBar1.Minimum = 50;
			TrackBar1.Name = "TrackBar1";
			TrackBar1.Size = new Size(448, 45);
			TrackBar1.TabIndex = 0;
			TrackBar1.TickFrequency = 10;
			TrackBar1.Value = 100;
			TrackBar1.ValueChanged += new EventHandler(TrackBar1_ValueChanged);
			//
			//CtlZoom1
			//
			CtlZoom1.Location = new Point(8, 56);
			CtlZoom1.Name = "CtlZoom1";
			CtlZoom1.Size = new Size(224, 200);
			CtlZoom1.TabIndex = 1;
			//
			//Form3
			//
			ClientSize = new Size(464, 464);
			Controls.Add(CtlZoom1);
			Controls.Add(TrackBar1);
			Name = "Form3";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Zoom Sample";
			((System.ComponentModel.ISupportInitialize)TrackBar1).EndInit();
			this.ResumeLayout(false);

		}

		// Sets CtlZoom's size to its designed size times the zoom.
		private void TrackBar1_ValueChanged(System.Object sender, System.EventArgs e)
		{
			CtlZoom1.Size = new Size(224 * TrackBar1.Value / 100, 200 * TrackBar1.Value / 100);
		}

	}

}
