/*
 * Checks a server for newer versions of two components, the phones database and the desktop
 * program, and acts on each. requestUpdate calls isUpdateRequired once per component name. That
 * method fetches the server's component info, reads its version field, compares it with the local
 * version from getCurrentComponentVersion and builds a text showing both. A newer phones database
 * is downloaded straight to phones.xml in the app directory. A newer desktop is offered in a
 * message box, and a Yes answer starts the download in the browser, sets ExitRequired and calls
 * Ralrivel.exit.
 */
using dradevex.PhoneSystem;
using dradevex.gui;
using System;

namespace dradevex
{
    public class Update
    {
        /// <summary>
        /// Set to true once the user has accepted a desktop update, just before Ralrivel.exit is
        /// called.
        /// </summary>
        public static bool ExitRequired = false;

        /// <summary>
        /// cyclic. so all already applied update requests does not request an update!
        /// </summary>
        public static bool requestUpdate(bool update_desktop)
        {
            // Any exception, including the missing-version ones thrown by isUpdateRequired, is
            // caught below and only logged. A failure in the phones database check therefore also
            // skips the desktop check. The method returns false on every path.
            try
            {
                RalrivelServerAccess server = new RalrivelServerAccess();

                string info_text;
                // phonesdb update?
                if (Update.isUpdateRequired(server, "ralrivel_phonesdb",out info_text))
                {
                    string local_phones_db_path = System.IO.Path.Combine(Properties.inst().getAppDirectory(), "phones.xml");
                    server.downloadPhonesDb(local_phones_db_path);
                }

                
                // desktop update?
                if (update_desktop && isUpdateRequired(server, "ralrivel_desktop",out info_text))
                {
                    // The message is HTML-style markup that combines the version text with a
                    // release-notes link. info_text here is the text produced for the desktop
                    // component, which overwrote the phones database text.
                    string text = "<b>Es ist eine neuere Version des evdavel Desktop verfügbar.</b><br><br>"
                        + info_text
                        +"<br><br>"
                        + "<a href=\"http://www.vendor.example/cms/index.php?page=releasenotesdesktop\" target=\"info\">Liste der neuen Features</a>"
                        + "<br><br>"
                        + "Willst du deine Version aktualisieren?<br><br>(Beim Update wird der evdavel Desktop beendet und der Download der neuen Version in deinem Webbrowser gestartet.)";

                    if (AmMessageBox.Show(text,
                        "Neue Version verfügbar", System.Windows.Forms.MessageBoxButtons.YesNo)
                        ==
                        System.Windows.Forms.DialogResult.Yes)
                    {
                        // desktop update request confirmed...


                        System.Diagnostics.Process.Start("https://www.vendor.example/downloads/Setup.exe");

                        // Waits three seconds after starting the browser before flagging and
                        // performing the exit.
                        System.Threading.Thread.Sleep(3000);

                        Update.ExitRequired = true;

                        Ralrivel.exit();

                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                Log.logErrorNoUi("Update Fehlgeschlagen! " + e);
            }

            return false;
        }


        static private bool isUpdateRequired(RalrivelServerAccess server, string component_name, out string version_info_str)
        {
            global::System.Collections.Hashtable hash = (global::System.Collections.Hashtable)server.getComponentInfo(component_name);

            if (hash == null)
                throw new Exception("(1) No online version available for component \"" + component_name + "\"!");

            string server_version = (string)hash["version"];

            if (server_version == null)
                throw new Exception("(2) No online version available for component \"" + component_name + "\"!");

            string act_version = Update.getCurrentComponentVersion(component_name);

            if (act_version == null)
                throw new Exception("No current version available for component \"" + component_name + "\"!");

            // Produces for example "Aktuelle Version: 1.2" and "Neueste Version: 1.3" on two
            // lines. The text is set only when both versions were found, since every earlier
            // failure throws.
            version_info_str = "Aktuelle Version: " + act_version + "\nNeueste Version: " + server_version;

            return isUpateRequired(act_version, server_version);
        }

        static private bool isUpateRequired(string act_version, string server_version)
        {
            int act_v = (int)(ConvertEx.ToDouble(act_version) * 1000);
            int server_v = (int)(ConvertEx.ToDouble(server_version) * 1000);

            return (act_v < server_v);
        }



        /// <summary>
        /// Returns the local version for the two known component names and null for any other name,
        /// which makes isUpdateRequired throw.
        /// </summary>
        static string getCurrentComponentVersion(string component_name)
        {
            if (component_name == "ralrivel_desktop")
            {
                return Ralrivel.Version; // value from version-field inside desktop's properties.

            }
            else if(component_name == "ralrivel_phonesdb")
            {
                // The phones database version is read from a freshly created device list.
                dradevex.Directories.DeviceList devicelist = MobilephoneGroupBox.createDeviceList();
                return devicelist.getVersion();
            }
            else
            {
                return null;
            }
        }
    }
}
