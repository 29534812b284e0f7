/*
 * Abstract personal-information entry point. The constants select the list type and access mode,
 * and getInstance returns a ContactListDummy.
 */
using java.util;
namespace javax.microedition.pim
{
	public abstract class PIM
	{
		public const int CONTACT_LIST = 1;
		public const int EVENT_LIST = 2;
		public const int READ_ONLY = 3;
		public const int READ_WRITE = 4;
		public const int TODO_LIST = 5;
		public const int WRITE_ONLY = 6;
		public abstract PIMList openPIMList (int pimListType, int mode);
		public abstract PIMList openPIMList (int pimListType, int mode, string name);
		public abstract string[] supportedSerialFormats (int pimListType);
		public abstract PIMItem[] fromSerialFormat (java.io.InputStream istr, string enc);
		public abstract void toSerialFormat (PIMItem item, java.io.OutputStream os, string enc, string dataFormat);
		/// <summary>
		/// Each call creates a fresh instance, so separate callers share no state through it.
		/// </summary>
		public static javax.microedition.pim.PIM getInstance ()
		{
			return new ContactListDummy ();
		}
	}
}
