/*
 * Builds a sample form laid out by the designer method. An SLResizer is given this form as its
 * main container and its 424x230 client size as the start size. One button swaps the positions of
 * two controls inside the group box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draterio.Windows.Forms.SizeLib.v3;

namespace SizeLibNetSample
{
	public class Form2 : Form
	{
		internal Label Label1;
		internal PictureBox PictureBox1;
		internal GroupBox GroupBox1;
		internal Button Button1;
		internal RadioButton RadioButton2;
		internal RadioButton RadioButton1;
		internal CheckBox CheckBox2;
		internal CheckBox CheckBox1;
		internal TextBox TextBox4;
		internal Label Label5;
		internal TextBox TextBox3;
		internal Label Label4;
		internal TextBox TextBox2;
		internal Label Label3;
		internal TextBox TextBox1;
		internal Label Label2;
		private SLResizer slResizer1;
		private Button button2;
		private Button button3;
		private System.ComponentModel.IContainer components;

		public Form2()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form2));
			Label1 = new Label();
			PictureBox1 = new PictureBox();
			GroupBox1 = new GroupBox();
			Button1 = new Button();
			RadioButton2 = new RadioButton();
			RadioButton1 = new RadioButton();
			CheckBox2 = new CheckBox();
			CheckBox1 = new CheckBox();
			TextBox4 = new TextBox();
			Label5 = new Label();
			TextBox3 = new TextBox();
			Label4 = new Label();
			TextBox2 = new TextBox();
			Label3 = new Label();
			TextBox1 = new TextBox();
			Label2 = new Label();
			slResizer1 = new SLResizer(this.components);
			button2 = new Button();
			button3 = new Button();
			GroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)slResizer1).BeginInit();
			this.SuspendLayout();
			//
			//Label1
			//
			Label1.BackColor = Color.White;
			Label1.Location = new Point(8, 11);
			Label1.Name = "Label1";
			Label1.Size = new Size(408, 32);
			Label1.TabIndex = 56;
			Label1.Text = "This page shows you a simple resizing where you just pust resizer control onto a form/user control and run your application without doing any customization...";
			//
			//PictureBox1
			//
			PictureBox1.BackColor = Color.White;
			PictureBox1.BorderStyle = BorderStyle.FixedSingle;
			PictureBox1.Dock = DockStyle.Top;
			PictureBox1.Location = new Point(0, 0);
			PictureBox1.Name = "PictureBox1";
			PictureBox1.Size = new Size(424, 48);
			PictureBox1.TabIndex = 55;
			PictureBox1.TabStop = false;
			//
			//GroupBox1
			//
			GroupBox1.Controls.Add(Button1);
			GroupBox1.Controls.Add(RadioButton2);
			GroupBox1.Controls.Add(RadioButton1);
			GroupBox1.Controls.Add(CheckBox2);
			GroupBox1.Controls.Add(CheckBox1);
			GroupBox1.Location = new Point(8, 163);
			GroupBox1.Name = "GroupBox1";
			GroupBox1.Size = new Size(408, 64);
			GroupBox1.TabIndex = 54;
			GroupBox1.TabStop = false;
			GroupBox1.Text = "GroupBox1";
			//
			//Button1
			//
			Button1.Location = new Point(288, 24);
			Button1.Name = "Button1";
			Button1.Size = new Size(104, 24);
			Button1.TabIndex = 4;
			Button1.Text = "Move Controls";
			Button1.Click += new EventHandler(Button1_Click);
			//
			//RadioButton2
			//
			RadioButton2.Location = new Point(160, 40);
			RadioButton2.Name = "RadioButton2";
			RadioButton2.Size = new Size(96, 16);
			RadioButton2.TabIndex = 3;
			RadioButton2.Text = "RadioButton2";
			//
			//RadioButton1
			//
			RadioButton1.Location = new Point(160, 16);
			RadioButton1.Name = "RadioButton1";
			RadioButton1.Size = new Size(96, 16);
			RadioButton1.TabIndex = 2;
			RadioButton1.Text = "RadioButton1";
			//
			//CheckBox2
			//
			CheckBox2.Location = new Point(8, 40);
			CheckBox2.Name = "CheckBox2";
			CheckBox2.Size = new Size(96, 16);
			CheckBox2.TabIndex = 1;
			CheckBox2.Text = "CheckBox2";
			//
			//CheckBox1
			//
			CheckBox1.Location = new Point(8, 16);
			CheckBox1.Name = "CheckBox1";
			CheckBox1.Size = new Size(96, 16);
			CheckBox1.TabIndex = 0;
			CheckBox1.Text = "CheckBox1";
			//
			//TextBox4
			//
			TextBox4.AutoSize = false;
			TextBox4.Location = new Point(72, 131);
			TextBox4.Name = "TextBox4";
			TextBox4.Size = new Size(136, 20);
			TextBox4.TabIndex = 45;
			TextBox4.Text = "TextBox4";
			//
			//Label5
			//
			Label5.Location = new Point(8, 131);
			Label5.Name = "Label5";
			Label5.Size = new Size(64, 16);
			Label5.TabIndex = 44;
			Label5.Text = "Label5";
			//
			//TextBox3
			//
			TextBox3.AutoSize = false;
			TextBox3.Location = new Point(72, 107);
			TextBox3.Name = "TextBox3";
			TextBox3.Size = new Size(136, 20);
			TextBox3.TabIndex = 43;
			TextBox3.Text = "TextBox3";
			//
			//Label4
			//
			Label4.Location = new Point(8, 107);
			Label4.Name = "Label4";
			Label4.Size = new Size(64, 16);
			Label4.TabIndex = 42;
			Label4.Text = "Label4";
			//
			//TextBox2
			//
			TextBox2.AutoSize = false;
			TextBox2.Location = new Point(72, 83);
			TextBox2.Name = "TextBox2";
			TextBox2.Size = new Size(136, 20);
			TextBox2.TabIndex = 41;
			TextBox2.Text = "TextBox2";
			//
			//Label3
			//
			Label3.Location = new Point(8, 83);
			Label3.Name = "Label3";
			Label3.Size = new Size(64, 16);
			Label3.TabIndex = 40;
			Label3.Text = "Label3";
			//
			//TextBox1
			//
			TextBox1.AutoSize = false;
			TextBox1.Location = new Point(72, 59);
			TextBox1.Name = "TextBox1";
			TextBox1.Size = new Size(136, 20);
			TextBox1.TabIndex = 39;
			TextBox1.Text = "TextBox1";
			//
			//Label2
			//
			Label2.Location = new Point(8, 59);
			Label2.Name = "Label2";
			Label2.Size = new Size(64, 16);
			Label2.TabIndex = 38;
			Label2.Text = "Label2";
			//
			//slResizer1
			//
			slResizer1.MainContainer = this;
			slResizer1.MainContainerStartSize = new Size(424, 230);
			//
			//button2
			//
			button2.Image = (Image)resources.GetObject("button2.Image");
			button2.ImageAlign = ContentAlignment.MiddleLeft;
			button2.Location = new Point(216, 60);
			button2.Name = "button2";
			button2.Size = new Size(200, 40);
			button2.TabIndex = 57;
			button2.Text = "button2";
			//
			//button3
			//
			button3.Image = (Image)resources.GetObject("button3.Image");
			button3.ImageAlign = ContentAlignment.MiddleLeft;
			button3.Location = new Point(216, 110);
			button3.Name = "button3";
			button3.Size = new Size(200, 40);
			button3.TabIndex = 58;
			button3.Text = "button3";
			//
			//Form2
			//
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(424, 230);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(Label1);
			Controls.Add(PictureBox1);
			Controls.Add(GroupBox1);
			Controls.Add(TextBox4);
			Controls.Add(TextBox3);
			Controls.Add(TextBox2);
			Controls.Add(TextBox1);
			Controls.Add(Label5);
			Controls.Add(Label4);
			Controls.Add(Label3);
			Controls.Add(Label2);
			Name = "Form2";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Resizer Sample";
			GroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)slResizer1).EndInit();
			this.ResumeLayout(false);

		}

		// Move CheckBox1 to RadioButton2's position and vice versa.
		private void Button1_Click(System.Object sender, System.EventArgs e)
		{
			// Point is a value type, so p keeps the old coordinates after CheckBox1 moves. Both
			// controls sit in GroupBox1, so the swapped coordinates stay relative to the same
			// parent.
			Point p = CheckBox1.Location;
			CheckBox1.Location = RadioButton2.Location;
			RadioButton2.Location = p;
		}

	}

}
