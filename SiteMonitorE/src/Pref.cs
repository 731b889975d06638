/*
 * Shows a modal tabbed dialog that loads a Preferences object into controls and writes the edited
 * values back only when OK is pressed. The constructor copies the preference fields into their
 * controls, clamps numbers and combo indexes into each control's range, and decrypts the three
 * stored passwords. buttonOK_Click does the reverse: it trims most text and re-encrypts the
 * passwords with the same keys. ShowPrefs handles construction, ShowDialog and disposal, and
 * reports whether OK ended the dialog. Cancel, Esc and closing the window leave prefs unchanged,
 * because buttonOK_Click is the only code that writes to it.
 */
using System;
using System.Windows.Forms;
using SiteMonitorE.Common;

namespace SiteMonitorE
{
    /// <summary>
    /// The preferences that the service and the window read. Passwords are stored encrypted the way
    /// their readers decrypt them.
    /// </summary>
    public class Pref : System.Windows.Forms.Form
    {
        /// <summary>
        /// Key for the e-mail password. The constructor's Decrypt call and buttonOK_Click's Encrypt
        /// call must both use this same constant, or a saved password will not come back as the
        /// text that was entered.
        /// </summary>
        private const string EmailKey = "<EMAIL_PASSWORD_KEY>";
        /// <summary>
        /// Key for the SMS password. Like EmailKey, it must be the same on the load path and the
        /// save path.
        /// </summary>
        private const string SmsKey = "SiteMonitoring";

        /// <summary>
        /// The object the constructor reads from and buttonOK_Click writes into. No other member
        /// touches it.
        /// </summary>
        private Preferences prefs;
        /// <summary>
        /// Used only to open the e-mail template editor.
        /// </summary>
        private string dataPath;

        public Pref(Preferences prefs, string dataPath)
        {
            // Must run before the clamping below. It creates the controls and sets the Minimum and
            // Maximum values that Clamp reads.
            InitializeComponent();
            this.prefs = prefs;
            this.dataPath = dataPath;

            this.numericCheckInterval.Value = Clamp(this.numericCheckInterval, prefs.checkInterval);
            this.numericTimeout.Value = Clamp(this.numericTimeout, prefs.timeout);
            this.numericTcpTimeout.Value = Clamp(this.numericTcpTimeout, prefs.tcptimeout);
            this.numericFailureAfter.Value = Clamp(this.numericFailureAfter, prefs.failureAfter);
            this.numericTruncate.Value = Clamp(this.numericTruncate, prefs.truncate);
            this.textBoxLogFolder.Text = prefs.logFolder;
            this.textBoxExec.Text = prefs.exec;
            this.textBoxUiCulture.Text = prefs.uiCulture;
            this.checkBoxIndividualLog.Checked = prefs.individualLog;
            this.checkBoxCsvLogs.Checked = prefs.csvLogs;
            this.checkBoxBeepFailure.Checked = prefs.beepFailure;
            this.checkBoxCheckUpdates.Checked = prefs.checkUpdates;

            // The combo holds three entries, so a stored value outside 0..2 is pulled to the
            // nearest end: -1 becomes 0 and 5 becomes 2. An out-of-range SelectedIndex would
            // throw.
            this.comboBoxEmailPorto.SelectedIndex = Math.Max(0, Math.Min(2, prefs.emailporto));
            this.textBoxSmtpServer.Text = prefs.smtpServer;
            this.textBoxEmailFrom.Text = prefs.emailAddrFrom;
            this.textBoxEmailTo.Text = prefs.emailAddrTo;
            this.textBoxEmailUser.Text = prefs.emailuser;
            // Passwords are decrypted under the culture stored in prefs. buttonOK_Click encrypts
            // under whatever culture the user has just entered, so both paths go through the same
            // culture setting.
            this.textBoxEmailPass.Text = Decrypt(prefs.emailpass, EmailKey, prefs.uiCulture);
            this.checkBoxEmailSsl.Checked = prefs.emailssl;
            this.checkBoxOneFailureEmail.Checked = prefs.oneFailureEmail;
            this.numericOneFailureEmailReset.Value = Clamp(this.numericOneFailureEmailReset, prefs.oneFailureEmailReset);
            this.checkBoxOnReSuccessEmail.Checked = prefs.onReSuccessEmail;

            this.checkBoxSms.Checked = prefs.sms;
            // providers 1 to 4; any other value sends through BudgetSMS
            this.comboBoxSmsProvider.SelectedIndex = prefs.smsProvider >= 1 && prefs.smsProvider <= 4 ? prefs.smsProvider - 1 : 1;
            this.textBoxSmsUser.Text = prefs.smsUser;
            this.textBoxSmsPass.Text = Decrypt(prefs.smsPass, SmsKey, prefs.uiCulture);
            this.textBoxSmsAPIID.Text = prefs.smsAPIID;
            this.textBoxSmsRes1.Text = prefs.smsRes1;
            this.textBoxSmsRes2.Text = prefs.smsRes2;
            this.textBoxSmsTo.Text = prefs.smsTo;
            this.checkBoxOnReSuccessSMS.Checked = prefs.onReSuccessSMS;
            this.checkBoxUseProxyForSMS.Checked = prefs.useProxyForSMS;

            this.checkBoxUseProxy.Checked = prefs.useProxy;
            this.textBoxProxyAddress.Text = prefs.proxyAddress;
            this.textBoxProxyUser.Text = prefs.proxyUser;
            this.textBoxProxyPass.Text = Decrypt(prefs.proxyPass, Strings.encdecdecrypt2, prefs.uiCulture);
            this.textBoxProxyBypass.Text = prefs.proxyBypass;

            this.textBoxCustomHttpHeaders.Text = prefs.customHttpHeaders;
            this.checkBoxSsl3.Checked = prefs.HttpsProtSsl3;
            this.checkBoxTls.Checked = prefs.HttpsProtTls;
            this.checkBoxTls11.Checked = prefs.HttpsProtTls11;
            this.checkBoxTls12.Checked = prefs.HttpsProtTls12;
        }

