/*
 * Provider whose output can be narrowed to names by prefix or substring.
 */
namespace dradevex
{
    public interface INamedLocationFilter : INamedLocationProvider
    {
        void setFilter(System.String namepart, bool contains);
    }
}
