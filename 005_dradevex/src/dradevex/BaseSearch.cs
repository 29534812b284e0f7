/*
 * Base for web place searches: each instance owns one WebClient with a fixed user-agent header,
 * subclasses implement search, and searchProvider wraps the resulting array as a resettable
 * provider.
 */
using System;
using System.Net;

namespace dradevex
{
    public abstract class BaseSearch
    {
        protected WebClient mWebClient = new WebClient();

        public BaseSearch()
        {
            mWebClient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
        }

        public abstract INamedLocation[] search(string name_to_search);

        public INamedLocationProvider searchProvider(string name_to_search)
        {
            INamedLocation[] locs = search(name_to_search);
            return new NamedLocationProviderArrayBased(locs);
        }

        /// <summary>
        /// Escapes only spaces, e.g. "New York" becomes "New%20York"; every other character passes
        /// through unchanged.
        /// </summary>
        public static string encodeString(string str)
        {
            str = str.Replace(" ", "%20");
            return str;
        }
    }
}
