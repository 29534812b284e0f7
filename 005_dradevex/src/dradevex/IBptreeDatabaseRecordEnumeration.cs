/*
 * Forward cursor over records; moveNext gives null past the end and reset restarts.
 */
namespace dradevex
{
    public interface IBptreeDatabaseRecordEnumeration
    {
        IBptreeDatabaseRecord moveNext();

        void reset();

        NamedLocationProviderProperties getProperties();
    }
}
