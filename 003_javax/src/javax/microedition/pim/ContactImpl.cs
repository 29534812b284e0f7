/*
 * Holds the same five field-id constants as Contact and has no other members.
 */
namespace javax.microedition.pim {
    public class ContactImpl {
        public const int NAME = 1;
        public const int NICKNAME = 2;
        public const int FORMATTED_NAME = 3;
        public const int TEL = 4;
        public const int URL = 5;
    }
}
