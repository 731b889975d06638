/*
 * Tests the monitor's Windows Forms front end by opening its windows and dialogs for real and
 * driving them from code. The Ui helper hooks Application.Idle: a modal dialog or message box runs
 * its own message loop, so the hook fires while the show call is still blocked. Each step then
 * acts on the newest form, for example by typing into controls found by name and clicking buttons.
 * Private members are read through reflection. The tests check the values the dialogs hand back or
 * the files they write, which the service side reads later.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SiteMonitorE.Common;
using Xunit;

namespace SiteMonitorE.Tests
{
    /// <summary>
    /// Drives the window's modal dialogs as a user would: each time the UI is idle, the next step
    /// gets the newest open form (a dialog, or a message box it raised).
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Steps run in order, one per newly shown form, and show's result is returned. In the
        /// add-site test, step one clicks OK on the dialog and a refusal box appears. Step two
        /// closes the box. The dialog is then topmost again but is no longer the last form handled,
        /// so step three runs on it.
        /// </summary>
        public static T Drive<T>(Func<T> show, params Action<Form>[] steps)
        {
            int next = 0;
            Form last = null;
            EventHandler idle = (s, e) =>
            {
                // Extra idle ticks after all steps have run, or with no form open, do nothing.
                if (next >= steps.Length || Application.OpenForms.Count == 0)
                    return;
                Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                // Idle fires many times while one form is open, so the last form handled is
                // remembered and a step runs only when a different visible form comes to the top.
                if (top == last || !top.Visible)
                    return;
                last = top;
                steps[next++](top);
            };
            Application.Idle += idle;
            try
            {
                return show();
            }
            finally
            {
                // Unhooking in finally keeps a failed show from leaving the handler on, where it
                // could drive dialogs in later tests.
                Application.Idle -= idle;
            }
        }

        public static T Get<T>(Form f, string name) where T : Control
        {
            // The search goes through nested containers. A name that matches nothing makes the [0]
            // index throw instead of returning null.
            return (T)f.Controls.Find(name, true)[0];
        }

        public static void Click(Form f, string button)
        {
            Get<Button>(f, button).PerformClick();
        }

        public static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name. A wrong name gives null from GetField, so
            // the GetValue call throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }

    public class WindowTests
    {
        [Fact]
        public void MainWindowLoadsItsResources()
        {
            using (MainWindow w = new MainWindow())
            {
                // The status image list must hold 4 images, and the tray icon, stop button and
                // window icon must all be set, which shows the form's resources loaded.
                Assert.Equal(4, Ui.Field<ImageList>(w, "imageListStatus").Images.Count);
                Assert.NotNull(Ui.Field<NotifyIcon>(w, "notifyIcon1").Icon);
                Assert.NotNull(Ui.Field<ToolStripButton>(w, "tsbtnStop").Image);
                Assert.NotNull(w.Icon);
            }
        }

        /// <summary>
        /// Starts the window over the test host's folder, answering its "start the stopped
        /// service?" question with Cancel.
        /// </summary>
        static MainWindow StartWindow()
        {
            // The window works in the test host's own folder, so it needs Data and Logs there and
            // a sites file, seeded from Utilities.constDS only if none exists yet.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            Directory.CreateDirectory(Path.Combine(root, "Logs"));
            if (!File.Exists(Path.Combine(root, "Data", "SME_sites.xml")))
                File.WriteAllText(Path.Combine(root, "Data", "SME_sites.xml"), Utilities.constDS);
            MainWindow w = new MainWindow();
            // Show is not modal, but the question box raised while showing runs its own loop, and
            // this single step closes it.
            Ui.Drive(() => { w.Show(); return true; }, box => box.Close());
            return w;
        }

        [Fact]
        public void WindowSizeAndColumnWidthsAreRememberedAcrossStarts()
        {
            // Removing the saved preferences makes the first start begin from defaults, so the
            // second start can only get 900x500 and a 150 wide column from what the first close
            // saved.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "EPref.xml"));
            MainWindow w = StartWindow();
            w.Size = new System.Drawing.Size(900, 500);
            Ui.Field<ListView>(w, "listViewCS").Columns[1].Width = 150;
            w.Close();

            w = StartWindow();
            try
            {
                Assert.Equal(900, w.Width);
                Assert.Equal(500, w.Height);
                Assert.Equal(150, Ui.Field<ListView>(w, "listViewCS").Columns[1].Width);
            }
            finally { w.Close(); }
        }

        [Fact]
        public void ActivityTabShowsTheLogOfThePreferencesLogFolder()
        {
            // Points the preferences the window will load at a fresh temp log folder, then writes
            // one activity line there. The text box can only contain it if the window reads the
            // log from that folder.
            string conf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", Preferences.PrefFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(conf));
            Preferences p = Preferences.Load(conf);
            p.logFolder = LocalServers.TempDir();
            Preferences.Save(conf, p);
            File.WriteAllText(Path.Combine(p.logFolder, ActivityLog.FName), "[2026-01-01 10:00:00Z] INFO: : Check Completed.\n");
            MainWindow w = StartWindow();
            try
            {
                Assert.Contains("Check Completed.", Ui.Field<RichTextBox>(w, "richTBoxActivity").Text);
            }
            finally { w.Close(); }
        }

        [Fact]
        public void StatusPollingGoesOnWhenItReachesTheWindowBeforeItIsShown()
        {
            // The window is created but never shown. After 3 seconds the status thread taken from
            // the private field must still be alive.
            using (MainWindow w = new MainWindow())
            {
                Thread poll = Ui.Field<Thread>(w, "_backgroundWorkThread");
                Thread.Sleep(3000);
                Assert.True(poll.IsAlive);
            }
        }

        /// <summary>
        /// The service is seen as running (its lock file holds this process's pid) while nothing
        /// answers on its port.
        /// </summary>
        [Fact]
        public void CommandsTellTheUserWhenTheServiceCannotBeReached()
        {
            // Both ports are fresh free ones, so nothing listens on the remoting port. The single
            // site points at port 1 on localhost, and the lock file holds this process's id.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            string lockFile = Path.Combine(root, "SiteMonitorEnterprise.lock");
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            PortConf.Save(Path.Combine(root, "Data", PortConf.PortsFileName), new PortConf { RemotingPort = LocalServers.FreePort(), WebPort = LocalServers.FreePort() });
            urllist sites = new urllist();
            SitesWorkFixture.AddSite(sites, "Shop", "http://127.0.0.1:1/", "", "Web", "");
            sites.WriteXml(Path.Combine(root, "Data", "SME_sites.xml"));
            File.WriteAllText(lockFile, System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
            MainWindow w = new MainWindow();
            try
            {
                w.Show();
                string said = null;
                // Message boxes here keep their text in a private field. Each read stores it in
                // said and closes the box so the blocked click returns.
                Action<Form> read = box => { said = Ui.Field<string>(box, "msgbox_text"); box.Close(); };
                // The click is wrapped to return true only because Drive needs a result type.
                Func<string, bool> click = item => { Ui.Field<ToolStripItem>(w, item).PerformClick(); return true; };

                // With nothing selected, the content command must ask for a selection. After item
                // 0 is selected, it reports that no content has come back for that site.
                Ui.Drive(() => click("lastReturnedContentToolStripMenuItem"), read);
                Assert.Equal("Please select a Site/Host from the list.", said);
                Ui.Field<ListView>(w, "listViewCS").Items[0].Selected = true;
                Ui.Drive(() => click("lastReturnedContentToolStripMenuItem"), read);
                Assert.Equal("No Content available for this monitor", said);

                // Reaching the unreachable service must produce a failure message, not an
                // exception.
                Ui.Drive(() => click("testServiceConnectivityToolStripMenuItem"), read);
                Assert.StartsWith("SiteMonitor Enterprise Service failed to connect", said);

                // Renames the site through the edit dialog. Reading the sites file back proves the
                // change was written to disk, not just to the list.
                Ui.Drive(() => click("toolStripButton2"), f =>
                {
                    Ui.Get<TextBox>(f, "textBoxName").Text = "Shop 2";
                    Ui.Click(f, "buttonOK");
                });
                sites = new urllist();
                sites.ReadXml(Path.Combine(root, "Data", "SME_sites.xml"));
                Assert.Equal("Shop 2", sites.Tables[0].Rows[0]["name"]);
            }
            finally
            {
                w.Close();
                // The lock file is deleted even on failure, so later tests do not see the service
                // as running.
                File.Delete(lockFile);
            }
        }

        [Fact]
        public void AddSiteRefusesAnEmptyNameAndReturnsTheValuesTyped()
        {
            // Every ref value starts empty except verb GET and interval 5. Fields no step touches
            // must come back unchanged, which the interval of 5 in the final assertion checks.
            string name = "", url = "", match = "", group = "", emailAdd = "", smsAdd = "", user = "", pass = "", scmatch = "";
            string verb = "GET", contentType = "", headers = "", sendData = "";
            int interval = 5;
            bool email = true, sms = true, eCred = false, allowRedirect = true;
            bool refused = false;
            DialogResult res = Ui.Drive(() => AddSite.ShowAddDialog(new[] { new GROUP("Web"), new GROUP("Mail") }, ref name, ref url, ref match, ref interval,
                ref group, ref emailAdd, ref smsAdd, ref email, ref sms, ref eCred, ref user, ref pass, ref scmatch, ref verb, ref contentType,
                ref headers, ref sendData, ref allowRedirect, new Preferences()),
                f =>
                {
                    // The group box lists exactly the two groups passed in. Only the URL is typed,
                    // so OK with an empty name must raise the refusal box that the next step
                    // records.
                    Assert.Equal(2, Ui.Get<ComboBox>(f, "comboBoxGroup").Items.Count);
                    Ui.Get<TextBox>(f, "textBoxURL").Text = "http://127.0.0.1/";
                    Ui.Click(f, "buttonOK");
                },
                box => { refused = true; box.Close(); },
                f =>
                {
                    Ui.Get<TextBox>(f, "textBoxName").Text = "Shop";
                    Ui.Get<TextBox>(f, "textBoxStatusCode").Text = "200";
                    Ui.Get<ComboBox>(f, "comboBoxGroup").Text = "Mail";
                    Ui.Get<ComboBox>(f, "comboBoxVerb").Text = "POST";
                    Ui.Get<TextBox>(f, "textBoxSendData").Text = "a=1";
                    Ui.Get<CheckBox>(f, "checkBoxCred").Checked = true;
                    Ui.Get<TextBox>(f, "textBoxPass").Text = "pw";
                    Ui.Get<CheckBox>(f, "checkBoxRedirect").Checked = false;
                    Ui.Click(f, "buttonOK");
                });
            Assert.True(refused);
            Assert.Equal(DialogResult.OK, res);
            // Each expected value is paired by position with the control that set it, for example
            // "200" from textBoxStatusCode landing in scmatch.
            Assert.Equal(new object[] { "Shop", "http://127.0.0.1/", "200", "Mail", "POST", "a=1", true, "pw", false, 5 },
                new object[] { name, url, scmatch, group, verb, sendData, eCred, pass, allowRedirect, interval });
        }

        [Fact]
        public void EditGroupRenamesTheGroupOnEveryRow()
        {
            // Rows hold only a group value. "Web" appears twice so the test can show that every
            // matching row is renamed, while "Mail" stays as it was.
            urllist ds = new urllist();
            foreach (string g in new[] { "Web", "Mail", "Web" })
            {
                DataRow dr = ds.Tables[0].NewRow();
                dr["group"] = g;
                ds.Tables[0].Rows.Add(dr);
            }
            DialogResult res = Ui.Drive(() => EditGroup.ShowEditGroup(ref ds), f =>
            {
                Ui.Get<ComboBox>(f, "comboBoxGroup").SelectedItem = "Web";
                Ui.Get<TextBox>(f, "textBoxNewName").Text = "Shops";
                Ui.Click(f, "buttonOK");
            });
            Assert.Equal(DialogResult.OK, res);
            Assert.Equal(new[] { "Shops", "Mail", "Shops" }, new[] { 0, 1, 2 }.Select(i => (string)ds.Tables[0].Rows[i]["group"]));
        }

        [Fact]
        public void EmailTemplateEditorSavesWhatTheServiceReads()
        {
            string data = LocalServers.TempDir();
            Ui.Drive(() => EmailTemplateEditor.ShowEmailTemplateEditor(data), f =>
            {
                // Template placeholders are saved as typed. A fresh EmailNotificationTemplate over
                // the same folder must expand #NAME# to "Shop" and #WCR# to "Failed", which gives
                // "Shop is Failed".
                Ui.Get<TextBox>(f, "textBoxSubject").Text = "#NAME# is #WCR#";
                Ui.Get<TextBox>(f, "textBoxBody").Text = "At #TIME#: #URL##EQ#";
                Ui.Click(f, "buttonSave");
            });
            EmailNotificationTemplate t = new EmailNotificationTemplate(data);
            Assert.Equal("Shop is Failed", t.GetSubjectText(DateTime.Now, "Shop", "http://a", WebCheckResult.Failed, "is down", null));
            Assert.StartsWith("At ", t.GetMessageText(DateTime.Now, "Shop", "http://a", WebCheckResult.Failed, "is down", null));
            Assert.Contains(": http://a=", t.GetMessageText(DateTime.Now, "Shop", "http://a", WebCheckResult.Failed, "is down", null));
        }

        [Fact]
        public void PreferencesStorePasswordsTheWayTheirReadersDecryptThem()
        {
            Preferences p = new Preferences();
            // The dialog writes into the Preferences passed by ref. The assertions then decrypt
            // each stored password through the same path its reader uses.
            bool ok = Ui.Drive(() => Pref.ShowPrefs(ref p, LocalServers.TempDir()), f =>
            {
                Ui.Get<CheckBox>(f, "checkBoxUseProxy").Checked = true;
                Ui.Get<TextBox>(f, "textBoxProxyAddress").Text = "http://127.0.0.1:3128";
                Ui.Get<TextBox>(f, "textBoxProxyPass").Text = "proxy pw";
                Ui.Get<TextBox>(f, "textBoxEmailPass").Text = "mail pw";
                // Provider index 2 must make ConstructGateway build an SMSG_Twilio.
                Ui.Get<ComboBox>(f, "comboBoxSmsProvider").SelectedIndex = 2;
                Ui.Get<TextBox>(f, "textBoxCustomHttpHeaders").Text = "X-A: 1";
                Ui.Click(f, "buttonOK");
            });
            Assert.True(ok);
            Assert.Equal("proxy pw", Preferences.GetProxySettings(p).Pass);
            Assert.Equal("mail pw", EncDec.decrypt(p.emailpass, "<EMAIL_PASSWORD_KEY>"));
            Assert.IsType<SMSG_Twilio>(SMSGateway.ConstructGateway(p));
            Assert.Equal("X-A: 1", p.customHttpHeaders);
        }

        [Fact]
        public void LicenceInputReturnsTheKeyTyped()
        {
            string key = "";
            // The key typed into the box comes back through the ref argument, together with OK.
            DialogResult res = Ui.Drive(() => InputForm.ShowInputDialog("Licence", "Enter Licence Key: ", ref key), f =>
            {
                Ui.Get<TextBox>(f, "textBoxValue").Text = "AAAA-BBBB";
                Ui.Click(f, "buttonOK");
            });
            Assert.Equal(DialogResult.OK, res);
            Assert.Equal("AAAA-BBBB", key);
        }

        [Fact]
        public void ColumnSorterSortsTheListByTheClickedColumn()
        {
            using (Form f = new Form())
            {
                // The form is shown so the list view gets a window handle before items are added
                // and sorted.
                ListView lv = new ListView { View = View.Details };
                f.Controls.Add(lv);
                f.Show();
                ListViewColumnSorter sorter = new ListViewColumnSorter();
                lv.ListViewItemSorter = sorter;
                foreach (string[] row in new[] { new[] { "OK", "b" }, new[] { "Failed", "c" }, new[] { "NoMatch", "a" } })
                    lv.Items.Add(new ListViewItem(row));
                // Column 1 holds b, c and a, so ascending order must give a, b, c. Switching the
                // same sorter to Descending and sorting again must reverse that.
                sorter.SortColumn = 1;
                sorter.Order = SortOrder.Ascending;
                lv.Sort();
                Assert.Equal(new[] { "a", "b", "c" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                sorter.Order = SortOrder.Descending;
                lv.Sort();
                Assert.Equal(new[] { "c", "b", "a" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }
    }
}
