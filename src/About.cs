/*
 * Shows a fixed-size About dialog centred on its parent; the constructor builds the controls
 * first, then fills the label with the application's product name and version.
 */
using System;
using System.Windows.Forms;

namespace HyperVFileMgr
{
	/// <summary>
	/// About dialog: the product name and version, and an OK button that closes it.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Button uiOK;

		public About()
		{
			InitializeComponent();
			lblProduct.Text = System.Windows.Forms.Application.ProductName + " " + System.Windows.Forms.Application.ProductVersion;
		}

		private void InitializeComponent()
		{
			this.lblProduct = new System.Windows.Forms.Label();
			this.uiOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.AutoSize = true;
			this.lblProduct.Location = new System.Drawing.Point(12, 15);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.TabIndex = 0;
			// 
			// uiOK
			// 
			this.uiOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uiOK.Location = new System.Drawing.Point(157, 45);
			this.uiOK.Name = "uiOK";
			this.uiOK.Size = new System.Drawing.Size(75, 23);
			this.uiOK.TabIndex = 1;
			this.uiOK.Text = "OK";
			this.uiOK.UseVisualStyleBackColor = true;
			// 
			// About
			// 
			this.AcceptButton = this.uiOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(244, 80);
			this.Controls.Add(this.uiOK);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
