/*
 * Holds the one shared settings object for download-error handling and passes each edited
 * property's name on to the Changed subscribers.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using zaltalin.Gui.property;

namespace zaltalin.map
{
	public class FreeMapSettings : IPropertyViewChanged
	{
		private static FreeMapSettings instance = new FreeMapSettings();
		private FreeMapSettings() {
			DownloadSettings = new DownloadSettings();
		}
		[Configurable(Name="Umgang mit Download Fehlern")]
		public DownloadSettings DownloadSettings { get; set; }

		/// <summary>
		/// Always returns the instance created when the class is first used, so all callers share
		/// the same settings.
		/// </summary>
		public static FreeMapSettings me() {
			return instance;
		}

		private System.Action<String> changed;
		public event System.Action<String> Changed {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.changed += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.changed -= value; }
		}


		/// <summary>
		/// Only the property name is forwarded; with no handler attached nothing happens.
		/// </summary>
		public void PropertyValueChanged(object instance, PropertyInfo pi) {
			if (changed != null) {
				changed(pi.Name);
			}
		}
	}
}