        /// <summary>
        /// Returns true only when buttonOK_Click set DialogResult.OK. The Cancel button, Esc and
        /// the window's close box all yield a different result.
        /// </summary>
        public static bool ShowPrefs(ref Preferences prefs, string dataPath)
        {
            // ShowDialog does not dispose a modal form, so the using block releases the form and
            // its controls once the dialog returns.
            using (Pref f = new Pref(prefs, dataPath))
            {
                return f.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Setting NumericUpDown.Value outside Minimum..Maximum throws, so the stored int is pulled
        /// into range first. For example, a checkInterval of 0 against the minimum of 1 shows as 1,
        /// and 250000 against 100000 shows as 100000.
        /// </summary>
        private static decimal Clamp(NumericUpDown n, int value)
        {
            return Math.Max(n.Minimum, Math.Min(n.Maximum, value));
        }

        /// <summary>
        /// Null or empty input gives an empty string without calling EncDec. Any exception from the
        /// culture swap or the decryption also gives an empty string, so an unreadable stored value
        /// shows as a blank password box and does not stop the dialog from opening.
        /// </summary>
        private static string Decrypt(string stored, string key, string uiCulture)
        {
            if (string.IsNullOrEmpty(stored))
                return string.Empty;
            try
            {
                // The SwapCulture scope covers only the decryption call and ends when the using
                // block disposes it, including when decrypt throws.
                using (SwapCulture.Swap(uiCulture))
                {
                    return EncDec.decrypt(stored, key);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty text is stored as an empty string, which Decrypt turns back into empty on the next
        /// load. Exceptions from EncDec.encrypt are not caught here and pass up to buttonOK_Click.
        /// </summary>
        private static string Encrypt(string plain, string key, string uiCulture)
        {
            if (string.IsNullOrEmpty(plain))
                return string.Empty;
            using (SwapCulture.Swap(uiCulture))
            {
                return EncDec.encrypt(plain, key);
            }
        }

        /// <summary>
        /// Hands only dataPath to the editor. Nothing here reads or writes prefs.
        /// </summary>
        private void buttonEmailTemplate_Click(object sender, EventArgs e)
        {
            EmailTemplateEditor.ShowEmailTemplateEditor(dataPath);
        }

        /// <summary>
        /// Runs from the OK button and also on Enter, because buttonOK is the form's AcceptButton.
        /// Fields are written in order, so anything that throws partway leaves the earlier fields
        /// already updated.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            prefs.checkInterval = (int)this.numericCheckInterval.Value;
            prefs.timeout = (int)this.numericTimeout.Value;
            prefs.tcptimeout = (int)this.numericTcpTimeout.Value;
            prefs.failureAfter = (int)this.numericFailureAfter.Value;
            prefs.truncate = (int)this.numericTruncate.Value;
            prefs.logFolder = this.textBoxLogFolder.Text.Trim();
            prefs.exec = this.textBoxExec.Text.Trim();
            // Assigned before the three Encrypt calls below read prefs.uiCulture. Moving this line
            // later would make the passwords encrypt under the old culture instead of the newly
            // entered one.
            prefs.uiCulture = this.textBoxUiCulture.Text.Trim();
            prefs.individualLog = this.checkBoxIndividualLog.Checked;
            prefs.csvLogs = this.checkBoxCsvLogs.Checked;
            prefs.beepFailure = this.checkBoxBeepFailure.Checked;
            prefs.checkUpdates = this.checkBoxCheckUpdates.Checked;

            // Stores the combo index directly, 0 to 2. This matches the clamp in the constructor.
            prefs.emailporto = this.comboBoxEmailPorto.SelectedIndex;
            prefs.smtpServer = this.textBoxSmtpServer.Text.Trim();
            prefs.emailAddrFrom = this.textBoxEmailFrom.Text.Trim();
            prefs.emailAddrTo = this.textBoxEmailTo.Text.Trim();
            prefs.emailuser = this.textBoxEmailUser.Text.Trim();
            // Passwords are not trimmed, so leading and trailing spaces are kept as part of the
            // secret.
            prefs.emailpass = Encrypt(this.textBoxEmailPass.Text, EmailKey, prefs.uiCulture);
            prefs.emailssl = this.checkBoxEmailSsl.Checked;
            prefs.oneFailureEmail = this.checkBoxOneFailureEmail.Checked;
            prefs.oneFailureEmailReset = (int)this.numericOneFailureEmailReset.Value;
            prefs.onReSuccessEmail = this.checkBoxOnReSuccessEmail.Checked;

            prefs.sms = this.checkBoxSms.Checked;
            // Turns the zero-based index back into the 1 to 4 provider number. A stored value that
            // was out of range and shown as index 1 is saved as 2 after OK.
            prefs.smsProvider = this.comboBoxSmsProvider.SelectedIndex + 1;
            prefs.smsUser = this.textBoxSmsUser.Text.Trim();
            prefs.smsPass = Encrypt(this.textBoxSmsPass.Text, SmsKey, prefs.uiCulture);
            prefs.smsAPIID = this.textBoxSmsAPIID.Text.Trim();
            prefs.smsRes1 = this.textBoxSmsRes1.Text.Trim();
            prefs.smsRes2 = this.textBoxSmsRes2.Text.Trim();
            prefs.smsTo = this.textBoxSmsTo.Text.Trim();
            prefs.onReSuccessSMS = this.checkBoxOnReSuccessSMS.Checked;
            prefs.useProxyForSMS = this.checkBoxUseProxyForSMS.Checked;

            prefs.useProxy = this.checkBoxUseProxy.Checked;
            prefs.proxyAddress = this.textBoxProxyAddress.Text.Trim();
            prefs.proxyUser = this.textBoxProxyUser.Text.Trim();
            prefs.proxyPass = Encrypt(this.textBoxProxyPass.Text, Strings.encdecdecrypt2, prefs.uiCulture);
            prefs.proxyBypass = this.textBoxProxyBypass.Text.Trim();

            // Left untrimmed. The box is multiline, so line breaks typed between headers are kept
            // as entered.
            prefs.customHttpHeaders = this.textBoxCustomHttpHeaders.Text;
            prefs.HttpsProtSsl3 = this.checkBoxSsl3.Checked;
            prefs.HttpsProtTls = this.checkBoxTls.Checked;
            prefs.HttpsProtTls11 = this.checkBoxTls11.Checked;
            prefs.HttpsProtTls12 = this.checkBoxTls12.Checked;

            // Setting DialogResult is what makes ShowPrefs return true. Close then ends the modal
            // loop.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Stays null unless the designer adds components. Dispose checks for null before using it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControlPrefs;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageEmail;
        private System.Windows.Forms.TabPage tabPageSMS;
        private System.Windows.Forms.TabPage tabPageProxy;
        private System.Windows.Forms.TabPage tabPageHttp;
        private System.Windows.Forms.Label labelCheckInterval;
        private System.Windows.Forms.NumericUpDown numericCheckInterval;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.NumericUpDown numericTimeout;
        private System.Windows.Forms.Label labelTcpTimeout;
        private System.Windows.Forms.NumericUpDown numericTcpTimeout;
        private System.Windows.Forms.Label labelFailureAfter;
        private System.Windows.Forms.NumericUpDown numericFailureAfter;
        private System.Windows.Forms.Label labelTruncate;
        private System.Windows.Forms.NumericUpDown numericTruncate;
        private System.Windows.Forms.Label labelLogFolder;
        private System.Windows.Forms.TextBox textBoxLogFolder;
        private System.Windows.Forms.Label labelExec;
        private System.Windows.Forms.TextBox textBoxExec;
        private System.Windows.Forms.Label labelUiCulture;
        private System.Windows.Forms.TextBox textBoxUiCulture;
        private System.Windows.Forms.CheckBox checkBoxIndividualLog;
        private System.Windows.Forms.CheckBox checkBoxCsvLogs;
        private System.Windows.Forms.CheckBox checkBoxBeepFailure;
        private System.Windows.Forms.CheckBox checkBoxCheckUpdates;
        private System.Windows.Forms.Label labelEmailPorto;
        private System.Windows.Forms.ComboBox comboBoxEmailPorto;
        private System.Windows.Forms.Label labelSmtpServer;
        private System.Windows.Forms.TextBox textBoxSmtpServer;
        private System.Windows.Forms.Label labelEmailFrom;
        private System.Windows.Forms.TextBox textBoxEmailFrom;
        private System.Windows.Forms.Label labelEmailTo;
        private System.Windows.Forms.TextBox textBoxEmailTo;
        private System.Windows.Forms.Label labelEmailUser;
        private System.Windows.Forms.TextBox textBoxEmailUser;
        private System.Windows.Forms.Label labelEmailPass;
        private System.Windows.Forms.TextBox textBoxEmailPass;
        private System.Windows.Forms.CheckBox checkBoxEmailSsl;
        private System.Windows.Forms.CheckBox checkBoxOneFailureEmail;
        private System.Windows.Forms.Label labelOneFailureEmailReset;
        private System.Windows.Forms.NumericUpDown numericOneFailureEmailReset;
        private System.Windows.Forms.CheckBox checkBoxOnReSuccessEmail;
        private System.Windows.Forms.Button buttonEmailTemplate;
        private System.Windows.Forms.CheckBox checkBoxSms;
        private System.Windows.Forms.Label labelSmsProvider;
        private System.Windows.Forms.ComboBox comboBoxSmsProvider;
        private System.Windows.Forms.Label labelSmsUser;
        private System.Windows.Forms.TextBox textBoxSmsUser;
        private System.Windows.Forms.Label labelSmsPass;
        private System.Windows.Forms.TextBox textBoxSmsPass;
        private System.Windows.Forms.Label labelSmsAPIID;
        private System.Windows.Forms.TextBox textBoxSmsAPIID;
        private System.Windows.Forms.Label labelSmsRes1;
        private System.Windows.Forms.TextBox textBoxSmsRes1;
        private System.Windows.Forms.Label labelSmsRes2;
        private System.Windows.Forms.TextBox textBoxSmsRes2;
        private System.Windows.Forms.Label labelSmsTo;
        private System.Windows.Forms.TextBox textBoxSmsTo;
        private System.Windows.Forms.CheckBox checkBoxOnReSuccessSMS;
        private System.Windows.Forms.CheckBox checkBoxUseProxyForSMS;
        private System.Windows.Forms.CheckBox checkBoxUseProxy;
        private System.Windows.Forms.Label labelProxyAddress;
        private System.Windows.Forms.TextBox textBoxProxyAddress;
        private System.Windows.Forms.Label labelProxyUser;
        private System.Windows.Forms.TextBox textBoxProxyUser;
        private System.Windows.Forms.Label labelProxyPass;
        private System.Windows.Forms.TextBox textBoxProxyPass;
        private System.Windows.Forms.Label labelProxyBypass;
        private System.Windows.Forms.TextBox textBoxProxyBypass;
        private System.Windows.Forms.Label labelCustomHttpHeaders;
        private System.Windows.Forms.TextBox textBoxCustomHttpHeaders;
        private System.Windows.Forms.CheckBox checkBoxSsl3;
        private System.Windows.Forms.CheckBox checkBoxTls;
        private System.Windows.Forms.CheckBox checkBoxTls11;
        private System.Windows.Forms.CheckBox checkBoxTls12;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// Disposes components when called from Dispose() rather than a finalizer, then lets Form
        /// dispose the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds five tab pages and sets the numeric ranges that Clamp enforces and the combo item
        /// orders that the index mapping depends on. Cancel gets DialogResult.Cancel and is the
        /// form's CancelButton, so Cancel and Esc close the dialog without running buttonOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlPrefs = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageEmail = new System.Windows.Forms.TabPage();
            this.tabPageSMS = new System.Windows.Forms.TabPage();
            this.tabPageProxy = new System.Windows.Forms.TabPage();
            this.tabPageHttp = new System.Windows.Forms.TabPage();
            this.labelCheckInterval = new System.Windows.Forms.Label();
            this.numericCheckInterval = new System.Windows.Forms.NumericUpDown();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.numericTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelTcpTimeout = new System.Windows.Forms.Label();
            this.numericTcpTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelFailureAfter = new System.Windows.Forms.Label();
            this.numericFailureAfter = new System.Windows.Forms.NumericUpDown();
            this.labelTruncate = new System.Windows.Forms.Label();
            this.numericTruncate = new System.Windows.Forms.NumericUpDown();
            this.labelLogFolder = new System.Windows.Forms.Label();
            this.textBoxLogFolder = new System.Windows.Forms.TextBox();
            this.labelExec = new System.Windows.Forms.Label();
            this.textBoxExec = new System.Windows.Forms.TextBox();
            this.labelUiCulture = new System.Windows.Forms.Label();
            this.textBoxUiCulture = new System.Windows.Forms.TextBox();
            this.checkBoxIndividualLog = new System.Windows.Forms.CheckBox();
            this.checkBoxCsvLogs = new System.Windows.Forms.CheckBox();
            this.checkBoxBeepFailure = new System.Windows.Forms.CheckBox();
            this.checkBoxCheckUpdates = new System.Windows.Forms.CheckBox();
            this.labelEmailPorto = new System.Windows.Forms.Label();
            this.comboBoxEmailPorto = new System.Windows.Forms.ComboBox();
            this.labelSmtpServer = new System.Windows.Forms.Label();
            this.textBoxSmtpServer = new System.Windows.Forms.TextBox();
            this.labelEmailFrom = new System.Windows.Forms.Label();
            this.textBoxEmailFrom = new System.Windows.Forms.TextBox();
            this.labelEmailTo = new System.Windows.Forms.Label();
            this.textBoxEmailTo = new System.Windows.Forms.TextBox();
            this.labelEmailUser = new System.Windows.Forms.Label();
            this.textBoxEmailUser = new System.Windows.Forms.TextBox();
            this.labelEmailPass = new System.Windows.Forms.Label();
            this.textBoxEmailPass = new System.Windows.Forms.TextBox();
            this.checkBoxEmailSsl = new System.Windows.Forms.CheckBox();
            this.checkBoxOneFailureEmail = new System.Windows.Forms.CheckBox();
            this.labelOneFailureEmailReset = new System.Windows.Forms.Label();
            this.numericOneFailureEmailReset = new System.Windows.Forms.NumericUpDown();
            this.checkBoxOnReSuccessEmail = new System.Windows.Forms.CheckBox();
            this.buttonEmailTemplate = new System.Windows.Forms.Button();
            this.checkBoxSms = new System.Windows.Forms.CheckBox();
            this.labelSmsProvider = new System.Windows.Forms.Label();
            this.comboBoxSmsProvider = new System.Windows.Forms.ComboBox();
            this.labelSmsUser = new System.Windows.Forms.Label();
            this.textBoxSmsUser = new System.Windows.Forms.TextBox();
            this.labelSmsPass = new System.Windows.Forms.Label();
            this.textBoxSmsPass = new System.Windows.Forms.TextBox();
            this.labelSmsAPIID = new System.Windows.Forms.Label();
            this.textBoxSmsAPIID = new System.Windows.Forms.TextBox();
            this.labelSmsRes1 = new System.Windows.Forms.Label();
            this.textBoxSmsRes1 = new System.Windows.Forms.TextBox();
            this.labelSmsRes2 = new System.Windows.Forms.Label();
            this.textBoxSmsRes2 = new System.Windows.Forms.TextBox();
            this.labelSmsTo = new System.Windows.Forms.Label();
            this.textBoxSmsTo = new System.Windows.Forms.TextBox();
            this.checkBoxOnReSuccessSMS = new System.Windows.Forms.CheckBox();
            this.checkBoxUseProxyForSMS = new System.Windows.Forms.CheckBox();
            this.checkBoxUseProxy = new System.Windows.Forms.CheckBox();
            this.labelProxyAddress = new System.Windows.Forms.Label();
            this.textBoxProxyAddress = new System.Windows.Forms.TextBox();
            this.labelProxyUser = new System.Windows.Forms.Label();
            this.textBoxProxyUser = new System.Windows.Forms.TextBox();
            this.labelProxyPass = new System.Windows.Forms.Label();
            this.textBoxProxyPass = new System.Windows.Forms.TextBox();
            this.labelProxyBypass = new System.Windows.Forms.Label();
            this.textBoxProxyBypass = new System.Windows.Forms.TextBox();
            this.labelCustomHttpHeaders = new System.Windows.Forms.Label();
            this.textBoxCustomHttpHeaders = new System.Windows.Forms.TextBox();
            this.checkBoxSsl3 = new System.Windows.Forms.CheckBox();
            this.checkBoxTls = new System.Windows.Forms.CheckBox();
            this.checkBoxTls11 = new System.Windows.Forms.CheckBox();
            this.checkBoxTls12 = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlPrefs.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageEmail.SuspendLayout();
            this.tabPageSMS.SuspendLayout();
            this.tabPageProxy.SuspendLayout();
            this.tabPageHttp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlPrefs
            // 
            this.tabControlPrefs.Controls.Add(this.tabPageGeneral);
            this.tabControlPrefs.Controls.Add(this.tabPageEmail);
            this.tabControlPrefs.Controls.Add(this.tabPageSMS);
            this.tabControlPrefs.Controls.Add(this.tabPageProxy);
            this.tabControlPrefs.Controls.Add(this.tabPageHttp);
            this.tabControlPrefs.Location = new System.Drawing.Point(12, 12);
            this.tabControlPrefs.Name = "tabControlPrefs";
            this.tabControlPrefs.Size = new System.Drawing.Size(460, 400);
            this.tabControlPrefs.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.labelCheckInterval);
            this.tabPageGeneral.Controls.Add(this.numericCheckInterval);
            this.tabPageGeneral.Controls.Add(this.labelTimeout);
            this.tabPageGeneral.Controls.Add(this.numericTimeout);
            this.tabPageGeneral.Controls.Add(this.labelTcpTimeout);
            this.tabPageGeneral.Controls.Add(this.numericTcpTimeout);
            this.tabPageGeneral.Controls.Add(this.labelFailureAfter);
            this.tabPageGeneral.Controls.Add(this.numericFailureAfter);
            this.tabPageGeneral.Controls.Add(this.labelTruncate);
            this.tabPageGeneral.Controls.Add(this.numericTruncate);
            this.tabPageGeneral.Controls.Add(this.labelLogFolder);
            this.tabPageGeneral.Controls.Add(this.textBoxLogFolder);
            this.tabPageGeneral.Controls.Add(this.labelExec);
            this.tabPageGeneral.Controls.Add(this.textBoxExec);
            this.tabPageGeneral.Controls.Add(this.labelUiCulture);
            this.tabPageGeneral.Controls.Add(this.textBoxUiCulture);
            this.tabPageGeneral.Controls.Add(this.checkBoxIndividualLog);
            this.tabPageGeneral.Controls.Add(this.checkBoxCsvLogs);
            this.tabPageGeneral.Controls.Add(this.checkBoxBeepFailure);
            this.tabPageGeneral.Controls.Add(this.checkBoxCheckUpdates);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(452, 374);
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            this.tabPageGeneral.Text = "General";
            // 
            // tabPageEmail
            // 
            this.tabPageEmail.Controls.Add(this.labelEmailPorto);
            this.tabPageEmail.Controls.Add(this.comboBoxEmailPorto);
            this.tabPageEmail.Controls.Add(this.labelSmtpServer);
            this.tabPageEmail.Controls.Add(this.textBoxSmtpServer);
            this.tabPageEmail.Controls.Add(this.labelEmailFrom);
            this.tabPageEmail.Controls.Add(this.textBoxEmailFrom);
            this.tabPageEmail.Controls.Add(this.labelEmailTo);
            this.tabPageEmail.Controls.Add(this.textBoxEmailTo);
            this.tabPageEmail.Controls.Add(this.labelEmailUser);
            this.tabPageEmail.Controls.Add(this.textBoxEmailUser);
            this.tabPageEmail.Controls.Add(this.labelEmailPass);
            this.tabPageEmail.Controls.Add(this.textBoxEmailPass);
            this.tabPageEmail.Controls.Add(this.checkBoxEmailSsl);
            this.tabPageEmail.Controls.Add(this.checkBoxOneFailureEmail);
            this.tabPageEmail.Controls.Add(this.labelOneFailureEmailReset);
            this.tabPageEmail.Controls.Add(this.numericOneFailureEmailReset);
            this.tabPageEmail.Controls.Add(this.checkBoxOnReSuccessEmail);
            this.tabPageEmail.Controls.Add(this.buttonEmailTemplate);
            this.tabPageEmail.Location = new System.Drawing.Point(4, 22);
            this.tabPageEmail.Name = "tabPageEmail";
            this.tabPageEmail.Size = new System.Drawing.Size(452, 374);
            this.tabPageEmail.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEmail.UseVisualStyleBackColor = true;
            this.tabPageEmail.Text = "E-mail";
            // 
            // tabPageSMS
            // 
            this.tabPageSMS.Controls.Add(this.checkBoxSms);
            this.tabPageSMS.Controls.Add(this.labelSmsProvider);
            this.tabPageSMS.Controls.Add(this.comboBoxSmsProvider);
            this.tabPageSMS.Controls.Add(this.labelSmsUser);
            this.tabPageSMS.Controls.Add(this.textBoxSmsUser);
            this.tabPageSMS.Controls.Add(this.labelSmsPass);
            this.tabPageSMS.Controls.Add(this.textBoxSmsPass);
            this.tabPageSMS.Controls.Add(this.labelSmsAPIID);
            this.tabPageSMS.Controls.Add(this.textBoxSmsAPIID);
            this.tabPageSMS.Controls.Add(this.labelSmsRes1);
            this.tabPageSMS.Controls.Add(this.textBoxSmsRes1);
            this.tabPageSMS.Controls.Add(this.labelSmsRes2);
            this.tabPageSMS.Controls.Add(this.textBoxSmsRes2);
            this.tabPageSMS.Controls.Add(this.labelSmsTo);
            this.tabPageSMS.Controls.Add(this.textBoxSmsTo);
            this.tabPageSMS.Controls.Add(this.checkBoxOnReSuccessSMS);
            this.tabPageSMS.Controls.Add(this.checkBoxUseProxyForSMS);
            this.tabPageSMS.Location = new System.Drawing.Point(4, 22);
            this.tabPageSMS.Name = "tabPageSMS";
            this.tabPageSMS.Size = new System.Drawing.Size(452, 374);
            this.tabPageSMS.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSMS.UseVisualStyleBackColor = true;
            this.tabPageSMS.Text = "SMS";
            // 
            // tabPageProxy
            // 
            this.tabPageProxy.Controls.Add(this.checkBoxUseProxy);
            this.tabPageProxy.Controls.Add(this.labelProxyAddress);
            this.tabPageProxy.Controls.Add(this.textBoxProxyAddress);
            this.tabPageProxy.Controls.Add(this.labelProxyUser);
            this.tabPageProxy.Controls.Add(this.textBoxProxyUser);
            this.tabPageProxy.Controls.Add(this.labelProxyPass);
            this.tabPageProxy.Controls.Add(this.textBoxProxyPass);
            this.tabPageProxy.Controls.Add(this.labelProxyBypass);
            this.tabPageProxy.Controls.Add(this.textBoxProxyBypass);
            this.tabPageProxy.Location = new System.Drawing.Point(4, 22);
            this.tabPageProxy.Name = "tabPageProxy";
            this.tabPageProxy.Size = new System.Drawing.Size(452, 374);
            this.tabPageProxy.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProxy.UseVisualStyleBackColor = true;
            this.tabPageProxy.Text = "Proxy";
            // 
            // tabPageHttp
            // 
            this.tabPageHttp.Controls.Add(this.labelCustomHttpHeaders);
            this.tabPageHttp.Controls.Add(this.textBoxCustomHttpHeaders);
            this.tabPageHttp.Controls.Add(this.checkBoxSsl3);
            this.tabPageHttp.Controls.Add(this.checkBoxTls);
            this.tabPageHttp.Controls.Add(this.checkBoxTls11);
            this.tabPageHttp.Controls.Add(this.checkBoxTls12);
            this.tabPageHttp.Location = new System.Drawing.Point(4, 22);
            this.tabPageHttp.Name = "tabPageHttp";
            this.tabPageHttp.Size = new System.Drawing.Size(452, 374);
            this.tabPageHttp.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageHttp.UseVisualStyleBackColor = true;
            this.tabPageHttp.Text = "HTTP";
            // 
            // labelCheckInterval
            // 
            this.labelCheckInterval.Location = new System.Drawing.Point(10, 13);
            this.labelCheckInterval.Name = "labelCheckInterval";
            this.labelCheckInterval.AutoSize = true;
            this.labelCheckInterval.TabIndex = 1;
            this.labelCheckInterval.Text = "Default Check Interval (min):";
            // 
            // numericCheckInterval
            // 
            this.numericCheckInterval.Location = new System.Drawing.Point(170, 10);
            this.numericCheckInterval.Name = "numericCheckInterval";
            this.numericCheckInterval.Size = new System.Drawing.Size(80, 20);
            this.numericCheckInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericCheckInterval.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericCheckInterval.TabIndex = 2;
            // 
            // labelTimeout
            // 
            this.labelTimeout.Location = new System.Drawing.Point(10, 39);
            this.labelTimeout.Name = "labelTimeout";
            this.labelTimeout.AutoSize = true;
            this.labelTimeout.TabIndex = 3;
            this.labelTimeout.Text = "HTTP Timeout (ms):";
            // 
            // numericTimeout
            // 
            this.numericTimeout.Location = new System.Drawing.Point(170, 36);
            this.numericTimeout.Name = "numericTimeout";
            this.numericTimeout.Size = new System.Drawing.Size(80, 20);
            this.numericTimeout.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericTimeout.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.numericTimeout.TabIndex = 4;
            // 
            // labelTcpTimeout
            // 
            this.labelTcpTimeout.Location = new System.Drawing.Point(10, 65);
            this.labelTcpTimeout.Name = "labelTcpTimeout";
            this.labelTcpTimeout.AutoSize = true;
            this.labelTcpTimeout.TabIndex = 5;
            this.labelTcpTimeout.Text = "TCP/Ping Timeout (ms):";
            // 
            // numericTcpTimeout
            // 
            this.numericTcpTimeout.Location = new System.Drawing.Point(170, 62);
            this.numericTcpTimeout.Name = "numericTcpTimeout";
            this.numericTcpTimeout.Size = new System.Drawing.Size(80, 20);
            this.numericTcpTimeout.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericTcpTimeout.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.numericTcpTimeout.TabIndex = 6;
            // 
            // labelFailureAfter
            // 
            this.labelFailureAfter.Location = new System.Drawing.Point(10, 91);
            this.labelFailureAfter.Name = "labelFailureAfter";
            this.labelFailureAfter.AutoSize = true;
            this.labelFailureAfter.TabIndex = 7;
            this.labelFailureAfter.Text = "Notify After Failures:";
            // 
            // numericFailureAfter
            // 
            this.numericFailureAfter.Location = new System.Drawing.Point(170, 88);
            this.numericFailureAfter.Name = "numericFailureAfter";
            this.numericFailureAfter.Size = new System.Drawing.Size(80, 20);
            this.numericFailureAfter.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericFailureAfter.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericFailureAfter.TabIndex = 8;
            // 
            // labelTruncate
            // 
            this.labelTruncate.Location = new System.Drawing.Point(10, 117);
            this.labelTruncate.Name = "labelTruncate";
            this.labelTruncate.AutoSize = true;
            this.labelTruncate.TabIndex = 9;
            this.labelTruncate.Text = "Truncate Logs at (MB):";
            // 
            // numericTruncate
            // 
            this.numericTruncate.Location = new System.Drawing.Point(170, 114);
            this.numericTruncate.Name = "numericTruncate";
            this.numericTruncate.Size = new System.Drawing.Size(80, 20);
            this.numericTruncate.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericTruncate.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericTruncate.TabIndex = 10;
            // 
            // labelLogFolder
            // 
            this.labelLogFolder.Location = new System.Drawing.Point(10, 143);
            this.labelLogFolder.Name = "labelLogFolder";
            this.labelLogFolder.AutoSize = true;
            this.labelLogFolder.TabIndex = 11;
            this.labelLogFolder.Text = "Logs Folder:";
            // 
            // textBoxLogFolder
            // 
            this.textBoxLogFolder.Location = new System.Drawing.Point(170, 140);
            this.textBoxLogFolder.Name = "textBoxLogFolder";
            this.textBoxLogFolder.Size = new System.Drawing.Size(270, 20);
            this.textBoxLogFolder.TabIndex = 12;
            // 
            // labelExec
            // 
            this.labelExec.Location = new System.Drawing.Point(10, 169);
            this.labelExec.Name = "labelExec";
            this.labelExec.AutoSize = true;
            this.labelExec.TabIndex = 13;
            this.labelExec.Text = "Run Program on Failure:";
            // 
            // textBoxExec
            // 
            this.textBoxExec.Location = new System.Drawing.Point(170, 166);
            this.textBoxExec.Name = "textBoxExec";
            this.textBoxExec.Size = new System.Drawing.Size(270, 20);
            this.textBoxExec.TabIndex = 14;
            // 
            // labelUiCulture
            // 
            this.labelUiCulture.Location = new System.Drawing.Point(10, 195);
            this.labelUiCulture.Name = "labelUiCulture";
            this.labelUiCulture.AutoSize = true;
            this.labelUiCulture.TabIndex = 15;
            this.labelUiCulture.Text = "Culture (e.g. en-US):";
            // 
            // textBoxUiCulture
            // 
            this.textBoxUiCulture.Location = new System.Drawing.Point(170, 192);
            this.textBoxUiCulture.Name = "textBoxUiCulture";
            this.textBoxUiCulture.Size = new System.Drawing.Size(80, 20);
            this.textBoxUiCulture.TabIndex = 16;
            // 
            // checkBoxIndividualLog
            // 
            this.checkBoxIndividualLog.Location = new System.Drawing.Point(170, 218);
            this.checkBoxIndividualLog.Name = "checkBoxIndividualLog";
            this.checkBoxIndividualLog.AutoSize = true;
            this.checkBoxIndividualLog.UseVisualStyleBackColor = true;
            this.checkBoxIndividualLog.TabIndex = 17;
            this.checkBoxIndividualLog.Text = "One Log File per Site/Host";
            // 
            // checkBoxCsvLogs
            // 
            this.checkBoxCsvLogs.Location = new System.Drawing.Point(170, 241);
            this.checkBoxCsvLogs.Name = "checkBoxCsvLogs";
            this.checkBoxCsvLogs.AutoSize = true;
            this.checkBoxCsvLogs.UseVisualStyleBackColor = true;
            this.checkBoxCsvLogs.TabIndex = 18;
            this.checkBoxCsvLogs.Text = "CSV Logs";
            // 
            // checkBoxBeepFailure
            // 
            this.checkBoxBeepFailure.Location = new System.Drawing.Point(170, 264);
            this.checkBoxBeepFailure.Name = "checkBoxBeepFailure";
            this.checkBoxBeepFailure.AutoSize = true;
            this.checkBoxBeepFailure.UseVisualStyleBackColor = true;
            this.checkBoxBeepFailure.TabIndex = 19;
            this.checkBoxBeepFailure.Text = "Beep on Failure";
            // 
            // checkBoxCheckUpdates
            // 
            this.checkBoxCheckUpdates.Location = new System.Drawing.Point(170, 287);
            this.checkBoxCheckUpdates.Name = "checkBoxCheckUpdates";
            this.checkBoxCheckUpdates.AutoSize = true;
            this.checkBoxCheckUpdates.UseVisualStyleBackColor = true;
            this.checkBoxCheckUpdates.TabIndex = 20;
            this.checkBoxCheckUpdates.Text = "Check for Updates";
            // 
            // labelEmailPorto
            // 
            this.labelEmailPorto.Location = new System.Drawing.Point(10, 13);
            this.labelEmailPorto.Name = "labelEmailPorto";
            this.labelEmailPorto.AutoSize = true;
            this.labelEmailPorto.TabIndex = 21;
            this.labelEmailPorto.Text = "Send With:";
            // 
            // comboBoxEmailPorto
            // 
            this.comboBoxEmailPorto.Location = new System.Drawing.Point(170, 10);
            this.comboBoxEmailPorto.Name = "comboBoxEmailPorto";
            this.comboBoxEmailPorto.Size = new System.Drawing.Size(180, 21);
            this.comboBoxEmailPorto.FormattingEnabled = true;
            this.comboBoxEmailPorto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmailPorto.Items.AddRange(new object[] {
            "SMTP",
            "SMTP with Login",
            "Gmail"});
            this.comboBoxEmailPorto.TabIndex = 22;
            // 
            // labelSmtpServer
            // 
            this.labelSmtpServer.Location = new System.Drawing.Point(10, 40);
            this.labelSmtpServer.Name = "labelSmtpServer";
            this.labelSmtpServer.AutoSize = true;
            this.labelSmtpServer.TabIndex = 23;
            this.labelSmtpServer.Text = "SMTP Server (host:port):";
            // 
            // textBoxSmtpServer
            // 
            this.textBoxSmtpServer.Location = new System.Drawing.Point(170, 37);
            this.textBoxSmtpServer.Name = "textBoxSmtpServer";
            this.textBoxSmtpServer.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmtpServer.TabIndex = 24;
            // 
            // labelEmailFrom
            // 
            this.labelEmailFrom.Location = new System.Drawing.Point(10, 66);
            this.labelEmailFrom.Name = "labelEmailFrom";
            this.labelEmailFrom.AutoSize = true;
            this.labelEmailFrom.TabIndex = 25;
            this.labelEmailFrom.Text = "From:";
            // 
            // textBoxEmailFrom
            // 
            this.textBoxEmailFrom.Location = new System.Drawing.Point(170, 63);
            this.textBoxEmailFrom.Name = "textBoxEmailFrom";
            this.textBoxEmailFrom.Size = new System.Drawing.Size(270, 20);
            this.textBoxEmailFrom.TabIndex = 26;
            // 
            // labelEmailTo
            // 
            this.labelEmailTo.Location = new System.Drawing.Point(10, 92);
            this.labelEmailTo.Name = "labelEmailTo";
            this.labelEmailTo.AutoSize = true;
            this.labelEmailTo.TabIndex = 27;
            this.labelEmailTo.Text = "To (separated by ;):";
            // 
            // textBoxEmailTo
            // 
            this.textBoxEmailTo.Location = new System.Drawing.Point(170, 89);
            this.textBoxEmailTo.Name = "textBoxEmailTo";
            this.textBoxEmailTo.Size = new System.Drawing.Size(270, 20);
            this.textBoxEmailTo.TabIndex = 28;
            // 
            // labelEmailUser
            // 
            this.labelEmailUser.Location = new System.Drawing.Point(10, 118);
            this.labelEmailUser.Name = "labelEmailUser";
            this.labelEmailUser.AutoSize = true;
            this.labelEmailUser.TabIndex = 29;
            this.labelEmailUser.Text = "User:";
            // 
            // textBoxEmailUser
            // 
            this.textBoxEmailUser.Location = new System.Drawing.Point(170, 115);
            this.textBoxEmailUser.Name = "textBoxEmailUser";
            this.textBoxEmailUser.Size = new System.Drawing.Size(270, 20);
            this.textBoxEmailUser.TabIndex = 30;
            // 
            // labelEmailPass
            // 
            this.labelEmailPass.Location = new System.Drawing.Point(10, 144);
            this.labelEmailPass.Name = "labelEmailPass";
            this.labelEmailPass.AutoSize = true;
            this.labelEmailPass.TabIndex = 31;
            this.labelEmailPass.Text = "Password:";
            // 
            // textBoxEmailPass
            // 
            this.textBoxEmailPass.Location = new System.Drawing.Point(170, 141);
            this.textBoxEmailPass.Name = "textBoxEmailPass";
            this.textBoxEmailPass.Size = new System.Drawing.Size(270, 20);
            this.textBoxEmailPass.UseSystemPasswordChar = true;
            this.textBoxEmailPass.TabIndex = 32;
            // 
            // checkBoxEmailSsl
            // 
            this.checkBoxEmailSsl.Location = new System.Drawing.Point(170, 167);
            this.checkBoxEmailSsl.Name = "checkBoxEmailSsl";
            this.checkBoxEmailSsl.AutoSize = true;
            this.checkBoxEmailSsl.UseVisualStyleBackColor = true;
            this.checkBoxEmailSsl.TabIndex = 33;
            this.checkBoxEmailSsl.Text = "Use SSL";
            // 
            // checkBoxOneFailureEmail
            // 
            this.checkBoxOneFailureEmail.Location = new System.Drawing.Point(170, 190);
            this.checkBoxOneFailureEmail.Name = "checkBoxOneFailureEmail";
            this.checkBoxOneFailureEmail.AutoSize = true;
            this.checkBoxOneFailureEmail.UseVisualStyleBackColor = true;
            this.checkBoxOneFailureEmail.TabIndex = 34;
            this.checkBoxOneFailureEmail.Text = "One E-mail per Failure";
            // 
            // labelOneFailureEmailReset
            // 
            this.labelOneFailureEmailReset.Location = new System.Drawing.Point(10, 216);
            this.labelOneFailureEmailReset.Name = "labelOneFailureEmailReset";
            this.labelOneFailureEmailReset.AutoSize = true;
            this.labelOneFailureEmailReset.TabIndex = 35;
            this.labelOneFailureEmailReset.Text = "Remind After (hours):";
            // 
            // numericOneFailureEmailReset
            // 
            this.numericOneFailureEmailReset.Location = new System.Drawing.Point(170, 213);
            this.numericOneFailureEmailReset.Name = "numericOneFailureEmailReset";
            this.numericOneFailureEmailReset.Size = new System.Drawing.Size(80, 20);
            this.numericOneFailureEmailReset.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericOneFailureEmailReset.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericOneFailureEmailReset.TabIndex = 36;
            // 
            // checkBoxOnReSuccessEmail
            // 
            this.checkBoxOnReSuccessEmail.Location = new System.Drawing.Point(170, 239);
            this.checkBoxOnReSuccessEmail.Name = "checkBoxOnReSuccessEmail";
            this.checkBoxOnReSuccessEmail.AutoSize = true;
            this.checkBoxOnReSuccessEmail.UseVisualStyleBackColor = true;
            this.checkBoxOnReSuccessEmail.TabIndex = 37;
            this.checkBoxOnReSuccessEmail.Text = "E-mail When Up Again";
            // 
            // buttonEmailTemplate
            // 
            this.buttonEmailTemplate.Location = new System.Drawing.Point(170, 268);
            this.buttonEmailTemplate.Name = "buttonEmailTemplate";
            this.buttonEmailTemplate.Size = new System.Drawing.Size(130, 23);
            this.buttonEmailTemplate.UseVisualStyleBackColor = true;
            this.buttonEmailTemplate.TabIndex = 38;
            this.buttonEmailTemplate.Text = "E-mail Template...";
            this.buttonEmailTemplate.Click += new System.EventHandler(this.buttonEmailTemplate_Click);
            // 
            // checkBoxSms
            // 
            this.checkBoxSms.Location = new System.Drawing.Point(170, 10);
            this.checkBoxSms.Name = "checkBoxSms";
            this.checkBoxSms.AutoSize = true;
            this.checkBoxSms.UseVisualStyleBackColor = true;
            this.checkBoxSms.TabIndex = 39;
            this.checkBoxSms.Text = "Send SMS";
            // 
            // labelSmsProvider
            // 
            this.labelSmsProvider.Location = new System.Drawing.Point(10, 36);
            this.labelSmsProvider.Name = "labelSmsProvider";
            this.labelSmsProvider.AutoSize = true;
            this.labelSmsProvider.TabIndex = 40;
            this.labelSmsProvider.Text = "Provider:";
            // 
            // comboBoxSmsProvider
            // 
            this.comboBoxSmsProvider.Location = new System.Drawing.Point(170, 33);
            this.comboBoxSmsProvider.Name = "comboBoxSmsProvider";
            this.comboBoxSmsProvider.Size = new System.Drawing.Size(180, 21);
            this.comboBoxSmsProvider.FormattingEnabled = true;
            this.comboBoxSmsProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSmsProvider.Items.AddRange(new object[] {
            "Clickatell",
            "BudgetSMS",
            "Twilio",
            "MessageBird"});
            this.comboBoxSmsProvider.TabIndex = 41;
            // 
            // labelSmsUser
            // 
            this.labelSmsUser.Location = new System.Drawing.Point(10, 63);
            this.labelSmsUser.Name = "labelSmsUser";
            this.labelSmsUser.AutoSize = true;
            this.labelSmsUser.TabIndex = 42;
            this.labelSmsUser.Text = "User / Account / Access Key:";
            // 
            // textBoxSmsUser
            // 
            this.textBoxSmsUser.Location = new System.Drawing.Point(170, 60);
            this.textBoxSmsUser.Name = "textBoxSmsUser";
            this.textBoxSmsUser.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmsUser.TabIndex = 43;
            // 
            // labelSmsPass
            // 
            this.labelSmsPass.Location = new System.Drawing.Point(10, 89);
            this.labelSmsPass.Name = "labelSmsPass";
            this.labelSmsPass.AutoSize = true;
            this.labelSmsPass.TabIndex = 44;
            this.labelSmsPass.Text = "Password (Clickatell):";
            // 
            // textBoxSmsPass
            // 
            this.textBoxSmsPass.Location = new System.Drawing.Point(170, 86);
            this.textBoxSmsPass.Name = "textBoxSmsPass";
            this.textBoxSmsPass.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmsPass.UseSystemPasswordChar = true;
            this.textBoxSmsPass.TabIndex = 45;
            // 
            // labelSmsAPIID
            // 
            this.labelSmsAPIID.Location = new System.Drawing.Point(10, 115);
            this.labelSmsAPIID.Name = "labelSmsAPIID";
            this.labelSmsAPIID.AutoSize = true;
            this.labelSmsAPIID.TabIndex = 46;
            this.labelSmsAPIID.Text = "API ID (Clickatell):";
            // 
            // textBoxSmsAPIID
            // 
            this.textBoxSmsAPIID.Location = new System.Drawing.Point(170, 112);
            this.textBoxSmsAPIID.Name = "textBoxSmsAPIID";
            this.textBoxSmsAPIID.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmsAPIID.TabIndex = 47;
            // 
            // labelSmsRes1
            // 
            this.labelSmsRes1.Location = new System.Drawing.Point(10, 141);
            this.labelSmsRes1.Name = "labelSmsRes1";
            this.labelSmsRes1.AutoSize = true;
            this.labelSmsRes1.TabIndex = 48;
            this.labelSmsRes1.Text = "Handle / From Number:";
            // 
            // textBoxSmsRes1
            // 
            this.textBoxSmsRes1.Location = new System.Drawing.Point(170, 138);
            this.textBoxSmsRes1.Name = "textBoxSmsRes1";
            this.textBoxSmsRes1.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmsRes1.TabIndex = 49;
            // 
            // labelSmsRes2
            // 
            this.labelSmsRes2.Location = new System.Drawing.Point(10, 167);
            this.labelSmsRes2.Name = "labelSmsRes2";
            this.labelSmsRes2.AutoSize = true;
            this.labelSmsRes2.TabIndex = 50;
            this.labelSmsRes2.Text = "User ID / Auth Token:";
            // 
            // textBoxSmsRes2
            // 
            this.textBoxSmsRes2.Location = new System.Drawing.Point(170, 164);
            this.textBoxSmsRes2.Name = "textBoxSmsRes2";
            this.textBoxSmsRes2.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmsRes2.TabIndex = 51;
            // 
            // labelSmsTo
            // 
            this.labelSmsTo.Location = new System.Drawing.Point(10, 193);
            this.labelSmsTo.Name = "labelSmsTo";
            this.labelSmsTo.AutoSize = true;
            this.labelSmsTo.TabIndex = 52;
            this.labelSmsTo.Text = "To (separated by ;):";
            // 
            // textBoxSmsTo
            // 
            this.textBoxSmsTo.Location = new System.Drawing.Point(170, 190);
            this.textBoxSmsTo.Name = "textBoxSmsTo";
            this.textBoxSmsTo.Size = new System.Drawing.Size(270, 20);
            this.textBoxSmsTo.TabIndex = 53;
            // 
            // checkBoxOnReSuccessSMS
            // 
            this.checkBoxOnReSuccessSMS.Location = new System.Drawing.Point(170, 216);
            this.checkBoxOnReSuccessSMS.Name = "checkBoxOnReSuccessSMS";
            this.checkBoxOnReSuccessSMS.AutoSize = true;
            this.checkBoxOnReSuccessSMS.UseVisualStyleBackColor = true;
            this.checkBoxOnReSuccessSMS.TabIndex = 54;
            this.checkBoxOnReSuccessSMS.Text = "SMS When Up Again";
            // 
            // checkBoxUseProxyForSMS
            // 
            this.checkBoxUseProxyForSMS.Location = new System.Drawing.Point(170, 239);
            this.checkBoxUseProxyForSMS.Name = "checkBoxUseProxyForSMS";
            this.checkBoxUseProxyForSMS.AutoSize = true;
            this.checkBoxUseProxyForSMS.UseVisualStyleBackColor = true;
            this.checkBoxUseProxyForSMS.TabIndex = 55;
            this.checkBoxUseProxyForSMS.Text = "Send SMS Through the Proxy";
            // 
            // checkBoxUseProxy
            // 
            this.checkBoxUseProxy.Location = new System.Drawing.Point(170, 10);
            this.checkBoxUseProxy.Name = "checkBoxUseProxy";
            this.checkBoxUseProxy.AutoSize = true;
            this.checkBoxUseProxy.UseVisualStyleBackColor = true;
            this.checkBoxUseProxy.TabIndex = 56;
            this.checkBoxUseProxy.Text = "Use a Proxy";
            // 
            // labelProxyAddress
            // 
            this.labelProxyAddress.Location = new System.Drawing.Point(10, 36);
            this.labelProxyAddress.Name = "labelProxyAddress";
            this.labelProxyAddress.AutoSize = true;
            this.labelProxyAddress.TabIndex = 57;
            this.labelProxyAddress.Text = "Address (http://host:port):";
            // 
            // textBoxProxyAddress
            // 
            this.textBoxProxyAddress.Location = new System.Drawing.Point(170, 33);
            this.textBoxProxyAddress.Name = "textBoxProxyAddress";
            this.textBoxProxyAddress.Size = new System.Drawing.Size(270, 20);
            this.textBoxProxyAddress.TabIndex = 58;
            // 
            // labelProxyUser
            // 
            this.labelProxyUser.Location = new System.Drawing.Point(10, 62);
            this.labelProxyUser.Name = "labelProxyUser";
            this.labelProxyUser.AutoSize = true;
            this.labelProxyUser.TabIndex = 59;
            this.labelProxyUser.Text = "User:";
            // 
            // textBoxProxyUser
            // 
            this.textBoxProxyUser.Location = new System.Drawing.Point(170, 59);
            this.textBoxProxyUser.Name = "textBoxProxyUser";
            this.textBoxProxyUser.Size = new System.Drawing.Size(270, 20);
            this.textBoxProxyUser.TabIndex = 60;
            // 
            // labelProxyPass
            // 
            this.labelProxyPass.Location = new System.Drawing.Point(10, 88);
            this.labelProxyPass.Name = "labelProxyPass";
            this.labelProxyPass.AutoSize = true;
            this.labelProxyPass.TabIndex = 61;
            this.labelProxyPass.Text = "Password:";
            // 
            // textBoxProxyPass
            // 
            this.textBoxProxyPass.Location = new System.Drawing.Point(170, 85);
            this.textBoxProxyPass.Name = "textBoxProxyPass";
            this.textBoxProxyPass.Size = new System.Drawing.Size(270, 20);
            this.textBoxProxyPass.UseSystemPasswordChar = true;
            this.textBoxProxyPass.TabIndex = 62;
            // 
            // labelProxyBypass
            // 
            this.labelProxyBypass.Location = new System.Drawing.Point(10, 114);
            this.labelProxyBypass.Name = "labelProxyBypass";
            this.labelProxyBypass.AutoSize = true;
            this.labelProxyBypass.TabIndex = 63;
            this.labelProxyBypass.Text = "Bypass (separated by ;):";
            // 
            // textBoxProxyBypass
            // 
            this.textBoxProxyBypass.Location = new System.Drawing.Point(170, 111);
            this.textBoxProxyBypass.Name = "textBoxProxyBypass";
            this.textBoxProxyBypass.Size = new System.Drawing.Size(270, 20);
            this.textBoxProxyBypass.TabIndex = 64;
            // 
            // labelCustomHttpHeaders
            // 
            this.labelCustomHttpHeaders.Location = new System.Drawing.Point(10, 13);
            this.labelCustomHttpHeaders.Name = "labelCustomHttpHeaders";
            this.labelCustomHttpHeaders.AutoSize = true;
            this.labelCustomHttpHeaders.TabIndex = 65;
            this.labelCustomHttpHeaders.Text = "Headers for Every Check:";
            // 
            // textBoxCustomHttpHeaders
            // 
            this.textBoxCustomHttpHeaders.Location = new System.Drawing.Point(170, 10);
            this.textBoxCustomHttpHeaders.Name = "textBoxCustomHttpHeaders";
            this.textBoxCustomHttpHeaders.Size = new System.Drawing.Size(270, 80);
            this.textBoxCustomHttpHeaders.Multiline = true;
            this.textBoxCustomHttpHeaders.AcceptsReturn = true;
            this.textBoxCustomHttpHeaders.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxCustomHttpHeaders.TabIndex = 66;
            // 
            // checkBoxSsl3
            // 
            this.checkBoxSsl3.Location = new System.Drawing.Point(170, 96);
            this.checkBoxSsl3.Name = "checkBoxSsl3";
            this.checkBoxSsl3.AutoSize = true;
            this.checkBoxSsl3.UseVisualStyleBackColor = true;
            this.checkBoxSsl3.TabIndex = 67;
            this.checkBoxSsl3.Text = "HTTPS: SSL 3";
            // 
            // checkBoxTls
            // 
            this.checkBoxTls.Location = new System.Drawing.Point(170, 119);
            this.checkBoxTls.Name = "checkBoxTls";
            this.checkBoxTls.AutoSize = true;
            this.checkBoxTls.UseVisualStyleBackColor = true;
            this.checkBoxTls.TabIndex = 68;
            this.checkBoxTls.Text = "HTTPS: TLS 1.0";
            // 
            // checkBoxTls11
            // 
            this.checkBoxTls11.Location = new System.Drawing.Point(170, 142);
            this.checkBoxTls11.Name = "checkBoxTls11";
            this.checkBoxTls11.AutoSize = true;
            this.checkBoxTls11.UseVisualStyleBackColor = true;
            this.checkBoxTls11.TabIndex = 69;
            this.checkBoxTls11.Text = "HTTPS: TLS 1.1";
            // 
            // checkBoxTls12
            // 
            this.checkBoxTls12.Location = new System.Drawing.Point(170, 165);
            this.checkBoxTls12.Name = "checkBoxTls12";
            this.checkBoxTls12.AutoSize = true;
            this.checkBoxTls12.UseVisualStyleBackColor = true;
            this.checkBoxTls12.TabIndex = 70;
            this.checkBoxTls12.Text = "HTTPS: TLS 1.2";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(316, 420);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.TabIndex = 71;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(397, 420);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.TabIndex = 72;
            this.buttonCancel.Text = "Cancel";
            // 
            // Pref
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 455);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControlPrefs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Pref";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            this.tabPageHttp.ResumeLayout(false);
            this.tabPageHttp.PerformLayout();
            this.tabPageProxy.ResumeLayout(false);
            this.tabPageProxy.PerformLayout();
            this.tabPageSMS.ResumeLayout(false);
            this.tabPageSMS.PerformLayout();
            this.tabPageEmail.ResumeLayout(false);
            this.tabPageEmail.PerformLayout();
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabControlPrefs.ResumeLayout(false);
            this.tabControlPrefs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
