/*
 * Converts objects to and from XML text with XmlSerializer, where Deserialize HTML-decodes its
 * input before parsing and Serialize returns the UTF-8 bytes of the written XML as a string.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Web;

namespace Quran.Api
{
    public class XmlFormatter
    {
        public XmlFormatter() { }

        public static void Deserialize<T>(string serializedObj, out T output)
        {
            // Input may arrive HTML-encoded, so "&lt;a&gt;" is decoded to "<a>" before the bytes
            // are parsed.
            byte[] serializedBinaryObj = System.Text.Encoding.UTF8.GetBytes(HttpUtility.HtmlDecode(serializedObj));
            MemoryStream memStream = new MemoryStream(serializedBinaryObj);
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document containing a DOCTYPE makes the reader throw instead of processing it.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader xmlReader = XmlReader.Create(memStream, settings))
            {
                output = (T)deserializer.Deserialize(xmlReader);
            }
            memStream.Close();
        }

        public static string Serialize<T>(T input)
        {
            string retVal = "";
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream memStream = new MemoryStream())
            {
                serializer.Serialize(memStream, input);
                memStream.Close();
                // MemoryStream.ToArray still returns the written bytes after Close, so this order
                // works.
                retVal = System.Text.Encoding.UTF8.GetString(memStream.ToArray());
            }
            return retVal;
        }
    }
}
