/*
 * Wraps any provider so that it supports setFilter: moveNext keeps pulling from the wrapped
 * provider and skips places whose lowercased name does not match.
 */
using System;

namespace dradevex
{
    /*
     * This class adapt an instance of INamedLocationProvider to have the 
     * INamedLocationFilter interface as well.
     * 
     * NamedLocationProviderFilterAdapter prov = 
     *      new NamedLocationProviderFilterAdapter(nlprov);
     * prov.setFilter("abc", false);
     * 
     * OR
     *      NamedLocationProviderFilterAdapter.getFilteredLocations(nlloc, "abc", false);
     */
    public class NamedLocationProviderFilterAdapter : INamedLocationFilter
    {
        private INamedLocationProvider prov;
        private string filter;
        private bool contains;

        public NamedLocationProviderFilterAdapter(INamedLocationProvider prov)
        {
            this.prov = prov;
        }

        public NamedLocationProviderProperties getProperties()
        {
            return prov.getProperties();
        }

        /// <summary>
        /// Matching ignores case. With contains true a substring match is enough; otherwise the
        /// name must start with the filter. For example, filter "berg" accepts "Bergheim", but
        /// accepts "Heidelberg" only with contains.
        /// </summary>
        public virtual INamedLocation moveNext()
        {
            while (true)
            {
                INamedLocation loc = prov.moveNext();
                if (loc == null)
                    return null;

                if (filter == null)
                    return loc;

                string name = loc.getName().ToLower();

                if (contains && name.Contains(filter))
                    return loc;

                if (name.StartsWith(filter))
                    return loc;
            }
        }

        /// <summary>
        /// Clears the filter as well as rewinding, so setFilter must be called again after every
        /// reset.
        /// </summary>
        public virtual void reset()
        {
            filter = null;
            contains = false;
            prov.reset();
        }

        public virtual void setFilter(string namepart, bool contains)
        {
            filter = namepart.ToLower();
            this.contains = contains;
        }

        /// <summary>
        /// Disposing the adapter disposes the wrapped provider too.
        /// </summary>
        public virtual void Dispose()
        {
            prov.Dispose();
        }

        /// <summary>
        /// A provider that already implements filtering, such as the sqlite one, is used directly;
        /// a null filter leaves the result unfiltered.
        /// </summary>
        public static INamedLocationFilter getFilteredLocations(INamedLocationProvider prov, string filter, bool contains)
        {
            INamedLocationFilter f = prov as INamedLocationFilter;

            if (f == null)
                f = new NamedLocationProviderFilterAdapter(prov);

            if (filter != null)
                f.setFilter(filter, contains);

            return f;
        }
    }
}
