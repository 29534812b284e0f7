/*
 * Builds an HTTP/1.1 response header and writes it to a stream. The constructor seeds Date, Server
 * and Connection fields, and setProperty adds a field or overwrites one by name. Write emits the
 * status line and then every field, in the order each name was first set, as ASCII, ending with a
 * blank line. The list keeps that order and the dictionary gives lookup by name; both hold the
 * same Property objects, so changing a value through one changes what the other sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace valderen.webserver {
    /// <summary>
    ///     Header send back by the webserver which defines the content and the http state (404, 200, ...)
    /// </summary>
    public class HttpResponseHeader {
        /// <summary>
        /// Stays NotFound unless a caller assigns another status before Write.
        /// </summary>
        public HttpStatusCode Status = HttpStatusCode.NotFound;
        private List<Property> Properties = new List<Property>();
        private Dictionary<string, Property> PropertiesIndex = new Dictionary<string, Property>();

        public HttpResponseHeader() {
            // initialize with some default properties
            setProperty("Date", DateTime.Now.ToString());
            setProperty("Server", "Zorvek's small webserver");
            setProperty("Connection", "close");
        }

        public void setContentLength(int length) => setProperty("Content-Length", length.ToString());

        public void setProperty(string name, string value) {
            // set a property. if it already exists, update its value
            Property prExisting;
            // Names are matched by the dictionary's default case-sensitive comparer, so
            // "content-length" and "Content-Length" become two separate fields.
            if (PropertiesIndex.TryGetValue(name, out prExisting)) {
                prExisting.Value = value;
                return;
            }
            // create new if it not exists
            var pr = new Property {Key = name, Value = value};
            PropertiesIndex[name] = pr;
            Properties.Add(pr);
        }

        public void Write(Stream str) {
            // serialize the whole header into a string
            var script = new StringBuilder();
            script.Append("HTTP/1.1 " + Status.Code + " " + Status.Name + "\r\n");
            foreach (var p in Properties)
                script.Append(p.Key).Append(": ").Append(p.Value).Append("\r\n");
            // The empty line ends the header block, so any body bytes must be written to the
            // stream after Write returns.
            script.Append("\r\n");
            var headerText = script.ToString();
            Console.WriteLine("@@@ Header: " + headerText);
            // Convert it into a byte array and
            // send it to the client.
            var buffer = Encoding.ASCII.GetBytes(headerText);
            str.Write(buffer, 0, buffer.Length);
        }

        private class Property {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }
}
