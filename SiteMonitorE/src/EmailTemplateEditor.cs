/*
 * Dialog that loads the notification template through EmailNotificationTemplate, shows its raw
 * subject and body in two boxes, and on Save writes both back as one file in dataPath. The layout
 * written here has to match what the reading class expects. Cancel closes the dialog without
 * touching the file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SiteMonitorE.Common;

namespace SiteMonitorE
{
    /// <summary>
    /// Edits Data/email_template.txt: the subject on the first line, then the body, with the #...# fields
    /// that EmailNotificationTemplate fills.
    /// </summary>
    public class EmailTemplateEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Save combines this folder with EmailNotificationTemplate.FNAME, so the file written is
        /// the one the constructor loaded.
        /// </summary>
        private string dataPath;

        public EmailTemplateEditor(string dataPath)
        {
            InitializeComponent();
            this.dataPath = dataPath;
            // The raw templates are shown, so the #...# fields appear unfilled and can be edited.
            EmailNotificationTemplate emt = new EmailNotificationTemplate(dataPath);
            this.textBoxSubject.Text = emt.RawSubjectTemplate;
            this.textBoxBody.Text = emt.RawTemplate;
        }

        public static DialogResult ShowEmailTemplateEditor(string dataPath)
        {
            using (EmailTemplateEditor f = new EmailTemplateEditor(dataPath))
            {
                return f.ShowDialog();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // the subject must stay on one line: EmailNotificationTemplate reads it with ReadLine
            string subject = this.textBoxSubject.Text.Replace("\r", string.Empty).Replace("\n", " ");
            // WriteAllText replaces the whole file: subject "Site down" and body "At #TIME#" give
            // "Site down", a newline, then "At #TIME#"; a subject typed as "a\r\nb" was flattened
            // above to "a b".
            File.WriteAllText(Path.Combine(dataPath, EmailNotificationTemplate.FNAME), subject + Environment.NewLine + this.textBoxBody.Text);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label labelBody;
        private System.Windows.Forms.TextBox textBoxBody;
        private System.Windows.Forms.Label labelFields;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;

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
            this.labelSubject = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.labelBody = new System.Windows.Forms.Label();
            this.textBoxBody = new System.Windows.Forms.TextBox();
            this.labelFields = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSubject
            // 
            this.labelSubject.Location = new System.Drawing.Point(12, 15);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.AutoSize = true;
            this.labelSubject.TabIndex = 0;
            this.labelSubject.Text = "Subject:";
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Location = new System.Drawing.Point(70, 12);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(502, 20);
            this.textBoxSubject.TabIndex = 1;
            // 
            // labelBody
            // 
            this.labelBody.Location = new System.Drawing.Point(12, 41);
            this.labelBody.Name = "labelBody";
            this.labelBody.AutoSize = true;
            this.labelBody.TabIndex = 2;
            this.labelBody.Text = "Body:";
            // 
            // textBoxBody
            // 
            this.textBoxBody.Location = new System.Drawing.Point(12, 60);
            this.textBoxBody.Name = "textBoxBody";
            this.textBoxBody.Size = new System.Drawing.Size(560, 280);
            this.textBoxBody.Multiline = true;
            this.textBoxBody.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxBody.AcceptsReturn = true;
            this.textBoxBody.TabIndex = 3;
            // 
            // labelFields
            // 
            this.labelFields.Location = new System.Drawing.Point(12, 349);
            this.labelFields.Name = "labelFields";
            this.labelFields.AutoSize = true;
            this.labelFields.TabIndex = 4;
            this.labelFields.Text = "Fields: #TIME# #NAME# #URL# #WCR# #MSG# #GROUP# #EQ#";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(416, 376);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(497, 376);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            // 
            // EmailTemplateEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 411);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.labelFields);
            this.Controls.Add(this.textBoxBody);
            this.Controls.Add(this.labelBody);
            this.Controls.Add(this.textBoxSubject);
            this.Controls.Add(this.labelSubject);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "EmailTemplateEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "E-mail Template";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
