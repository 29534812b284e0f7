namespace valderen.webserver
{
    /// <summary>
    /// An HTTP status: code and name for the status line.
    /// </summary>
    public class HttpStatusCode
    {
        public static readonly HttpStatusCode OK = new HttpStatusCode(200, "OK");
        public static readonly HttpStatusCode NotFound = new HttpStatusCode(404, "Not Found");

        public int Code { get; private set; }
        public string Name { get; private set; }

        public HttpStatusCode(int code, string name)
        {
            Code = code;
            Name = name;
        }
    }
}
