/*
 * Defines integer codes for record and record store events, numbered 1 to 4 and 8 to 10.
 */
namespace javax.microedition.rms
{
    public class ExtendedRecordListenerImpl
    {
        public const int RECORD_ADD = 1;
        public const int RECORD_READ = 2;
        public const int RECORD_CHANGE = 3;
        public const int RECORD_DELETE = 4;
        public const int RECORDSTORE_OPEN = 8;
        public const int RECORDSTORE_CLOSE = 9;
        public const int RECORDSTORE_DELETE = 10;
    }
}
