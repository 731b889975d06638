/*
 * Edits one monitor's fields in a modal dialog. ShowAddDialog fills the controls from its ref
 * arguments and shows the form. Only when the dialog ends with OK does it write the edited values
 * back into those same arguments. buttonOK_Click keeps the form open until Name and URL hold text.
 * Cancel or closing the window leaves every argument untouched, and the caller reads the returned
 * DialogResult to decide what to store.
 */
using System;
using System.Windows.Forms;
using SiteMonitorE.Common;

namespace SiteMonitorE
{
    /// <summary>
    /// Adds or edits one monitor: every value of its row in the site list.
    /// </summary>
    public class AddSite : System.Windows.Forms.Form
    {
        public AddSite()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The groups only fill the drop-down list; the field stays editable, so a group name not
        /// in the list can be returned.
        /// </summary>
        public static DialogResult ShowAddDialog(GROUP[] groups, ref string name, ref string url, ref string match, ref int interval, ref string group,
            ref string emailAdd, ref string smsAdd, ref bool email, ref bool sms, ref bool eCred, ref string user, ref string pass,
            ref string scmatch, ref string verb, ref string contentType, ref string headers, ref string sendData, ref bool allowRedirect, Preferences prefs)
        {
            using (AddSite f = new AddSite())
            {
                foreach (GROUP g in groups)
                    f.comboBoxGroup.Items.Add(g.Name);
                // An empty url marks a new monitor and titles the form Add; any URL titles it
                // Edit.
                f.Text = string.IsNullOrEmpty(url) ? "Add Site/Host" : "Edit Site/Host";
                f.textBoxName.Text = name;
                f.textBoxURL.Text = url;
                f.textBoxMatch.Text = match;
                f.textBoxStatusCode.Text = scmatch;
                // The interval is clamped into the control's 1 to 100000 range, because setting
                // Value outside Minimum and Maximum throws. For example, a stored 0 shows as 1 and
                // 250000 shows as 100000.
                f.numericInterval.Value = Math.Max(f.numericInterval.Minimum, Math.Min(f.numericInterval.Maximum, interval));
                f.comboBoxGroup.Text = group;
                f.checkBoxEmail.Checked = email;
                f.textBoxEmailAdd.Text = emailAdd;
                f.checkBoxSMS.Checked = sms;
                f.textBoxSMSAdd.Text = smsAdd;
                f.checkBoxCred.Checked = eCred;
                f.textBoxUser.Text = user;
                f.textBoxPass.Text = pass;
                // Set as text, so a verb not in the drop-down list still shows as typed.
                f.comboBoxVerb.Text = verb;
                f.textBoxContentType.Text = contentType;
                f.textBoxHeaders.Text = headers;
                f.textBoxSendData.Text = sendData;
                f.checkBoxRedirect.Checked = allowRedirect;

                // OK comes only from buttonOK_Click; buttonCancel, Esc or closing the window give
                // Cancel.
                DialogResult res = f.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // Name, URL, codes, group, addresses, verb and content type are trimmed. Match
                    // text, user, password, headers and data keep their spaces, so a trailing
                    // blank in the match text becomes part of the search.
                    name = f.textBoxName.Text.Trim();
                    url = f.textBoxURL.Text.Trim();
                    match = f.textBoxMatch.Text;
                    scmatch = f.textBoxStatusCode.Text.Trim();
                    interval = (int)f.numericInterval.Value;
                    group = f.comboBoxGroup.Text.Trim();
                    email = f.checkBoxEmail.Checked;
                    emailAdd = f.textBoxEmailAdd.Text.Trim();
                    sms = f.checkBoxSMS.Checked;
                    smsAdd = f.textBoxSMSAdd.Text.Trim();
                    eCred = f.checkBoxCred.Checked;
                    user = f.textBoxUser.Text;
                    pass = f.textBoxPass.Text;
                    verb = f.comboBoxVerb.Text.Trim();
                    contentType = f.textBoxContentType.Text.Trim();
                    headers = f.textBoxHeaders.Text;
                    sendData = f.textBoxSendData.Text;
                    allowRedirect = f.checkBoxRedirect.Checked;
                }
                return res;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A whitespace-only Name or URL counts as empty, and the form stays open with no
            // result set so the entry can be corrected.
            if (string.IsNullOrWhiteSpace(this.textBoxName.Text) || string.IsNullOrWhiteSpace(this.textBoxURL.Text))
            {
                MessageBox.Show(this, "Please enter a Name and a URL.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Setting DialogResult to OK is what ShowDialog hands back to ShowAddDialog.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelURL;
        private System.Windows.Forms.TextBox textBoxURL;
        private System.Windows.Forms.Label labelMatch;
        private System.Windows.Forms.TextBox textBoxMatch;
        private System.Windows.Forms.Label labelStatusCode;
        private System.Windows.Forms.TextBox textBoxStatusCode;
        private System.Windows.Forms.Label labelInterval;
        private System.Windows.Forms.NumericUpDown numericInterval;
        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.ComboBox comboBoxGroup;
        private System.Windows.Forms.CheckBox checkBoxEmail;
        private System.Windows.Forms.Label labelEmailAdd;
        private System.Windows.Forms.TextBox textBoxEmailAdd;
        private System.Windows.Forms.CheckBox checkBoxSMS;
        private System.Windows.Forms.Label labelSMSAdd;
        private System.Windows.Forms.TextBox textBoxSMSAdd;
        private System.Windows.Forms.CheckBox checkBoxCred;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label labelPass;
        private System.Windows.Forms.TextBox textBoxPass;
        private System.Windows.Forms.Label labelVerb;
        private System.Windows.Forms.ComboBox comboBoxVerb;
        private System.Windows.Forms.Label labelContentType;
        private System.Windows.Forms.TextBox textBoxContentType;
        private System.Windows.Forms.Label labelHeaders;
        private System.Windows.Forms.TextBox textBoxHeaders;
        private System.Windows.Forms.Label labelSendData;
        private System.Windows.Forms.TextBox textBoxSendData;
        private System.Windows.Forms.CheckBox checkBoxRedirect;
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

        /// <summary>
        /// CancelButton maps Esc to buttonCancel's Cancel result. buttonOK has no DialogResult of
        /// its own, so the validation in buttonOK_Click decides whether OK is returned.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelURL = new System.Windows.Forms.Label();
            this.textBoxURL = new System.Windows.Forms.TextBox();
            this.labelMatch = new System.Windows.Forms.Label();
            this.textBoxMatch = new System.Windows.Forms.TextBox();
            this.labelStatusCode = new System.Windows.Forms.Label();
            this.textBoxStatusCode = new System.Windows.Forms.TextBox();
            this.labelInterval = new System.Windows.Forms.Label();
            this.numericInterval = new System.Windows.Forms.NumericUpDown();
            this.labelGroup = new System.Windows.Forms.Label();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.labelEmailAdd = new System.Windows.Forms.Label();
            this.textBoxEmailAdd = new System.Windows.Forms.TextBox();
            this.checkBoxSMS = new System.Windows.Forms.CheckBox();
            this.labelSMSAdd = new System.Windows.Forms.Label();
            this.textBoxSMSAdd = new System.Windows.Forms.TextBox();
            this.checkBoxCred = new System.Windows.Forms.CheckBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPass = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.labelVerb = new System.Windows.Forms.Label();
            this.comboBoxVerb = new System.Windows.Forms.ComboBox();
            this.labelContentType = new System.Windows.Forms.Label();
            this.textBoxContentType = new System.Windows.Forms.TextBox();
            this.labelHeaders = new System.Windows.Forms.Label();
            this.textBoxHeaders = new System.Windows.Forms.TextBox();
            this.labelSendData = new System.Windows.Forms.Label();
            this.textBoxSendData = new System.Windows.Forms.TextBox();
            this.checkBoxRedirect = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.AutoSize = true;
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(150, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(318, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // labelURL
            // 
            this.labelURL.Location = new System.Drawing.Point(12, 41);
            this.labelURL.Name = "labelURL";
            this.labelURL.AutoSize = true;
            this.labelURL.TabIndex = 2;
            this.labelURL.Text = "URL:";
            // 
            // textBoxURL
            // 
            this.textBoxURL.Location = new System.Drawing.Point(150, 38);
            this.textBoxURL.Name = "textBoxURL";
            this.textBoxURL.Size = new System.Drawing.Size(318, 20);
            this.textBoxURL.TabIndex = 3;
            // 
            // labelMatch
            // 
            this.labelMatch.Location = new System.Drawing.Point(12, 67);
            this.labelMatch.Name = "labelMatch";
            this.labelMatch.AutoSize = true;
            this.labelMatch.TabIndex = 4;
            this.labelMatch.Text = "Text to Match:";
            // 
            // textBoxMatch
            // 
            this.textBoxMatch.Location = new System.Drawing.Point(150, 64);
            this.textBoxMatch.Name = "textBoxMatch";
            this.textBoxMatch.Size = new System.Drawing.Size(318, 20);
            this.textBoxMatch.TabIndex = 5;
            // 
            // labelStatusCode
            // 
            this.labelStatusCode.Location = new System.Drawing.Point(12, 93);
            this.labelStatusCode.Name = "labelStatusCode";
            this.labelStatusCode.AutoSize = true;
            this.labelStatusCode.TabIndex = 6;
            this.labelStatusCode.Text = "Expected Status Code(s):";
            // 
            // textBoxStatusCode
            // 
            this.textBoxStatusCode.Location = new System.Drawing.Point(150, 90);
            this.textBoxStatusCode.Name = "textBoxStatusCode";
            this.textBoxStatusCode.Size = new System.Drawing.Size(318, 20);
            this.textBoxStatusCode.TabIndex = 7;
            // 
            // labelInterval
            // 
            this.labelInterval.Location = new System.Drawing.Point(12, 119);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.AutoSize = true;
            this.labelInterval.TabIndex = 8;
            this.labelInterval.Text = "Check Every (minutes):";
            // 
            // numericInterval
            // 
            this.numericInterval.Location = new System.Drawing.Point(150, 116);
            this.numericInterval.Name = "numericInterval";
            this.numericInterval.Size = new System.Drawing.Size(80, 20);
            this.numericInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericInterval.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericInterval.TabIndex = 9;
            // 
            // labelGroup
            // 
            this.labelGroup.Location = new System.Drawing.Point(12, 145);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.AutoSize = true;
            this.labelGroup.TabIndex = 10;
            this.labelGroup.Text = "Group:";
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.Location = new System.Drawing.Point(150, 142);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(318, 21);
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.TabIndex = 11;
            // 
            // checkBoxEmail
            // 
            this.checkBoxEmail.Location = new System.Drawing.Point(150, 169);
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.AutoSize = true;
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            this.checkBoxEmail.TabIndex = 12;
            this.checkBoxEmail.Text = "Send E-mail";
            // 
            // labelEmailAdd
            // 
            this.labelEmailAdd.Location = new System.Drawing.Point(12, 195);
            this.labelEmailAdd.Name = "labelEmailAdd";
            this.labelEmailAdd.AutoSize = true;
            this.labelEmailAdd.TabIndex = 13;
            this.labelEmailAdd.Text = "Additional E-mails:";
            // 
            // textBoxEmailAdd
            // 
            this.textBoxEmailAdd.Location = new System.Drawing.Point(150, 192);
            this.textBoxEmailAdd.Name = "textBoxEmailAdd";
            this.textBoxEmailAdd.Size = new System.Drawing.Size(318, 20);
            this.textBoxEmailAdd.TabIndex = 14;
            // 
            // checkBoxSMS
            // 
            this.checkBoxSMS.Location = new System.Drawing.Point(150, 218);
            this.checkBoxSMS.Name = "checkBoxSMS";
            this.checkBoxSMS.AutoSize = true;
            this.checkBoxSMS.UseVisualStyleBackColor = true;
            this.checkBoxSMS.TabIndex = 15;
            this.checkBoxSMS.Text = "Send SMS";
            // 
            // labelSMSAdd
            // 
            this.labelSMSAdd.Location = new System.Drawing.Point(12, 244);
            this.labelSMSAdd.Name = "labelSMSAdd";
            this.labelSMSAdd.AutoSize = true;
            this.labelSMSAdd.TabIndex = 16;
            this.labelSMSAdd.Text = "Additional SMS Numbers:";
            // 
            // textBoxSMSAdd
            // 
            this.textBoxSMSAdd.Location = new System.Drawing.Point(150, 241);
            this.textBoxSMSAdd.Name = "textBoxSMSAdd";
            this.textBoxSMSAdd.Size = new System.Drawing.Size(318, 20);
            this.textBoxSMSAdd.TabIndex = 17;
            // 
            // checkBoxCred
            // 
            this.checkBoxCred.Location = new System.Drawing.Point(150, 267);
            this.checkBoxCred.Name = "checkBoxCred";
            this.checkBoxCred.AutoSize = true;
            this.checkBoxCred.UseVisualStyleBackColor = true;
            this.checkBoxCred.TabIndex = 18;
            this.checkBoxCred.Text = "Send Credentials";
            // 
            // labelUser
            // 
            this.labelUser.Location = new System.Drawing.Point(12, 293);
            this.labelUser.Name = "labelUser";
            this.labelUser.AutoSize = true;
            this.labelUser.TabIndex = 19;
            this.labelUser.Text = "User:";
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(150, 290);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(318, 20);
            this.textBoxUser.TabIndex = 20;
            // 
            // labelPass
            // 
            this.labelPass.Location = new System.Drawing.Point(12, 319);
            this.labelPass.Name = "labelPass";
            this.labelPass.AutoSize = true;
            this.labelPass.TabIndex = 21;
            this.labelPass.Text = "Password:";
            // 
            // textBoxPass
            // 
            this.textBoxPass.Location = new System.Drawing.Point(150, 316);
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.Size = new System.Drawing.Size(318, 20);
            this.textBoxPass.UseSystemPasswordChar = true;
            this.textBoxPass.TabIndex = 22;
            // 
            // labelVerb
            // 
            this.labelVerb.Location = new System.Drawing.Point(12, 345);
            this.labelVerb.Name = "labelVerb";
            this.labelVerb.AutoSize = true;
            this.labelVerb.TabIndex = 23;
            this.labelVerb.Text = "Verb:";
            // 
            // comboBoxVerb
            // 
            this.comboBoxVerb.Location = new System.Drawing.Point(150, 342);
            this.comboBoxVerb.Name = "comboBoxVerb";
            this.comboBoxVerb.Size = new System.Drawing.Size(120, 21);
            this.comboBoxVerb.FormattingEnabled = true;
            this.comboBoxVerb.Items.AddRange(new object[] {
            "GET",
            "POST",
            "HEAD",
            "PUT",
            "DELETE",
            "OPTIONS"});
            this.comboBoxVerb.TabIndex = 24;
            // 
            // labelContentType
            // 
            this.labelContentType.Location = new System.Drawing.Point(12, 372);
            this.labelContentType.Name = "labelContentType";
            this.labelContentType.AutoSize = true;
            this.labelContentType.TabIndex = 25;
            this.labelContentType.Text = "Content Type:";
            // 
            // textBoxContentType
            // 
            this.textBoxContentType.Location = new System.Drawing.Point(150, 369);
            this.textBoxContentType.Name = "textBoxContentType";
            this.textBoxContentType.Size = new System.Drawing.Size(318, 20);
            this.textBoxContentType.TabIndex = 26;
            // 
            // labelHeaders
            // 
            this.labelHeaders.Location = new System.Drawing.Point(12, 398);
            this.labelHeaders.Name = "labelHeaders";
            this.labelHeaders.AutoSize = true;
            this.labelHeaders.TabIndex = 27;
            this.labelHeaders.Text = "Headers (Name: value):";
            // 
            // textBoxHeaders
            // 
            this.textBoxHeaders.Location = new System.Drawing.Point(150, 395);
            this.textBoxHeaders.Name = "textBoxHeaders";
            this.textBoxHeaders.Size = new System.Drawing.Size(318, 40);
            this.textBoxHeaders.Multiline = true;
            this.textBoxHeaders.AcceptsReturn = true;
            this.textBoxHeaders.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxHeaders.TabIndex = 28;
            // 
            // labelSendData
            // 
            this.labelSendData.Location = new System.Drawing.Point(12, 444);
            this.labelSendData.Name = "labelSendData";
            this.labelSendData.AutoSize = true;
            this.labelSendData.TabIndex = 29;
            this.labelSendData.Text = "Data to Send:";
            // 
            // textBoxSendData
            // 
            this.textBoxSendData.Location = new System.Drawing.Point(150, 441);
            this.textBoxSendData.Name = "textBoxSendData";
            this.textBoxSendData.Size = new System.Drawing.Size(318, 40);
            this.textBoxSendData.Multiline = true;
            this.textBoxSendData.AcceptsReturn = true;
            this.textBoxSendData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxSendData.TabIndex = 30;
            // 
            // checkBoxRedirect
            // 
            this.checkBoxRedirect.Location = new System.Drawing.Point(150, 487);
            this.checkBoxRedirect.Name = "checkBoxRedirect";
            this.checkBoxRedirect.AutoSize = true;
            this.checkBoxRedirect.UseVisualStyleBackColor = true;
            this.checkBoxRedirect.TabIndex = 31;
            this.checkBoxRedirect.Text = "Allow Redirect";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(312, 513);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.TabIndex = 32;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(393, 513);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.TabIndex = 33;
            this.buttonCancel.Text = "Cancel";
            // 
            // AddSite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(480, 548);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxRedirect);
            this.Controls.Add(this.textBoxSendData);
            this.Controls.Add(this.labelSendData);
            this.Controls.Add(this.textBoxHeaders);
            this.Controls.Add(this.labelHeaders);
            this.Controls.Add(this.textBoxContentType);
            this.Controls.Add(this.labelContentType);
            this.Controls.Add(this.comboBoxVerb);
            this.Controls.Add(this.labelVerb);
            this.Controls.Add(this.textBoxPass);
            this.Controls.Add(this.labelPass);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.checkBoxCred);
            this.Controls.Add(this.textBoxSMSAdd);
            this.Controls.Add(this.labelSMSAdd);
            this.Controls.Add(this.checkBoxSMS);
            this.Controls.Add(this.textBoxEmailAdd);
            this.Controls.Add(this.labelEmailAdd);
            this.Controls.Add(this.checkBoxEmail);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.labelGroup);
            this.Controls.Add(this.numericInterval);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.textBoxStatusCode);
            this.Controls.Add(this.labelStatusCode);
            this.Controls.Add(this.textBoxMatch);
            this.Controls.Add(this.labelMatch);
            this.Controls.Add(this.textBoxURL);
            this.Controls.Add(this.labelURL);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AddSite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Site/Host";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
