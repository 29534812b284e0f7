/*
 * Flags a provider reports; the sqlite provider sets both to true, and the array provider leaves
 * them false.
 */
namespace dradevex
{
    public class NamedLocationProviderProperties
    {
        public bool RequiresEncryption
        {
            get;
            set;
        }

        public bool RequiresLicense
        {
            get;
            set;
        }
    }
}
