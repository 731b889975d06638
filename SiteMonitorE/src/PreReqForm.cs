/*
 * Troubleshooting dialog that tests whether three assemblies load by their full names and shows
 * "Installed" or "Missing" for each, with one button per row that opens a download page through
 * MainWindow.OpenURL. The checks run once, in the constructor, and replace the labels'
 * "Checking..." text before the form is shown. CheckRequirements, CheckASPNET and TryInstallASPNET
 * are static, so they can be called without creating the form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SiteMonitorE
{
    /// <summary>
    /// Troubleshooting: the components the program needs, each with where to get it.
    /// </summary>
    public class PreReqForm : System.Windows.Forms.Form
    {
        public PreReqForm()
        {
            InitializeComponent();
            bool dbMissing, reportViewerMissing, aspnetMissing;
            CheckRequirements(out dbMissing, out reportViewerMissing, out aspnetMissing);
            // The status labels exist only after InitializeComponent, so these assignments must
            // follow it.
            this.labelStatusDb.Text = dbMissing ? "Missing" : "Installed";
            this.labelStatusReportViewer.Text = reportViewerMissing ? "Missing" : "Installed";
            this.labelStatusAspNet.Text = aspnetMissing ? "Missing" : "Installed";
        }

        /// <summary>
        /// Returns true when the assembly cannot be loaded. A load failure of any kind counts as
        /// missing, so an assembly that is present but fails to load is also reported missing.
        /// </summary>
        private static bool Missing(string assemblyName)
        {
            try
            {
                // The loaded assembly is discarded; only whether Load succeeded matters.
                Assembly.Load(assemblyName);
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Each out flag is true when its assembly could not be loaded, which the constructor shows
        /// as "Missing".
        /// </summary>
        public static void CheckRequirements(out bool dbMissing, out bool reportViewerMissing, out bool aspnetMissing)
        {
            dbMissing = Missing("System.Data.SqlServerCe, Version=4.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91");
            reportViewerMissing = Missing("Microsoft.ReportViewer.WinForms, Version=11.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91");
            // The ASP.NET test goes through CheckASPNET, so this flag and TryInstallASPNET follow
            // the same rule.
            aspnetMissing = CheckASPNET();
        }

        /// <summary>
        /// True when ASP.NET is missing.
        /// </summary>
        public static bool CheckASPNET()
        {
            return Missing("System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
        }

        /// <summary>
        /// Nothing can be enabled from here: true when ASP.NET is there.
        /// </summary>
        public static bool TryInstallASPNET()
        {
            // CheckASPNET returns true when System.Web is missing, so the negation is true only
            // when it loads.
            return !CheckASPNET();
        }

        private void buttonGetDb_Click(object sender, EventArgs e)
        {
            // The Get buttons only open a page and never refresh the status labels; the checks run
            // again only when a new form is created.
            MainWindow.OpenURL("http://www.microsoft.com/en-us/download/details.aspx?id=17876");
        }

        private void buttonGetReportViewer_Click(object sender, EventArgs e)
        {
            MainWindow.OpenURL("http://www.microsoft.com/en-us/download/details.aspx?id=35747");
        }

        private void buttonGetAspNet_Click(object sender, EventArgs e)
        {
            MainWindow.OpenURL("http://support.microsoft.com/kb/2736284");
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelDb;
        private System.Windows.Forms.Label labelStatusDb;
        private System.Windows.Forms.Button buttonGetDb;
        private System.Windows.Forms.Label labelReportViewer;
        private System.Windows.Forms.Label labelStatusReportViewer;
        private System.Windows.Forms.Button buttonGetReportViewer;
        private System.Windows.Forms.Label labelAspNet;
        private System.Windows.Forms.Label labelStatusAspNet;
        private System.Windows.Forms.Button buttonGetAspNet;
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
            this.labelDb = new System.Windows.Forms.Label();
            this.labelStatusDb = new System.Windows.Forms.Label();
            this.buttonGetDb = new System.Windows.Forms.Button();
            this.labelReportViewer = new System.Windows.Forms.Label();
            this.labelStatusReportViewer = new System.Windows.Forms.Label();
            this.buttonGetReportViewer = new System.Windows.Forms.Button();
            this.labelAspNet = new System.Windows.Forms.Label();
            this.labelStatusAspNet = new System.Windows.Forms.Label();
            this.buttonGetAspNet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDb
            // 
            this.labelDb.Location = new System.Drawing.Point(12, 20);
            this.labelDb.Name = "labelDb";
            this.labelDb.AutoSize = true;
            this.labelDb.TabIndex = 0;
            this.labelDb.Text = "Microsoft SQL Server CE";
            // 
            // labelStatusDb
            // 
            this.labelStatusDb.Location = new System.Drawing.Point(200, 20);
            this.labelStatusDb.Name = "labelStatusDb";
            this.labelStatusDb.AutoSize = true;
            this.labelStatusDb.TabIndex = 1;
            this.labelStatusDb.Text = "Checking...";
            // 
            // buttonGetDb
            // 
            this.buttonGetDb.Location = new System.Drawing.Point(297, 15);
            this.buttonGetDb.Name = "buttonGetDb";
            this.buttonGetDb.Size = new System.Drawing.Size(75, 23);
            this.buttonGetDb.UseVisualStyleBackColor = true;
            this.buttonGetDb.TabIndex = 2;
            this.buttonGetDb.Text = "Get";
            this.buttonGetDb.Click += new System.EventHandler(this.buttonGetDb_Click);
            // 
            // labelReportViewer
            // 
            this.labelReportViewer.Location = new System.Drawing.Point(12, 52);
            this.labelReportViewer.Name = "labelReportViewer";
            this.labelReportViewer.AutoSize = true;
            this.labelReportViewer.TabIndex = 3;
            this.labelReportViewer.Text = "Microsoft Report Viewer";
            // 
            // labelStatusReportViewer
            // 
            this.labelStatusReportViewer.Location = new System.Drawing.Point(200, 52);
            this.labelStatusReportViewer.Name = "labelStatusReportViewer";
            this.labelStatusReportViewer.AutoSize = true;
            this.labelStatusReportViewer.TabIndex = 4;
            this.labelStatusReportViewer.Text = "Checking...";
            // 
            // buttonGetReportViewer
            // 
            this.buttonGetReportViewer.Location = new System.Drawing.Point(297, 47);
            this.buttonGetReportViewer.Name = "buttonGetReportViewer";
            this.buttonGetReportViewer.Size = new System.Drawing.Size(75, 23);
            this.buttonGetReportViewer.UseVisualStyleBackColor = true;
            this.buttonGetReportViewer.TabIndex = 5;
            this.buttonGetReportViewer.Text = "Get";
            this.buttonGetReportViewer.Click += new System.EventHandler(this.buttonGetReportViewer_Click);
            // 
            // labelAspNet
            // 
            this.labelAspNet.Location = new System.Drawing.Point(12, 84);
            this.labelAspNet.Name = "labelAspNet";
            this.labelAspNet.AutoSize = true;
            this.labelAspNet.TabIndex = 6;
            this.labelAspNet.Text = "Microsoft ASP.NET 4.5";
            // 
            // labelStatusAspNet
            // 
            this.labelStatusAspNet.Location = new System.Drawing.Point(200, 84);
            this.labelStatusAspNet.Name = "labelStatusAspNet";
            this.labelStatusAspNet.AutoSize = true;
            this.labelStatusAspNet.TabIndex = 7;
            this.labelStatusAspNet.Text = "Checking...";
            // 
            // buttonGetAspNet
            // 
            this.buttonGetAspNet.Location = new System.Drawing.Point(297, 79);
            this.buttonGetAspNet.Name = "buttonGetAspNet";
            this.buttonGetAspNet.Size = new System.Drawing.Size(75, 23);
            this.buttonGetAspNet.UseVisualStyleBackColor = true;
            this.buttonGetAspNet.TabIndex = 8;
            this.buttonGetAspNet.Text = "Get";
            this.buttonGetAspNet.Click += new System.EventHandler(this.buttonGetAspNet_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(297, 115);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Close";
            // 
            // PreReqForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(384, 150);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonGetAspNet);
            this.Controls.Add(this.labelStatusAspNet);
            this.Controls.Add(this.labelAspNet);
            this.Controls.Add(this.buttonGetReportViewer);
            this.Controls.Add(this.labelStatusReportViewer);
            this.Controls.Add(this.labelReportViewer);
            this.Controls.Add(this.buttonGetDb);
            this.Controls.Add(this.labelStatusDb);
            this.Controls.Add(this.labelDb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PreReqForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Troubleshooting | Required Components";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
