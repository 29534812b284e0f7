/*
 * Carries a single content-type string and nothing else.
 */
namespace dradevex
{
    public class WebLicenseRecordInfo
    {
        public string ContentType;
    }
}
