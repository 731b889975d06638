/*
 * Dialog that lists the distinct group values found in the first table of a urllist and, on OK,
 * writes a new name into the "group" column of every matching row. The rows are changed in place
 * in the DataSet passed in, so the caller sees the rename through its own reference; nothing is
 * saved here. Cancel leaves the rows untouched because only buttonOK_Click writes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SiteMonitorE.Common;

namespace SiteMonitorE
{
    /// <summary>
    /// Renames a group on every row of the site list.
    /// </summary>
    public class EditGroup : System.Windows.Forms.Form
    {
        private urllist urlDS;

        public EditGroup(urllist urlDS)
        {
            InitializeComponent();
            this.urlDS = urlDS;
            // Items.Contains keeps one entry per distinct string, so three rows in "Web" yield a
            // single item; the order follows first appearance.
            foreach (DataRow dr in urlDS.Tables[0].Rows)
            {
                string group = Utilities._readStringDR(dr, "group");
                if (!this.comboBoxGroup.Items.Contains(group))
                    this.comboBoxGroup.Items.Add(group);
            }
            // With no rows the list stays empty and nothing is selected, so OK will only show the
            // warning.
            if (this.comboBoxGroup.Items.Count > 0)
                this.comboBoxGroup.SelectedIndex = 0;
        }

        public static DialogResult ShowEditGroup(ref urllist urlDS)
        {
            using (EditGroup f = new EditGroup(urlDS))
            {
                return f.ShowDialog();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string group = this.comboBoxGroup.SelectedItem as string;
            // SelectedItem is null when nothing is selected; a name of only spaces is refused
            // because Trim would leave it empty.
            if (group == null || string.IsNullOrWhiteSpace(this.textBoxNewName.Text))
            {
                MessageBox.Show(this, "Please choose a group and enter its new name.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            foreach (DataRow dr in urlDS.Tables[0].Rows)
            {
                // The match is exact and case-sensitive, so "web" and "Web" are separate groups;
                // renaming to an existing name merges the two.
                if (Utilities._readStringDR(dr, "group") == group)
                    dr["group"] = this.textBoxNewName.Text.Trim();
            }
            // buttonOK has no DialogResult of its own, so only this line ends ShowDialog with OK,
            // and the early return above keeps the dialog open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.ComboBox comboBoxGroup;
        private System.Windows.Forms.Label labelNewName;
        private System.Windows.Forms.TextBox textBoxNewName;
        private System.Windows.Forms.Button buttonOK;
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
            this.labelGroup = new System.Windows.Forms.Label();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.labelNewName = new System.Windows.Forms.Label();
            this.textBoxNewName = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelGroup
            // 
            this.labelGroup.Location = new System.Drawing.Point(12, 15);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.AutoSize = true;
            this.labelGroup.TabIndex = 0;
            this.labelGroup.Text = "Group:";
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.Location = new System.Drawing.Point(90, 12);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(252, 21);
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroup.TabIndex = 1;
            // 
            // labelNewName
            // 
            this.labelNewName.Location = new System.Drawing.Point(12, 42);
            this.labelNewName.Name = "labelNewName";
            this.labelNewName.AutoSize = true;
            this.labelNewName.TabIndex = 2;
            this.labelNewName.Text = "New Name:";
            // 
            // textBoxNewName
            // 
            this.textBoxNewName.Location = new System.Drawing.Point(90, 39);
            this.textBoxNewName.Name = "textBoxNewName";
            this.textBoxNewName.Size = new System.Drawing.Size(252, 20);
            this.textBoxNewName.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(186, 76);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(267, 76);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // EditGroup
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(354, 111);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxNewName);
            this.Controls.Add(this.labelNewName);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.labelGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "EditGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rename Groups";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
