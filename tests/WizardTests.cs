/*
 * Tests for the setup wizard. Each test puts a Wizard on a form, wraps each InfoContainer in its
 * own page and shows the form. It then clicks Next and Back and checks which container is current,
 * the texts shown and the form's DialogResult. The constructor gives every test instance its own
 * temporary profile with a copied phones.xml and sends Log message boxes into a list, so warnings
 * can be asserted without a dialog blocking the run. Dispose undoes this. Phone tests build a fake
 * phone folder, point PhoneFolders at it and poll with waitFor until a page notices it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dradevex;
using dradevex.util;
using Gui.Wizard;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The setup wizard's pages, each in a wizard on a form, driven by its buttons.</summary>
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named temporary folder for each test instance, so runs never share profile
        /// files; Dispose deletes it with everything in it.
        /// </summary>
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The text of each message box Log would have shown, in order; tests check the last entry.
        /// </summary>
        private readonly List<string> mMessages = new List<string>();
        private Form mForm;
        private Wizard mWizard;

        public WizardTests()
        {
            Directory.CreateDirectory(mRoot);
            Properties.createInstance(Path.Combine(mRoot, "profile"));
            // Copies into the profile folder given to createInstance, so it relies on that folder
            // existing after the previous call.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phones.xml"), Path.Combine(mRoot, "profile", "phones.xml"));
            // Always answers OK, so code that asks the user goes on as if confirmed.
            Log.MessageBoxHandler = (info, title, buttons, icon) => { mMessages.Add(info); return DialogResult.OK; };
        }

        public void Dispose()
        {
            if (mForm != null)
                mForm.Dispose();
            // Clears the static hook and the PhoneFolders setting, which outlive this instance,
            // before the folder is removed.
            Log.MessageBoxHandler = null;
            FileAccessTests.SetAppSetting("PhoneFolders", null);
            Directory.Delete(mRoot, true);
        }

        /// <summary>
        /// Pages are added in argument order, and that is the order Next walks through them.
        /// </summary>
        private void open(params InfoContainer[] contents)
        {
            mForm = new Form { Size = new Size(760, 480), Text = "Einrichtung" };
            mWizard = new Wizard { Dock = DockStyle.Fill };
            mForm.Controls.Add(mWizard);
            foreach (InfoContainer content in contents)
            {
                var page = new WizardPage();
                mWizard.Controls.Add(page);
                page.Controls.Add(content);
            }
            mForm.Show();
            // The do-while body runs at least once, so this pumps pending messages once with a
            // condition that is already true, letting the shown form settle.
            waitFor(() => true);
        }

        private static InfoPageRtf rtfPage(string document)
        {
            return new InfoPageRtf { RtfDocumentName = document };
        }

        /// <summary>
        /// Pumps Windows messages and sleeps 20 ms per round until the condition holds or 15 s have
        /// passed, then asserts it. A condition that is true after three rounds returns in about 60
        /// ms; one that never holds fails the test after about 15 s.
        /// </summary>
        private static void waitFor(Func<bool> condition)
        {
            var sw = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            } while (!condition() && sw.ElapsedMilliseconds < 15000);
            Assert.True(condition());
        }

        /// <summary>A folder that holds a phone's navbr folder (with navbr.info), found through PhoneFolders.</summary>
        private string phone()
        {
            string phone = Path.Combine(mRoot, "phone");
            Directory.CreateDirectory(Path.Combine(phone, "navbr"));
            File.WriteAllText(Path.Combine(phone, "navbr", "navbr.info"), "deviceid=dev1\nmicroedition.platform=TestPhone\n");
            // Returns the navbr subfolder, which is what the pages report as their root directory.
            FileAccessTests.SetAppSetting("PhoneFolders", phone);
            return Path.Combine(phone, "navbr");
        }

        [Fact]
        public void InfoPageShowsItsRtfText()
        {
            InfoPageRtf welcome = rtfPage("Welcome.rtf"), connect = rtfPage("ConnectInfo.rtf");
            open(welcome, connect);
            Assert.Contains("Willkommen", welcome.Controls.OfType<RichTextBox>().Single().Text);
            // Back is disabled on the first page.
            Assert.False(mWizard.BackButton.Enabled);
            mWizard.NextButton.PerformClick();
            Assert.Same(connect, mWizard.CurrentPage.GetContainer());
            Assert.Contains("256 MB", connect.Controls.OfType<RichTextBox>().Single().Text);
            // On the last page the Next button reads "Fertig".
            Assert.Equal("Fertig", mWizard.NextButton.Text);
            mWizard.BackButton.PerformClick();
            Assert.Same(welcome, mWizard.CurrentPage.GetContainer());
        }

        [Fact]
        public void DocuPageStepsThroughItsPagesAndTheTesterSkipsAPage()
        {
            InfoPageRtf welcome = rtfPage("Welcome.rtf"), skipped = rtfPage("ConnectInfo.rtf");
            var docu = new DocuWebPage { Mode = "install" };
            open(welcome, skipped, docu);
            // The tester is set after the pages exist, and it rejects only the skipped container.
            mWizard.PageTester = new WizardPageTesterMethodBased(p => p.GetContainer() != skipped);
            mWizard.NextButton.PerformClick();
            Assert.Same(docu, mWizard.CurrentPage.GetContainer());
            // DocuWebPage steps through its own pages inside one wizard page, so the current
            // container stays the same.
            mWizard.NextButton.PerformClick(); // docu page 2
            Assert.Same(docu, mWizard.CurrentPage.GetContainer());
            mWizard.BackButton.PerformClick(); // docu page 1
            Assert.Same(docu, mWizard.CurrentPage.GetContainer());
            mWizard.BackButton.PerformClick();
            Assert.Same(welcome, mWizard.CurrentPage.GetContainer());
            mWizard.NextButton.PerformClick();
            mWizard.NextButton.PerformClick();
            // From welcome, the three clicks lead into the docu container, on to its second page
            // and then past it. The OK DialogResult shows the wizard ended.
            mWizard.NextButton.PerformClick(); // past the last docu page: the wizard ends
            Assert.Equal(DialogResult.OK, mForm.DialogResult);
        }

        [Fact]
        public void TypeTesterSkipsThePagesOfItsTypes()
        {
            InfoPageRtf welcome = rtfPage("Welcome.rtf"), connect = rtfPage("ConnectInfo.rtf");
            open(welcome, new DocuWebPage { Mode = "install" }, connect);
            // Skips pages whose container is of a listed type, so Next jumps from welcome straight
            // to connect.
            mWizard.PageTester = new WizardPageTesterTypeBased(new[] { typeof(DocuWebPage) });
            mWizard.NextButton.PerformClick();
            Assert.Same(connect, mWizard.CurrentPage.GetContainer());
        }

        [Fact]
        public void PhoneChoiceSetsTheConnectionModes()
        {
            var selection = new PhoneSelectionPage();
            var connect = new PhoneConnectionPage2();
            open(selection, connect);
            Assert.Equal("Handy-Modell", selection.Controls.OfType<MobilephoneGroupBox>().Single().Text);
            mWizard.NextButton.PerformClick();
            // Next does not leave the page while no phone is chosen.
            Assert.Same(selection, mWizard.CurrentPage.GetContainer()); // no phone chosen yet
            selection.Controls.OfType<MobilephoneGroupBox>().Single().setVendorAndPhone("Android", "Android (Wlan)");
            Assert.Equal("Android", selection.Vendor);
            Assert.Equal("Android (Wlan)", selection.Phone);
            // The choice on the selection page limits the next page's drive combo to network mode
            // before that page is shown.
            Assert.Equal(ApemapDriveComboEx.ConnectionModeTypes.Network, connect.Controls.OfType<ApemapDriveComboEx>().Single().EnabledConnectionModes);
            mWizard.NextButton.PerformClick();
            Assert.Same(connect, mWizard.CurrentPage.GetContainer());
        }

        [Fact]
        public void ConnectionPageListsTheFolderAndChecksFreeSpace()
        {
            var connect = new PhoneConnectionPage();
            open(connect, rtfPage("Welcome.rtf"));
            waitFor(() => true);
            mWizard.NextButton.PerformClick();
            // No phone folder is set up yet, so Next shows the no-removable-drive warning and
            // stays on the page.
            Assert.Contains("kein Wechseldatenträger", mMessages.Last());
            Assert.Same(connect, mWizard.CurrentPage.GetContainer());

            string navbr = phone();
            // The page finds the phone folder on its own, so the test polls for it rather than
            // asserting at once.
            waitFor(() => connect.SelectedDevice != null);
            Assert.Equal(navbr, connect.RootDirectory);
            mWizard.NextButton.PerformClick();
            Assert.NotSame(connect, mWizard.CurrentPage.GetContainer());
            mForm.Dispose();
            // Disposing the form also disposes the page it holds.
            Assert.True(connect.IsDisposed);
        }

        [Fact]
        public void SecondConnectionPageFindsThePhone()
        {
            string navbr = phone();
            var connect = new PhoneConnectionPage2();
            open(rtfPage("Welcome.rtf"), connect);
            mWizard.NextButton.PerformClick();
            // The phone lookup is awaited only after Next has moved onto this page.
            waitFor(() => connect.RalrivelDrive != null);
            Assert.Equal(navbr, connect.RalrivelDrive.getRootDir());
            mWizard.NextButton.PerformClick();
            Assert.Equal(DialogResult.OK, mForm.DialogResult);
            mForm.Dispose();
            Assert.True(connect.IsDisposed);
        }

        [Fact]
        public void DisconnectPageWaitsUntilThePhoneIsGone()
        {
            string navbr = phone();
            var connect = new PhoneConnectionPage();
            var disconnect = new PhoneDisconnectPage { RtfDocumentName = "DisconnectInfo.rtf" };
            open(connect, disconnect);
            waitFor(() => connect.SelectedDevice != null);
            mWizard.NextButton.PerformClick();
            Assert.Same(disconnect, mWizard.CurrentPage.GetContainer());
            mWizard.NextButton.PerformClick();
            // While the navbr folder still exists, Next warns that the phone is still connected.
            Assert.Contains("noch immer mit dem PC verbunden", mMessages.Last());
            Assert.Same(disconnect, mWizard.CurrentPage.GetContainer());
            // Deleting the folder stands for unplugging the phone, after which Next ends the
            // wizard.
            Directory.Delete(navbr, true);
            mWizard.NextButton.PerformClick();
            Assert.Equal(DialogResult.OK, mForm.DialogResult);
        }
    }
}
