/*
 * Builds a user control of four label-and-text-box rows and two image buttons. An SLResizer, held
 * in the components container that Dispose releases, is given this control as its main container
 * and the designed 224x200 size as its start size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draterio.Windows.Forms.SizeLib.v3;

namespace SizeLibNetSample
{
	public class CtlZoom : UserControl
	{
		private Button button3;
		private Button button2;
		internal TextBox TextBox4;
		internal Label Label5;
		internal TextBox TextBox3;
		internal Label Label4;
		internal TextBox TextBox2;
		internal Label Label3;
		internal TextBox TextBox1;
		internal Label Label2;
		private SLResizer slResizer1;
		private System.ComponentModel.IContainer components;

		public CtlZoom()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CtlZoom));
			button3 = new Button();
			button2 = new Button();
			TextBox4 = new TextBox();
			Label5 = new Label();
			TextBox3 = new TextBox();
			Label4 = new Label();
			TextBox2 = new TextBox();
			Label3 = new Label();
			TextBox1 = new TextBox();
			Label2 = new Label();
			slResizer1 = new SLResizer(this.components);
			((System.ComponentModel.ISupportInitialize)slResizer1).BeginInit();
			this.SuspendLayout();
			//
			//button3
			//
			button3.Image = (Image)resources.GetObject("button3.Image");
			button3.ImageAlign = ContentAlignment.MiddleLeft;
			button3.Location = new Point(16, 152);
			button3.Name = "button3";
			button3.Size = new Size(200, 40);
			button3.TabIndex = 68;
			button3.Text = "button3";
			//
			//button2
			//
			button2.Image = (Image)resources.GetObject("button2.Image");
			button2.ImageAlign = ContentAlignment.MiddleLeft;
			button2.Location = new Point(16, 104);
			button2.Name = "button2";
			button2.Size = new Size(200, 40);
			button2.TabIndex = 67;
			button2.Text = "button2";
			//
			//TextBox4
			//
			TextBox4.AutoSize = false;
			TextBox4.Location = new Point(72, 80);
			TextBox4.Name = "TextBox4";
			TextBox4.Size = new Size(136, 20);
			TextBox4.TabIndex = 66;
			TextBox4.Text = "TextBox4";
			//
			//Label5
			//
			Label5.Location = new Point(8, 80);
			Label5.Name = "Label5";
			Label5.Size = new Size(64, 16);
			Label5.TabIndex = 65;
			Label5.Text = "Label5";
			//
			//TextBox3
			//
			TextBox3.AutoSize = false;
			TextBox3.Location = new Point(72, 56);
			TextBox3.Name = "TextBox3";
			TextBox3.Size = new Size(136, 20);
			TextBox3.TabIndex = 64;
			TextBox3.Text = "TextBox3";
			//
			//Label4
			//
			Label4.Location = new Point(8, 56);
			Label4.Name = "Label4";
			Label4.Size = new Size(64, 16);
			Label4.TabIndex = 63;
			Label4.Text = "Label4";
			//
			//TextBox2
			//
			TextBox2.AutoSize = false;
			TextBox2.Location = new Point(72, 32);
			TextBox2.Name = "TextBox2";
			TextBox2.Size = new Size(136, 20);
			TextBox2.TabIndex = 62;
			TextBox2.Text = "TextBox2";
			//
			//Label3
			//
			Label3.Location = new Point(8, 32);
			Label3.Name = "Label3";
			Label3.Size = new Size(64, 16);
			Label3.TabIndex = 61;
			Label3.Text = "Label3";
			//
			//TextBox1
			//
			TextBox1.AutoSize = false;
			TextBox1.Location = new Point(72, 8);
			TextBox1.Name = "TextBox1";
			TextBox1.Size = new Size(136, 20);
			TextBox1.TabIndex = 60;
			TextBox1.Text = "TextBox1";
			//
			//Label2
			//
			Label2.Location = new Point(8, 8);
			Label2.Name = "Label2";
			Label2.Size = new Size(64, 16);
			Label2.TabIndex = 59;
			Label2.Text = "Label2";
			//
			//slResizer1
			//
			slResizer1.MainContainer = this;
			slResizer1.MainContainerStartSize = new Size(224, 200);
			//
			//CtlZoom
			//
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(TextBox4);
			Controls.Add(Label5);
			Controls.Add(TextBox3);
			Controls.Add(Label4);
			Controls.Add(TextBox2);
			Controls.Add(Label3);
			Controls.Add(TextBox1);
			Controls.Add(Label2);
			Name = "CtlZoom";
			Size = new Size(224, 200);
			((System.ComponentModel.ISupportInitialize)slResizer1).EndInit();
			this.ResumeLayout(false);

		}
	}

}
