/*
 * Base for the app's lifecycle, where subclasses implement start, pause and destroy. All instances
 * share one static record store manager, which is created when the class is initialized.
 */
namespace javax.microedition.midlet
{
    using System;

    using System.Diagnostics;

    using java.lang;

    public abstract class MIDlet : ObjectJava
    {
        public static javax.microedition.rms.AndroidRecordStoreManager mRms = new javax.microedition.rms.AndroidRecordStoreManager(new android.app.Activity());

        public abstract void destroyApp(bool unconditional);

        public abstract void startApp();

        public abstract void pauseApp();

        public virtual int checkPermission(String permission)
        {
            throw new NotImplementedException();
        }

        public virtual String getAppProperty(String key)
        {
            throw new NotImplementedException();
        }

        public virtual void notifyDestroyed()
        {
            throw new NotImplementedException();
        }

        public virtual void notifyPaused()
        {
            throw new NotImplementedException();
        }

        public virtual bool platformRequest(String url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                dradevex.ProcessHelper.open(url);
                return true;
            }
            return false;
        }

        public virtual void resumeRequest()
        {
            throw new NotImplementedException();
        }

        public virtual void createApp()
        {
        }

        public virtual void fileReceivedApp(String file)
        {
        }
    }
}
