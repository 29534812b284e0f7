/*
 * Models the license data a license server returns as plain public members so that XmlSerializer
 * can read and write them. WebLicenseInfo holds an array of per-content records, finds them by
 * content type and prints itself as XML. WebLicenseInfoHistory wraps one history string in the
 * same way. LicenseServerRsp wraps any payload with a result and error text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace dradevex
{
    public class StringAsXml
    {
        public string Data{set;get;}
    }

    public class WebLicenseInfo
    {
        public WebLicenseRecordInfo[] Records;

        /// <summary>
        /// Returns the first record whose ContentType equals the argument by ordinal comparison.
        /// Returns null when Records is null or when nothing matches, so callers must check the
        /// result.
        /// </summary>
        public WebLicenseRecordInfo getRecordByContentType(string contentType)
        {
            if (Records == null)
            {
                return null;
            }

            foreach (WebLicenseRecordInfo rec in Records)
            {
                if (rec.ContentType == contentType)
                {
                    return rec;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns every matching record in array order. The list is never null: a null Records
        /// array gives an empty list.
        /// </summary>
        public List<WebLicenseRecordInfo> getRecordsByContentType(string contentType)
        {
            List<WebLicenseRecordInfo> result = new List<WebLicenseRecordInfo>();
            if (Records == null)
            {
                return result;
            }
            foreach (WebLicenseRecordInfo rec in Records)
            {
                if (rec.ContentType == contentType)
                {
                    result.Add(rec);
                }
            }
            return result;
        }

        public override string ToString()
        {
            var stringWriter = new StringWriter();
            // The serializer is built from the runtime type, so a subclass is written with its own
            // members as well.
            var serializer = new XmlSerializer(this.GetType());
            serializer.Serialize(stringWriter, this);
            return stringWriter.ToString();
        }

    }

    public class WebLicenseInfoHistory
    {
        public string History
        {
            get;
            set;
        }

        public override string ToString()
        {
            var stringWriter = new StringWriter();
            var serializer = new XmlSerializer(this.GetType());
            serializer.Serialize(stringWriter, this);
            return stringWriter.ToString();
        }
    }

    /// <summary>
    /// The root element is always named LicenseServerRsp, whatever ValueType is, so every response
    /// type shares one XML shape.
    /// </summary>
    [XmlRoot("LicenseServerRsp")]
    public class LicenseServerRsp<ValueType>
    {
        public string Result { get; set; }
        public string ErrorInfo { get; set; } 
        public ValueType Value { get; set; }
    }
}
