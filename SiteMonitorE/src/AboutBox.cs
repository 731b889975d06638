/*
 * Shows a fixed dialog naming the product, with its version read from Utilities.Version.
 */
using System;
using System.Windows.Forms;
using SiteMonitorE.Common;

namespace SiteMonitorE
{
    /// <summary>
    /// The product, its version and copyright.
    /// </summary>
    public class AboutBox : System.Windows.Forms.Form
    {
        public AboutBox()
        {
            InitializeComponent();
            // F2 with the invariant culture always gives two decimals and a dot separator,
            // whatever the user's locale; for example, 1.5 shows as "Version 1.50".
            this.labelVersion.Text = "Version " + Utilities.Version.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Button buttonOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// buttonOK is both the accept and the cancel button and carries DialogResult.OK, so Enter,
        /// Esc and the button each close the box the same way.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProduct
            // 
            this.labelProduct.Location = new System.Drawing.Point(12, 15);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.AutoSize = true;
            this.labelProduct.TabIndex = 0;
            this.labelProduct.Text = "SiteMonitor Enterprise";
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(12, 38);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.AutoSize = true;
            this.labelVersion.TabIndex = 1;
            this.labelVersion.Text = "Version";
            // 
            // labelCopyright
            // 
            this.labelCopyright.Location = new System.Drawing.Point(12, 61);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.TabIndex = 2;
            this.labelCopyright.Text = "Copyright  2012";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(217, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(304, 131);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AboutBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About SiteMonitor Enterprise";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
