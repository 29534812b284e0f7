/*
 * Declares three distinct integer constants on ChoiceImpl, which has no other members.
 */
namespace javax.microedition.lcdui
{
	public class	ChoiceImpl
	{
		public const int 	TEXT_WRAP_ON	=	1;
		public const int	IMPLICIT		=	2;
		public const int 	POPUP			=	3;
	}
}
