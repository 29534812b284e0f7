namespace java.lang
{
	public class CharacterJava
	{
		public const int MIN_RADIX = 2;
		public const int MAX_RADIX = 36;

		public static int digit(char ch, int radix)
		{
			return System.Convert.ToInt32(ch.ToString(), radix); 
		}

		public static char toLowerCase(char ch)
		{
			return System.Char.ToLower(ch);
		}

		public static char toUpperCase(char ch)
		{
			return System.Char.ToUpper(ch);
		}
	}
}
