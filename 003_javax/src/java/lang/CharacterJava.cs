/*
 * Static character helpers: the digit value of a character in a radix, and case conversion through
 * System.Char.
 */
namespace java.lang
{
	public class CharacterJava
	{
		public const int MIN_RADIX = 2;
		public const int MAX_RADIX = 36;

		public static int digit(char ch, int radix)
		{
			// Maps '0'-'9' to 0-9 and letters of either case to 10-35. For example, 'f' gives 15,
			// so digit('f', 16) is 15 but digit('f', 10) is -1.
			int d = ch >= '0' && ch <= '9' ? ch - '0' : ch >= 'a' && ch <= 'z' ? ch - 'a' + 10 : ch >= 'A' && ch <= 'Z' ? ch - 'A' + 10 : -1;
			return radix >= MIN_RADIX && radix <= MAX_RADIX && d < radix ? d : -1;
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
