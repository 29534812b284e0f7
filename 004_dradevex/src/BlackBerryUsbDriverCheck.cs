using System;
using System.Windows.Forms;
using System.Reflection;

public static class BlackBerryUsbDriverCheck
{
    private const string progID = "RIM.AxLoader.2";


    public enum BBConnectionState
    {
        NoUsbDriveInstalled,    //!< No device is plugged in, so there isn't a driver in place.
        NoDeviceConnected,      //!< No BlackBerry® smartphones are found on the host computer, but the driver is installed.
        PasswordRequired,       //!< A device is plugged in, but the AxLoader plug-in is blocked. Could be a blocked idle screen, or a lost protocol connection.
        Connected               //!< A device is plugged in and AxLoader is connected.
    }
    
    public static bool isAxLoaderInstalled() {
        Type t = Type.GetTypeFromProgID(progID);
		return t != null;
    }

    public static void requestInstallAxLoader()
    {
		if (isAxLoaderInstalled()) {
			return;
		}
		string path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
		string axFile = System.IO.Path.Combine(path, "AxLoader.dll");
		if (!System.IO.File.Exists(axFile)) {
			throw new Exception("AxLoader.dll nicht gefunden!\n" + axFile);
		}

		if (!RegCOMServer.RegisterActiveX(axFile)) {
			throw new Exception("Registrieren des Blackberry Plugins fehlgeschlagen!");
		}

    }

    public static BBConnectionState GetBlackBerryState()
    {
        requestInstallAxLoader();

		Type loaderType = Type.GetTypeFromProgID(progID);
		object loaderObject = System.Activator.CreateInstance(loaderType);
		object answer = loaderType.InvokeMember("State", BindingFlags.GetProperty, null, loaderObject, null);
		int retVal = (int) answer;
		return (BBConnectionState) retVal;
    }


}
