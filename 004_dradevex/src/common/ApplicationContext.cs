/*
 * Holds one shared instance, created eagerly, that reads settings from the application
 * configuration. ApemapCom falls back to a built-in host name when the key is absent.
 */
using System.Configuration;

namespace common
{
    public class ApplicationContext
    {
        static ApplicationContext mInstance = new ApplicationContext();

        public static ApplicationContext me()
        {
            return mInstance;
        }

        /// <summary>Host of the online shop, appSettings key "ApemapCom".</summary>
        public string ApemapCom
        {
            get { return ConfigurationManager.AppSettings["ApemapCom"] ?? "product.example"; }
        }
    }
}
