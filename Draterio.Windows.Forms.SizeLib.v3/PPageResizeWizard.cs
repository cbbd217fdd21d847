/*
 * Shows a fixed dialog where the user moves the controls in MyControls between an excluded list
 * and an included list, setting each SLControl's Resize flag, and edits the selected included
 * entries in a property grid. The form starts almost transparent. On first activation it fills
 * both lists, and a timer fades it in by 0.1 opacity per tick. OK, Cancel and any close request
 * reverse the fade, and the timer sets DialogResult only once opacity reaches zero. MyControls
 * must be assigned before the form is shown.
 */
namespace Draterio.Windows.Forms.SizeLib.v3
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	internal class PPageResizeWizard : System.Windows.Forms.Form
	{
		#region Controls...
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox GBoxBottom;
		private System.Windows.Forms.Label LblTop;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Timer Tmr;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button BtnOk;
		private ModifiedPropertyGrid PGrid;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListBox LstExControls;
		private System.Windows.Forms.ListBox LstInControls;
		private System.Windows.Forms.Button BtnInclude;
		private System.Windows.Forms.Button BtnExclude;
		#endregion

		/// <summary>
		/// Stays true while fading in. Every OK, Cancel or close path clears it, so later ticks
		/// lower the opacity.
		/// </summary>
		private bool OpeningForm = true;
		/// <summary>
		/// Chooses which DialogResult the timer sets once the fade-out reaches zero.
		/// </summary>
		private bool ClickOk = false;
		internal SLControls MyControls;

		public PPageResizeWizard()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PPageResizeWizard));
			this.panel1 = new System.Windows.Forms.Panel();
			this.LblTop = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.GBoxBottom = new System.Windows.Forms.GroupBox();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.Tmr = new System.Windows.Forms.Timer(this.components);
			this.PGrid = new Draterio.Windows.Forms.SizeLib.v3.ModifiedPropertyGrid();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.LstInControls = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LstExControls = new System.Windows.Forms.ListBox();
			this.BtnExclude = new System.Windows.Forms.Button();
			this.BtnInclude = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.LblTop);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(506, 80);
			this.panel1.TabIndex = 0;
			// 
			// LblTop
			// 
			this.LblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.LblTop.Location = new System.Drawing.Point(8, 16);
			this.LblTop.Name = "LblTop";
			this.LblTop.Size = new System.Drawing.Size(432, 45);
			this.LblTop.TabIndex = 0;
			this.LblTop.Text = "Resize Wizard helps you to customize the resize process...You can exclude or inclu" +
				"de controls into the resizing process and also do additonal customization on in" +
				"cluded controls...";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.pictureBox1.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(440, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// GBoxBottom
			// 
			this.GBoxBottom.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.GBoxBottom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.GBoxBottom.Location = new System.Drawing.Point(8, 410);
			this.GBoxBottom.Name = "GBoxBottom";
			this.GBoxBottom.Size = new System.Drawing.Size(490, 8);
			this.GBoxBottom.TabIndex = 4;
			this.GBoxBottom.TabStop = false;
			// 
			// BtnCancel
			// 
			this.BtnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BtnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.BtnCancel.Location = new System.Drawing.Point(418, 426);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(80, 24);
			this.BtnCancel.TabIndex = 1;
			this.BtnCancel.Text = "&Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.BtnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BtnOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.BtnOk.Location = new System.Drawing.Point(328, 426);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 24);
			this.BtnOk.TabIndex = 5;
			this.BtnOk.Text = "&Ok";
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// Tmr
			// 
			this.Tmr.Interval = 5;
			this.Tmr.Tick += new System.EventHandler(this.Tmr_Tick);
			// 
			// PGrid
			// 
			this.PGrid.CommandsVisibleIfAvailable = true;
			this.PGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.PGrid.LargeButtons = false;
			this.PGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.PGrid.Location = new System.Drawing.Point(272, 248);
			this.PGrid.Name = "PGrid";
			this.PGrid.Size = new System.Drawing.Size(224, 160);
			this.PGrid.TabIndex = 6;
			this.PGrid.Text = "PropertyGrid";
			this.PGrid.ToolbarVisible = false;
			this.PGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.label3.Location = new System.Drawing.Point(272, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TabIndex = 15;
			this.label3.Text = "Included Controls";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.TabIndex = 14;
			this.label2.Text = "Excluded Controls";
			// 
			// LstInControls
			// 
			this.LstInControls.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.LstInControls.Location = new System.Drawing.Point(272, 104);
			this.LstInControls.Name = "LstInControls";
			this.LstInControls.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.LstInControls.Size = new System.Drawing.Size(224, 121);
			this.LstInControls.Sorted = true;
			this.LstInControls.TabIndex = 8;
			this.LstInControls.DoubleClick += new System.EventHandler(this.BtnExclude_Click);
			this.LstInControls.SelectedIndexChanged += new System.EventHandler(this.LstInControls_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.label1.Location = new System.Drawing.Point(272, 232);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 13;
			this.label1.Text = "Properties";
			// 
			// LstExControls
			// 
			this.LstExControls.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.LstExControls.Location = new System.Drawing.Point(8, 104);
			this.LstExControls.Name = "LstExControls";
			this.LstExControls.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.LstExControls.Size = new System.Drawing.Size(224, 303);
			this.LstExControls.Sorted = true;
			this.LstExControls.TabIndex = 7;
			this.LstExControls.DoubleClick += new System.EventHandler(this.BtnInclude_Click);
			// 
			// BtnExclude
			// 
			this.BtnExclude.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.BtnExclude.Location = new System.Drawing.Point(236, 248);
			this.BtnExclude.Name = "BtnExclude";
			this.BtnExclude.Size = new System.Drawing.Size(32, 24);
			this.BtnExclude.TabIndex = 11;
			this.BtnExclude.Text = "<";
			this.BtnExclude.Click += new System.EventHandler(this.BtnExclude_Click);
			// 
			// BtnInclude
			// 
			this.BtnInclude.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.BtnInclude.Location = new System.Drawing.Point(236, 208);
			this.BtnInclude.Name = "BtnInclude";
			this.BtnInclude.Size = new System.Drawing.Size(32, 24);
			this.BtnInclude.TabIndex = 9;
			this.BtnInclude.Text = ">";
			this.BtnInclude.Click += new System.EventHandler(this.BtnInclude_Click);
			// 
			// PPageResizeWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(506, 456);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label3,
																		  this.label2,
																		  this.BtnExclude,
																		  this.BtnInclude,
																		  this.LstInControls,
																		  this.LstExControls,
																		  this.PGrid,
																		  this.BtnOk,
																		  this.GBoxBottom,
																		  this.BtnCancel,
																		  this.panel1,
																		  this.label1});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PPageResizeWizard";
			this.Opacity = 0.01F;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Resize Wizard";
			this.Activated += new System.EventHandler(this.PPageResizeWizard_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PPageResizeWizard_Closing);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events...

		/// <summary>
		/// The timer is stopped on every tick and restarted only while opacity is strictly between
		/// 0 and 1. For example, from 0.01, ten fade-in steps give 1.01, which the form clamps to
		/// 1, and the timer stops.
		/// </summary>
		private void Tmr_Tick(object sender, System.EventArgs e)
		{
			Tmr.Enabled=false;
			if(OpeningForm)
				this.Opacity += 0.1;
			else
				this.Opacity -= 0.1;
			
			if((this.Opacity < 1)&&(this.Opacity > 0))
				Tmr.Enabled=true;
			else
			{
				OpeningForm = false;
				if(this.Opacity==0)
				{
					if(ClickOk)
						this.DialogResult = DialogResult.OK;
					else
						this.DialogResult = DialogResult.Cancel;
				}
			}			
		}

		/// <summary>
		/// Activated can fire again whenever the form regains focus. The OpeningForm check fills
		/// the lists only until the fade-in ends or a fade-out starts.
		/// </summary>
		private void PPageResizeWizard_Activated(object sender, System.EventArgs e)
		{
			if(OpeningForm)
			{
				for(int i=0; i<= MyControls.Count-1; i++)
				{
					if(MyControls[i].Resize)
						LstInControls.Items.Add(MyControls[i].Control.Name);
					else
						LstExControls.Items.Add(MyControls[i].Control.Name);

				}
				Tmr.Enabled=true;
			}
		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			// A click during the fade-in turns it into the fade-out.
			OpeningForm=false;
			ClickOk=false;
			Tmr.Enabled=true;
		}

		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			OpeningForm = false;
			ClickOk = true;
			Tmr.Enabled=true;
		}

		private void PPageResizeWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A close while still visible is cancelled and turned into a fade-out. ClickOk is left
			// unchanged, so the result is Cancel unless OK was clicked. The close that follows at
			// opacity 0 is allowed.
			if(this.Opacity > 0)
			{
				e.Cancel=true;
				OpeningForm=false;
				Tmr.Enabled=true;
			}
		}

		/// <summary>
		/// Selected names are mapped back through FromControlName, so the grid edits the SLControl
		/// objects themselves.
		/// </summary>
		private void LstInControls_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(LstInControls.SelectedItems.Count > 0)
			{
				object[] SelectedControls = new object[LstInControls.SelectedItems.Count];
				for(int i=0; i<= LstInControls.SelectedItems.Count-1; i++)
				{
					SelectedControls[i] = MyControls.FromControlName(LstInControls.SelectedItems[i].ToString());
				}			
				PGrid.SelectedObjects = SelectedControls;
			}
			else
				PGrid.SelectedObject = null;
		}

		private void BtnExclude_Click(object sender, System.EventArgs e)
		{
			// Item 0 is taken each time because removing it shrinks SelectedItems. Excluding also
			// resets the font and direction flags to true.
			while(LstInControls.SelectedItems.Count > 0)
			{
				SLControl MySLControl = MyControls.FromControlName(LstInControls.SelectedItems[0].ToString());
				MySLControl.Resize = false;
				MySLControl.ResizeFont = true;
				MySLControl.ResizeHorizontally = true;
				MySLControl.ResizeVertically = true;
				LstExControls.Items.Add(LstInControls.SelectedItems[0]);
				LstInControls.Items.Remove(LstInControls.SelectedItems[0]);
			}
		}

		private void BtnInclude_Click(object sender, System.EventArgs e)
		{
			// Including sets only Resize, so the other flags keep their values.
			while(LstExControls.SelectedItems.Count > 0)
			{
				SLControl MySLControl = MyControls.FromControlName(LstExControls.SelectedItems[0].ToString());
				MySLControl.Resize = true;
				LstInControls.Items.Add(LstExControls.SelectedItems[0]);
				LstExControls.Items.Remove(LstExControls.SelectedItems[0]);
			}
		}
		#endregion
	}
}
