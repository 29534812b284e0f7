/*
 * Client of the licence server. Every call is an HTTP POST of form fields (usermagic, session and the
 * call's arguments) to <ServerUrl>/<command>, answered by a LicenseServerRsp<T> in XML; an answer whose
 * Result is not "OK" is thrown as an exception carrying the server's ErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using dradevex;

namespace zaltalin.ServerAccess
{
    public class LicenseServerClient
    {
        public string ServerUrl { get; set; }
        public string UserMagic { get; set; }
        private string mSession;

        /// <summary>The licence server's address, appSettings key "LicenseServerUrl".</summary>
        public static string DefaultServerUrl
        {
            get { return ConfigurationManager.AppSettings["LicenseServerUrl"] ?? "http://lic.example/license"; }
        }

        public LicenseServerClient()
        {
            ServerUrl = DefaultServerUrl;
        }

        /// <summary>Opens a session; disposing the result closes it.</summary>
        public IDisposable beginSession()
        {
            mSession = call<string>("beginsession", null);
            return new Session(this);
        }

        private class Session : IDisposable
        {
            private readonly LicenseServerClient mClient;
            public Session(LicenseServerClient client) { mClient = client; }
            public void Dispose()
            {
                try { mClient.call<string>("endsession", null); }
                finally { mClient.mSession = null; }
            }
        }

        /// <summary>Sends a licence code to be checked; the server answers with its licence records.</summary>
        public WebLicenseInfo registerLicense(string code)
        {
            return call<WebLicenseInfo>("register", new Dictionary<string, object> { { "code", code } });
        }

        public string[] createLicenseCodes(int count)
        {
            return call<string[]>("createcodes", new Dictionary<string, object> { { "count", count } });
        }

        public WebLicenseRecordInfo[] getComponents()
        {
            return call<WebLicenseRecordInfo[]>("components", null);
        }

        public T call<T>(string command, Dictionary<string, object> args)
        {
            var fields = new NameValueCollection();
            fields["usermagic"] = UserMagic ?? "";
            if (mSession != null)
                fields["session"] = mSession;
            if (args != null)
                foreach (var a in args)
                    fields[a.Key] = Convert.ToString(a.Value, CultureInfo.InvariantCulture);
            byte[] answer;
            using (var wc = new WebClientTimeout())
                answer = wc.UploadValues(ServerUrl.TrimEnd('/') + "/" + command, fields);
            var rsp = (LicenseServerRsp<T>)new XmlSerializer(typeof(LicenseServerRsp<T>)).Deserialize(new MemoryStream(answer));
            if (rsp.Result != "OK")
                throw new Exception(rsp.ErrorInfo ?? ("Lizenzserver: " + rsp.Result));
            return rsp.Value;
        }
    }
}
