/*
 * Supplies HTTP method names and the success status code as constants, with no connection logic.
 */
using System.Windows.Forms;
using System.Runtime;

namespace javax.microedition.io
{
    public class HttpConnectionImpl
    {
        public const string POST = "POST";
        public const string GET = "GET";
        public const int HTTP_OK = 200;
    }
}
