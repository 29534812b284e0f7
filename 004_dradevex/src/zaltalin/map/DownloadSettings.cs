/*
 * Holds the download retry and error-handling options, whose properties and enum values carry
 * display names for the configuration GUI.
 */
using zaltalin.Gui.property;
using System;

namespace zaltalin.map
{
    public class DownloadSettings
    {
        
        /// <summary>
        /// Defaults to no retries, with errors shown in a message box.
        /// </summary>
        public DownloadSettings()
        {
            RetryCount = 0;
            ErrorMode = EMode.DisplayMessageBox;
        }

        public enum EMode
        {
            [Configurable(Name = "Fehlerdialog anzeigen")]
            DisplayMessageBox,
            [Configurable(Name = "Ignorieren")]
            DoNothing
        }

        [Configurable(Name = "Wiederholungen")]
        public Int32 RetryCount { get; set; }

        [Configurable(Name = "Bei Fehlern")]
        public EMode ErrorMode { get; set; }


    }
}
