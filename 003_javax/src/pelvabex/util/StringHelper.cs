namespace pelvabex.util
{
	public class StringHelper
	{
		/// <summary>the value 0..15 of a hex digit (0-9, a-f, A-F)</summary>
		public static int hex2nibble(char ch)
		{
			if (ch >= '0' && ch <= '9')
			{
				return ch - '0';
			}
			if (ch >= 'a' && ch <= 'f')
			{
				return ch - 'a' + 10;
			}
			if (ch >= 'A' && ch <= 'F')
			{
				return ch - 'A' + 10;
			}
			throw new System.FormatException("no hex digit '" + ch + "'");
		}
	}
}
