using System;
using System.IO;
using java.util;
using System.Windows.Forms;
using javax.microedition.io.file;
using j2me.util;
using javax.microedition.util;
using javax.microedition.lcdui;
using javax.microedition.io;
using javax.microedition.midlet;
using javax.microedition.io.file;
using javax.microedition.lcdui.game;

using pelvabex.ui;
using pelvabex.apps.common;
using System.Threading;
using pelvabex.util;
using Gui;
using pelvabex.location;
using j2me.i18n;
using pelvabex.track;
using j2me.lang;
using pelvabex.map;
using dradevex;
using java.lang;
using Thread = System.Threading.Thread;
using dradevex.splitdownload;

namespace j2me
{
    public class J2meApplicationContext :  MIDlet, IApplication, java.lang.Runnable, IPoi
    {                
        /// <summary>
        /// Sets the global instance, points the file system's default root at the local root
        /// directory (creating the folder), and then initialises the executor's static state.
        /// </summary>
        public static void init()
        {
            Application.setInstance(new J2meApplicationContext());
            FileSystemRegistry.DefaultRoot = getRoot();
            pelvabex.util.Executor.initStatic();
        }

        /// <summary>
        /// The directory is created if it is missing, so the returned URL refers to an existing
        /// folder; a creation failure propagates as an exception.
        /// </summary>
        public static string toUrlDir(string dir)
        {
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            return toUrl(dir);            
        }
        public static string toUrl(string fileOrDir)
        {
            return "file:///" + fileOrDir.Replace('\\','/');
        }

       

        

        /// <summary>
        /// Builds &lt;working dir&gt;\root and creates it if needed. Any failure is rethrown with
        /// the attempted path in the message; that path is null when the working-directory lookup
        /// itself failed.
        /// </summary>
        public  static string getRoot()
        {
            String root = null;
            
            try
            {
                root = Path.Combine(dradevex.ApemapDirectories.Pc.Working.Dir, "root");
                
               if (!Directory.Exists(root)) Directory.CreateDirectory(root);
               return root;
            }
            catch (Exception e)
            {
                throw new Exception("getRoot(\"" + root + "\")", e);
            }
            

            
         
        }

        public string getDirectory(string diretory_name)
        {
            if (diretory_name == "app")
            {
                return toUrlDir(getRoot());
            }
            else
            {
                return toUrlDir(Path.Combine(getRoot(), diretory_name));
            }
        }
            

        /// <summary>
        /// Uses the same root path that getRoot builds, but computes it at construction time rather
        /// than through getRoot.
        /// </summary>
        private DirectoryManager  mDirectoryManager = new DirectoryManager(Path.Combine(dradevex.ApemapDirectories.Pc.Working.Dir, "root"));
                
        public void exitApplication(bool storeFinal)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The context is itself the MIDlet.
        /// </summary>
        public MIDlet getMidlet()
        {
            return this;
        }

        public INms getNms()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both the map and the track are served by the map view of the form returned by
        /// MapForm.me().
        /// </summary>
        public IMap getMap()
        {
            return MapForm.me().getMapView();
        }

        public bool openMap(MapDescriptorBase map, Coordinate point, IMapLayerImpl.EMapType mapType)
        {
            throw new NotImplementedException();
        }

        public void closeMap()
        {
            throw new NotImplementedException();
        }

        public void reloadNetMapsGui(bool askUser)
        {
            throw new NotImplementedException();
        }

        public void openGPS()
        {
            throw new NotImplementedException();
        }

        public bool hasGPS()
        {
            throw new NotImplementedException();
        }

        public void closeGPS()
        {
            throw new NotImplementedException();
        }

        public ITrack getTrack()
        {
            return MapForm.me().getMapView();
        }

        public IProvider getProvider()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns this instance, since it implements IPoi. The Track-returning IPoi.getPois
        /// further down is a separate explicit interface member, reached only through an IPoi
        /// reference.
        /// </summary>
        public IPoi getPois()
        {
            return this;
        }

        public IinfoPane getInfoPane()
        {
            throw new NotImplementedException();
        }

        public void setInfoText(string txt)
        {
            throw new NotImplementedException();
        }

        public IMenu getMenu()
        {
            throw new NotImplementedException();
        }

        public IMenu getPropertyMenu()
        {
            throw new NotImplementedException();
        }

        public IMenu getTrackManagementMenu()
        {
            throw new NotImplementedException();
        }

        public IMenu getSearchMenu()
        {
            throw new NotImplementedException();
        }

        public IMenu getTrackMenu()
        {
            throw new NotImplementedException();
        }

        public IMenu getWpMenu()
        {
            throw new NotImplementedException();
        }

        public void registerAppCommand(IAppCommand cmd)
        {
            throw new NotImplementedException();
        }

        public int getAppCommandCount()
        {
            throw new NotImplementedException();
        }

        public IAppCommand getAppCommand(int nr)
        {
            throw new NotImplementedException();
        }

        public IAppCommand findAppCommand(int cmd_id)
        {
            throw new NotImplementedException();
        }

        public void registerComponent(string component_name, object component)
        {
            throw new NotImplementedException();
        }

        public object findComponent(string component_name)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the property "Net" is known, with the value "true"; every other name, including
        /// null, gives null.
        /// </summary>
        public string getMidletProperty(string prop_name)
        {
            if (prop_name == "Net") return "true";
            else return null;
        }

        public int getPluginSupport()
        {
            throw new NotImplementedException();
        }

        public void run()
        {
            throw new NotImplementedException();
        }

        public IGui getGui()
        {
            throw new NotImplementedException();
        }

        public bool openMap(MapDescriptorBase map, Coordinate point, bool show3d)
        {
            throw new NotImplementedException();
        }

        public bool hasGPSPos()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A new, empty Vector is returned on each call, so no listeners are kept.
        /// </summary>
        public Vector getApplicationListeners()
        {
            return new Vector();
        }

        public string getPathNoRoot(string path)
        {
            throw new NotImplementedException();
        }

        public IMenu getStartMenu()
        {
            throw new NotImplementedException();
        }

        public override void destroyApp(bool unconditional)
        {
            throw new NotImplementedException();
        }

        public override void startApp()
        {
            throw new NotImplementedException();
        }

        public override void pauseApp()
        {
            throw new NotImplementedException();
        }

        public void closeMap3D()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Callers receive null here and must handle the absence of a command manager.
        /// </summary>
        public IAppCommandManager getAppCommandManager()
        {
            return null;
        }

        public void storePoi(TrackPoint wp, Runnable guiCallback)
        {
            throw new NotImplementedException();
        }

        public void removePoi(TrackPoint wp, Runnable guiCallback)
        {
            throw new NotImplementedException();
        }

        public void addPoiGui(Runnable whenFinished)
        {
            throw new NotImplementedException();
        }

        public void enforceReloadPois()
        {
        }

        /// <summary>
        /// This explicit implementation is chosen only when the call goes through an IPoi
        /// reference; a call on the class type resolves to the public getPois that returns IPoi.
        /// </summary>
        Track IPoi.getPois()
        {
            throw new NotImplementedException();
        }

        public Track getLastPois()
        {
            throw new NotImplementedException();
        }

        public bool requestShowWaypoint(TrackPoint wp)
        {
            throw new NotImplementedException();
        }
    }
}
