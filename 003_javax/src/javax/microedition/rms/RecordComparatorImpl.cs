namespace javax.microedition.rms
{
	public class RecordComparatorImpl
	{
		//The records being compared are equivalent, relative to the ordering being imposed.
		public const int EQUIVALENT = 0;
		
		//The first record follows the second record.
		public const int FOLLOWS = 1;
		
		//The first record precedes the second record.
		public const int PRECEDES = -1;
	}
}
