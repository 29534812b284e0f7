/*
 * Each test instance gets a fresh temp root with a profile folder that holds a copy of phones.xml
 * from the test output directory. Dispose clears PhoneFolders and deletes the root, and the form
 * tests in the same partial class reuse mRoot and settle. The two tests here check that a chosen
 * phone model survives reloading the profile, and that the drive picker lists both a wired phone
 * folder and an FTP phone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dradevex;
using dradevex.Directories;
using Xunit;

namespace ralnoVan.Tests
{
    public partial class FileExplorerTests : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps repeated or parallel runs from sharing files.
        /// </summary>
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "fileexplorer-" + Guid.NewGuid().ToString("N"));

        public FileExplorerTests()
        {
            Directory.CreateDirectory(mRoot);
            Properties.createInstance(Path.Combine(mRoot, "profile"));
            // File.Copy needs the profile folder to exist, so createInstance must have made it by
            // this point.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phones.xml"), Path.Combine(mRoot, "profile", "phones.xml"));
        }

        public void Dispose()
        {
            FileAccessTests.SetAppSetting("PhoneFolders", null);
            // The recursive delete removes the phone folders and profile files together.
            Directory.Delete(mRoot, true);
        }

        /// <summary>Lets the UI finish a transfer (the busy overlay is hidden through the message loop) before the form closes.</summary>
        private static void settle()
        {
            // Pumps the message loop for 500 ms in steps of about 20 ms, roughly 25 rounds,
            // whether or not any work is left.
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 500)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void ChosenPhoneModelIsKept()
        {
            Device chosen = null;
            using (var box = new MobilephoneGroupBox())
            {
                box.PhoneSelected = d => chosen = d;
                // setVendorAndPhone selects the phone and reports it through PhoneSelected; the
                // Device returned carries the phone's capabilities.
                box.setVendorAndPhone("Nokia", "N95");
            }
            Assert.Equal("N95", chosen.getName());
            Assert.Equal("3", chosen.getCapability("connectionmodes"));

            // A new Properties instance on the same profile folder reads back what the first box
            // stored, so loadFromIni restores the vendor and the phone.
            Properties.createInstance(Path.Combine(mRoot, "profile"));
            using (var box = new MobilephoneGroupBox())
            {
                box.PhoneSelected = d => chosen = d;
                box.loadFromIni();
                Assert.Equal("Nokia", box.getSelectedVendor().getName());
                Assert.Equal("N95", box.getSelectedPhone().getName());
            }
        }

        [Fact]
        public void PhonePickerListsWiredAndNetworkPhones()
        {
            string phone = Path.Combine(mRoot, "phone");
            Directory.CreateDirectory(Path.Combine(phone, "navbr"));
            File.WriteAllText(Path.Combine(phone, "navbr", "navbr.info"), "deviceid=dev9\nmicroedition.platform=TestPhone\n");
            FileAccessTests.SetAppSetting("PhoneFolders", phone);
            IApemapDevice current = null;
            // An FTP server on the same navbr folder lets the network entry reach the phone.
            using (new FtpServer(Path.Combine(phone, "navbr")))
            using (var form = new Form())
            {
                var picker = new ApemapDriveComboEx { FillMode = ApemapDriveManagement.SearchMode.eNavbr, Dock = DockStyle.Fill };
                picker.CurrentDeviceChanged = d => current = d;
                form.Controls.Add(picker);
                form.Show();
                // The picker fills its list in the background, and CurrentDeviceChanged fires once
                // it finds the wired phone.
                MapTreeTests.waitFor(() => current != null);
                Assert.Equal(Path.Combine(phone, "navbr"), current.getRootDir());

                // Enabling network mode adds an address box and a button, so Single finds exactly
                // one of each.
                picker.EnabledConnectionModes = ApemapDriveComboEx.ConnectionModeTypes.Wired | ApemapDriveComboEx.ConnectionModeTypes.Network;
                TextBox address = picker.Controls.OfType<TextBox>().Single();
                address.Text = "ftp://127.0.0.1/";
                picker.Controls.OfType<Button>().Single().PerformClick();
                MapTreeTests.waitFor(() => picker.getAllPossibleDrives().OfType<ApemapDeviceNetwork>().Any());
                // Two drives, the wired folder and the network phone, and the wired one stays
                // selected.
                Assert.Equal(2, picker.getAllPossibleDrives().Count);
                Assert.Equal(Path.Combine(phone, "navbr"), picker.getSelectedDrive().getRootDir());
                settle();
                form.Close();
            }
        }
    }
}
