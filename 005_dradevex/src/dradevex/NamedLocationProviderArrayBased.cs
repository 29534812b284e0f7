using System;

namespace dradevex
{
    public class NamedLocationProviderArrayBased : INamedLocationProvider
    {
        /// <remarks>fuer Alle sichtbar fuer filter sorg Implementierung in der Library!</remarks>
        protected INamedLocation[] mLocations;
        /// <remarks>fuer Alle sichtbar fuer filter sorg Implementierung in der Library!</remarks>
        protected int mCurrentPos;

        public NamedLocationProviderArrayBased(INamedLocation[] locations)
        {
            mLocations = locations;
            reset();
        }

        #region INamedLocationProvider Members

        public INamedLocation moveNext()
        {
            mCurrentPos++;
            if (mCurrentPos < mLocations.Length)
                return mLocations[mCurrentPos];
            return null;
        }

        public void reset()
        {
            mCurrentPos = -1;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // nothing to do here
        }

        #endregion

        public NamedLocationProviderProperties getProperties()
        {
            return new NamedLocationProviderProperties();
        }
    }
}
