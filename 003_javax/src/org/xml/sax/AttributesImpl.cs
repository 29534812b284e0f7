/*
 * Stores XML attributes in a dictionary keyed by name, so getValue can look them up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace org.xml.sax
{
    public class AttributesImpl : Attributes
    {
        private Dictionary<string, string> attributes = new Dictionary<string, string>();

        public void addAttribute(string name, string value)
        {
            // Dictionary.Add throws ArgumentException for a name that is already present, and
            // ArgumentNullException for a null name.
            attributes.Add(name, value);
        }

        public string getValue(string qName)
        {
            string v = null;
            // A missing name gives null, while a null qName makes TryGetValue throw.
            if (attributes.TryGetValue(qName, out v))
            {
                return v;
            }
            return null;
        }

        public override string ToString()
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();

            foreach (KeyValuePair<string, string> pair in attributes)
            {
                // Writes each pair as name="value" followed by a semicolon, for example id="3";.
                b.Append(pair.Key + "=\"" + pair.Value + "\";");
            }

            return b.ToString();
        }
    }
}
