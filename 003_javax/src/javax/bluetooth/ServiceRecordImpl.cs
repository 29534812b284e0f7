/*
 * Holds a single integer constant for the no-authentication, no-encryption case.
 */
namespace javax.bluetooth
{
    public class ServiceRecordImpl
    {
		public const int	NOAUTHENTICATE_NOENCRYPT	=	1;
       

    }
}
