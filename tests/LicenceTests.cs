/*
 * Exercises the free-version banner on AmForm, the licence-code entry form and the admin pages
 * against a local licence server that each test instance starts on a free port. The constructor
 * points the LicenseServerUrl app setting at that server and replaces Log.MessageBoxHandler with a
 * recorder, so a message box becomes an entry in mShown and returns OK without blocking. Dispose
 * clears both and stops the server. Each test drives the forms directly, then compares the
 * requests the server logged with the messages recorded.
 */
extern alias licstub;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using dradevex;
using dradevex.gui;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>Free-version banner and licence screens (issue 14), against the refusing licence-server stand-in.</summary>
    public class LicenceTests : IDisposable
    {
        private readonly licstub::LicenseServer.LicenseServer mServer;
        private readonly string mUrl;
        /// <summary>
        /// Each entry is "title: text", so a test can recover the title by cutting at the first
        /// colon.
        /// </summary>
        private readonly List<string> mShown = new List<string>();

        public LicenceTests()
        {
            int port = J2meIoTests.freePort();
            mServer = new licstub::LicenseServer.LicenseServer(port);
            mUrl = "http://127.0.0.1:" + port + "/license";
            System.Configuration.ConfigurationManager.AppSettings.Get("LicenseServerUrl"); // loads the configuration
            FileAccessTests.SetAppSetting("LicenseServerUrl", mUrl);
            // Returning OK lets any code that asks the user carry on as if confirmed; the button
            // and icon arguments are ignored.
            Log.MessageBoxHandler = (info, title, b, i) => { mShown.Add(title + ": " + info); return DialogResult.OK; };
        }

        public void Dispose()
        {
            Log.MessageBoxHandler = null;
            FileAccessTests.SetAppSetting("LicenseServerUrl", null);
            mServer.Dispose();
        }

        /// <summary>
        /// Runs the message loop in 10 ms steps until ms milliseconds pass, so work that happens on
        /// the UI thread after Show can finish; Pump(100) gives about ten DoEvents passes.
        /// </summary>
        static void Pump(int ms)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// OnLinkClicked is protected, so reflection raises the LinkClicked handling for the
        /// label's first link as a mouse click would.
        /// </summary>
        static void Click(LinkLabel l) =>
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(l, new object[] { new LinkLabelLinkClickedEventArgs(l.Links[0]) });

        [Fact]
        public void BannerShowsWhileFlagIsSetAndHandsLinksOn()
        {
            // The flag is static and read by every AmForm, so it is saved here and restored in
            // finally for later tests.
            bool old = AmForm.InsertNotRegisteredSplash;
            string dir = Path.Combine(Path.GetTempPath(), "h13lic_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "urls.txt");
            // The script appends its first argument to urls.txt; the test expects opened URLs to
            // go to the program named in BROWSER, so each URL lands as one line in the log.
            File.WriteAllText(Path.Combine(dir, "browser.sh"), "#!/bin/sh\necho \"$1\" >> " + log + "\n");
            // A file written by WriteAllText is not executable, so chmod is needed before BROWSER
            // can run it.
            Process.Start("chmod", "+x " + Path.Combine(dir, "browser.sh")).WaitForExit();
            string oldBrowser = Environment.GetEnvironmentVariable("BROWSER");
            Environment.SetEnvironmentVariable("BROWSER", Path.Combine(dir, "browser.sh"));
            try
            {
                AmForm.InsertNotRegisteredSplash = false;
                using (var heli = new AmForm())
                {
                    heli.Show();
                    // With the flag off, no RegisterInfo control may be added.
                    Assert.Empty(LcduiTests.All(heli).OfType<RegisterInfo>());
                }
                AmForm.InsertNotRegisteredSplash = true;
                using (var form = new AmForm { ClientSize = new System.Drawing.Size(500, 100) })
                {
                    var ok = new Button { Text = "OK", Location = new System.Drawing.Point(10, 10) };
                    form.Controls.Add(ok);
                    form.Show();
                    var banner = LcduiTests.All(form).OfType<RegisterInfo>().Single();
                    // The banner goes above the existing controls: the button at 10 moves to 10
                    // plus the banner height, and the client height grows by the same amount.
                    Assert.Equal(10 + banner.Height, ok.Top);
                    Assert.Equal(100 + banner.Height, form.ClientSize.Height);
                    Assert.Contains(LcduiTests.All(banner).OfType<Label>(), l => l.Text == "Du verwendest die kostenlose Version des ape@map desktop.");
                    var links = LcduiTests.All(banner).OfType<LinkLabel>().ToList();
                    Click(links.Single(l => l.Text == "Einschränkungen der kostenlosen Version..."));
                    Click(links.Single(l => l.Text == "ape@map freischalten"));
                    // Single also checks that the second link opened exactly one licence entry
                    // form.
                    var enter = Application.OpenForms.OfType<zaltalin.license.EnterLicenseCode>().Single();
                    enter.Close();
                }
                RegisterInfo.download();
                RegisterInfo.downloadPlugin();
                // The browser script runs in its own process, so the log is polled for up to five
                // seconds until all three URLs arrive.
                var sw = Stopwatch.StartNew();
                while ((!File.Exists(log) || File.ReadAllLines(log).Length < 3) && sw.ElapsedMilliseconds < 5000) Thread.Sleep(50);
                // The three URLs can be written in any order; sorting by length gives a fixed
                // order to compare.
                Assert.Equal(new[] { "http://product.example/unregistered.shtml", "http://product.example/downloads/apemap.msi", "http://product.example/downloads/apemap_plugin_setup.msi" },
                    File.ReadAllLines(log).OrderBy(u => u.Length));
            }
            finally
            {
                AmForm.InsertNotRegisteredSplash = old;
                Environment.SetEnvironmentVariable("BROWSER", oldBrowser);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EnteredCodeIsSentAndRefused()
        {
            using (var form = new zaltalin.license.EnterLicenseCode())
            {
                form.Show();
                var all = LcduiTests.All(form).ToList();
                // The spaces around the code must be trimmed before sending, as the expected
                // request shows.
                all.OfType<TextBox>().Single(t => t.Name == "Code").Text = " ABCD-1234 ";
                all.OfType<Button>().Single(b => b.Text == "Freischalten").PerformClick();
                // Nothing has set a password, so the user magic goes out empty.
                Assert.Contains("register usermagic= code=ABCD-1234", mServer.Requests);
                string refusal = "Der Lizenzserver lehnt \"register\" ab: der Code \"ABCD-1234\" ist nicht gültig (dieser Server vergibt und prüft keine Lizenzen).";
                Assert.Equal(refusal, all.OfType<Label>().Single(l => l.Name == "Status").Text);
                // The refusal must appear both in the Status label and exactly once as a message
                // box.
                Assert.Equal(new[] { "ape@map freischalten: " + refusal }, mShown);
            }
        }

        [Fact]
        public void AdminPageConnectsToSettingsUrlAndReportsRefusals()
        {
            using (var admin = new zaltalin.ServerAccess.admin.AdminMainPage())
            {
                admin.Show();
                // Showing the page starts a connect that only completes once the message loop
                // runs.
                Pump(100);
                Assert.Equal(new[] { "beginsession usermagic=" }, mServer.Requests);
                Assert.Equal("Verbinden: Der Lizenzserver lehnt \"beginsession\" ab (dieser Server vergibt und prüft keine Lizenzen).", mShown.Single());
                var buttons = LcduiTests.All(admin).OfType<Button>().ToList();
                // The settings window: the password is sent as the user magic on the next connect.
                buttons.Single(b => b.Text == "...").PerformClick();
                var settings = Application.OpenForms.OfType<zaltalin.ServerAccess.admin.LicenseServerSettings>().Single();
                Assert.Equal(mUrl, settings.Url);
                settings.Password = "geheim";
                settings.Close();
                // Closing the settings window must leave it alive, so Password survives for the
                // next connect; it is disposed explicitly at the end.
                Assert.False(settings.IsDisposed);
                buttons.Single(b => b.Text == "Connect").PerformClick();
                Assert.Equal("beginsession usermagic=geheim", mServer.Requests.Last());

                buttons.Single(b => b.Text == "LizenServer").PerformClick();
                using (var test = Application.OpenForms.OfType<zaltalin.ServerAccess.admin.LicenseServerTestForm>().Single())
                {
                    test.execute();
                    Assert.Equal("createcodes usermagic=geheim count=1", mServer.Requests.Last());
                    Assert.StartsWith("Der Lizenzserver lehnt \"createcodes\" ab", LcduiTests.All(test).OfType<TextBox>().Single(t => t.Name == "Result").Text);
                }
                buttons.Single(b => b.Text == "Components").PerformClick();
                Pump(200);
                using (Application.OpenForms.OfType<zaltalin.ServerAccess.admin.ComponentsForm>().Single())
                    Assert.Equal("components usermagic=geheim", mServer.Requests.Last());
                // Two connects, the server test and the components window each raised one refusal
                // box, in that order.
                Assert.Equal(new[] { "Verbinden", "Verbinden", "Lizenzserver testen", "Komponenten" }, mShown.Select(s => s.Substring(0, s.IndexOf(':'))));
                settings.Dispose();
            }
        }
    }
}
