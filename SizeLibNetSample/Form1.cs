/*
 * Runs the sample's main window: a fixed dialog-style form with a banner picture and five buttons.
 * Main starts the message loop on it. Four buttons each open one sample form modally and dispose
 * it once it closes, and the fifth closes this window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SizeLibNetSample
{
	public class Form1 : Form
	{
		internal Button Button5;
		internal Button Button4;
		internal Button Button3;
		internal Button Button2;
		internal Button Button1;
		internal PictureBox PictureBox1;

		public Form1()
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

		// Required by the Windows Form Designer
		private System.ComponentModel.Container components;
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			Button5 = new Button();
			Button4 = new Button();
			Button3 = new Button();
			Button2 = new Button();
			Button1 = new Button();
			PictureBox1 = new PictureBox();
			((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
			this.SuspendLayout();
			//
			//Button5
			//
			Button5.Location = new Point(16, 152);
			Button5.Name = "Button5";
			Button5.Size = new Size(136, 24);
			Button5.TabIndex = 11;
			Button5.Text = "Resize Grid Columns";
			Button5.Click += new EventHandler(Button5_Click);
			//
			//Button4
			//
			Button4.Location = new Point(160, 120);
			Button4.Name = "Button4";
			Button4.Size = new Size(136, 24);
			Button4.TabIndex = 10;
			Button4.Text = "Zoom Sample";
			Button4.Click += new EventHandler(Button4_Click);
			//
			//Button3
			//
			Button3.Location = new Point(160, 192);
			Button3.Name = "Button3";
			Button3.Size = new Size(136, 24);
			Button3.TabIndex = 9;
			Button3.Text = "Exit";
			Button3.Click += new EventHandler(Button3_Click);
			//
			//Button2
			//
			Button2.Location = new Point(160, 152);
			Button2.Name = "Button2";
			Button2.Size = new Size(136, 24);
			Button2.TabIndex = 8;
			Button2.Text = "Simple SizePos";
			Button2.Click += new EventHandler(Button2_Click);
			//
			//Button1
			//
			Button1.Location = new Point(16, 120);
			Button1.Name = "Button1";
			Button1.Size = new Size(136, 24);
			Button1.TabIndex = 7;
			Button1.Text = "Simple Resizer";
			Button1.Click += new EventHandler(Button1_Click);
			//
			//PictureBox1
			//
			PictureBox1.Image = (Image)resources.GetObject("PictureBox1.Image");
			PictureBox1.Location = new Point(0, 0);
			PictureBox1.Name = "PictureBox1";
			PictureBox1.Size = new Size(308, 108);
			PictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			PictureBox1.TabIndex = 6;
			PictureBox1.TabStop = false;
			//
			//Form1
			//
			AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.White;
			ClientSize = new Size(312, 222);
			Controls.Add(Button5);
			Controls.Add(Button4);
			Controls.Add(Button3);
			Controls.Add(Button2);
			Controls.Add(Button1);
			Controls.Add(PictureBox1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "Form1";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "SizeLib.Net v3.0 C# Sample";
			((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Windows Forms needs the UI thread in a single-threaded apartment, so Main keeps this
		/// attribute.
		/// </summary>
		[STAThread()]
		private static void Main()
		{
			Application.EnableVisualStyles();
			// Run returns once this form closes, which ends the program.
			Application.Run(new Form1());
		}

		/// <summary>
		/// ShowDialog blocks here until the sample window is closed; a closed modal window is
		/// hidden, not disposed, so it is disposed here.
		/// </summary>
		private void Button1_Click(System.Object sender, System.EventArgs e)
		{
			Form2 frm = new Form2();
			frm.ShowDialog();
			frm.Dispose();
		}

		private void Button4_Click(System.Object sender, System.EventArgs e)
		{
			// This handler and the two after it follow the same create, ShowDialog, Dispose
			// sequence as Button1_Click, each with a different sample form.
			Form3 frm = new Form3();
			frm.ShowDialog();
			frm.Dispose();
		}

		private void Button5_Click(System.Object sender, System.EventArgs e)
		{

			Form4 frm = new Form4();
			frm.ShowDialog();
			frm.Dispose();
		}

		private void Button2_Click(System.Object sender, System.EventArgs e)
		{

			Form5 frm = new Form5();
			frm.ShowDialog();
			frm.Dispose();
		}

		private void Button3_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

	}

}
