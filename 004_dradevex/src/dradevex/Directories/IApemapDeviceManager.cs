using System;
using System.Collections.Generic;

namespace dradevex.Directories
{
    public enum DevicChangedState
    {
        Ready,
        StillTrying
    }

    /// <summary>
    /// kapselt ein ApemapDevice (wenn es zB ein weiteres Handy ist)
    /// </summary>
    public interface IApemapDevice
    {
        string getRootDir();
        ApemapInfo getInfo();
        bool hasPostTransfer(); //manchne Geräte brauchen es, wenn die Dateien auf das Handy geschoben wurden, das diese in den Programm reingeladen werden
        //this methode is an defered action. returns immediatly, and calls finishedAction if the PostTransfer is done
        //be aware that the method changes it's semantic: relativ to device if mode is false, relativ to application if mode is true
        void startPostTransferAction(string[] relativFolderOrFiles, Action<Exception> finishedAction, Action<string, long, long> progressAction);
        //Is the device connected so file io is possible?
        bool isConnected();
        //create an direct fileaccess to device. dir is relativ to device root, not system root!
        valderen.fileaccess.IFileAccess createDirectAccess(string dir);
    }

    public interface IApemapDeviceManager
    {
        void start();
        void stop();
        Action<DevicChangedState, List<IApemapDevice>> DevicesChanged { get; set; }

        void setCurrentDevice(IApemapDevice dev);
        IApemapDevice getCurrentDevice();
        List<IApemapDevice> getDevices();
    }
}
