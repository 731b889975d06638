/*
 * A modal dialog that shows one string in a read-only, multi-line text box with both scroll bars
 * and no word wrap; the Close button is also the form's CancelButton, so Esc closes it as well.
 */
using System;
using System.Windows.Forms;

namespace SiteMonitorE
{
    /// <summary>
    /// Shows the content that a monitor's last check returned.
    /// </summary>
    public class ViewContent : System.Windows.Forms.Form
    {
        public ViewContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks until the dialog closes. The using block disposes the form afterwards, because a
        /// form shown with ShowDialog is only hidden when it closes, not disposed.
        /// </summary>
        public static void ShowViewContent(string content)
        {
            using (ViewContent f = new ViewContent())
            {
                f.textBoxContent.Text = content;
                f.ShowDialog();
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxContent;
        private System.Windows.Forms.Button buttonClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxContent = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxContent
            // 
            this.textBoxContent.Location = new System.Drawing.Point(12, 12);
            this.textBoxContent.Name = "textBoxContent";
            this.textBoxContent.Size = new System.Drawing.Size(560, 358);
            this.textBoxContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxContent.Multiline = true;
            this.textBoxContent.ReadOnly = true;
            this.textBoxContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxContent.WordWrap = false;
            this.textBoxContent.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(497, 376);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            // 
            // ViewContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(584, 411);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.textBoxContent);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ViewContent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Last Returned Content";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
