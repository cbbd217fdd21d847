/*
 * Both components take the form as their MainContainer. The resizer's start size equals the
 * designed ClientSize of 328 by 110. The text boxes have AutoSize off, so that their 20-pixel
 * height can be set rather than fixed by the font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draterio.Windows.Forms.SizeLib.v3;

namespace SizeLibNetSample
{
	/// <summary>
	/// The SizePos component stores the form's bounds and window state when it closes and puts
	/// them back when it opens; on load it also starts the resizer, which scales the fields.
	/// </summary>
	public class Form5 : Form
	{
		internal Label Label1;
		internal Label Label2;
		internal TextBox TextBox1;
		internal Label Label3;
		internal TextBox TextBox2;
		private SLSizePos slSizePos1;
		private SLResizer slResizer1;
		private System.ComponentModel.IContainer components;

		public Form5()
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
			Label1 = new Label();
			Label2 = new Label();
			TextBox1 = new TextBox();
			Label3 = new Label();
			TextBox2 = new TextBox();
			slSizePos1 = new SLSizePos(this.components);
			slResizer1 = new SLResizer(this.components);
			((System.ComponentModel.ISupportInitialize)slResizer1).BeginInit();
			this.SuspendLayout();
			//
			//Label1
			//
			Label1.Location = new Point(8, 8);
			Label1.Name = "Label1";
			Label1.Size = new Size(312, 32);
			Label1.TabIndex = 0;
			Label1.Text = "Move or resize this window, close it and open it again: it comes back where you left it.";
			//
			//Label2
			//
			Label2.Location = new Point(8, 56);
			Label2.Name = "Label2";
			Label2.Size = new Size(64, 16);
			Label2.TabIndex = 1;
			Label2.Text = "Label2";
			//
			//TextBox1
			//
			TextBox1.AutoSize = false;
			TextBox1.Location = new Point(72, 56);
			TextBox1.Name = "TextBox1";
			TextBox1.Size = new Size(136, 20);
			TextBox1.TabIndex = 2;
			TextBox1.Text = "TextBox1";
			//
			//Label3
			//
			Label3.Location = new Point(8, 80);
			Label3.Name = "Label3";
			Label3.Size = new Size(64, 16);
			Label3.TabIndex = 3;
			Label3.Text = "Label3";
			//
			//TextBox2
			//
			TextBox2.AutoSize = false;
			TextBox2.Location = new Point(72, 80);
			TextBox2.Name = "TextBox2";
			TextBox2.Size = new Size(136, 20);
			TextBox2.TabIndex = 4;
			TextBox2.Text = "TextBox2";
			//
			//slSizePos1
			//
			slSizePos1.MainContainer = this;
			//
			//slResizer1
			//
			slResizer1.MainContainer = this;
			slResizer1.MainContainerStartSize = new Size(328, 110);
			//
			//Form5
			//
			ClientSize = new Size(328, 110);
			Controls.Add(TextBox2);
			Controls.Add(Label3);
			Controls.Add(TextBox1);
			Controls.Add(Label2);
			Controls.Add(Label1);
			Name = "Form5";
			Text = "Simple SizePos";
			((System.ComponentModel.ISupportInitialize)slResizer1).EndInit();
			this.ResumeLayout(false);

		}

	}

}
