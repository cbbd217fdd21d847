/*
 * A fixed, centred dialog that names the product and says this copy is unlicensed. Enter or the Ok
 * button closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
	/// <summary>
	/// About form that the licence check shows at run time when no valid licence is found.
	/// </summary>
	internal class FrmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LblProduct;
		private System.Windows.Forms.Label LblLicense;
		private System.Windows.Forms.Button BtnOk;

		public FrmAbout()
		{
			InitializeComponent();
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.LblProduct = new System.Windows.Forms.Label();
			this.LblLicense = new System.Windows.Forms.Label();
			this.BtnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LblProduct
			// 
			this.LblProduct.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.LblProduct.Location = new System.Drawing.Point(8, 16);
			this.LblProduct.Name = "LblProduct";
			this.LblProduct.Size = new System.Drawing.Size(280, 16);
			this.LblProduct.TabIndex = 0;
			this.LblProduct.Text = "Draterio! SizeLib.Net v3.0";
			// 
			// LblLicense
			// 
			this.LblLicense.Location = new System.Drawing.Point(8, 40);
			this.LblLicense.Name = "LblLicense";
			this.LblLicense.Size = new System.Drawing.Size(280, 16);
			this.LblLicense.TabIndex = 1;
			this.LblLicense.Text = "This copy is not licensed.";
			// 
			// BtnOk
			// 
			this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BtnOk.Location = new System.Drawing.Point(208, 72);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(80, 24);
			this.BtnOk.TabIndex = 2;
			this.BtnOk.Text = "&Ok";
			// 
			// FrmAbout
			// 
			this.AcceptButton = this.BtnOk;
			this.ClientSize = new System.Drawing.Size(296, 104);
			this.Controls.Add(this.LblProduct);
			this.Controls.Add(this.LblLicense);
			this.Controls.Add(this.BtnOk);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About Draterio! SizeLib.Net v3.0";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
