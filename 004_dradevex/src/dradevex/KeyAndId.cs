/*
 * Holds a numeric key id paired with its string key.
 */
using System.Windows.Forms;

namespace dradevex
{
    public class KeyAndId
    {
        public long KeyId;
        public string Key;
    }


}
