using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MiraTro
{
    /// <summary>
    /// Writes report rows as XML.
    /// </summary>
    class SerializerHelper
    {
        /// <summary>
        /// The rows as a UTF-8 XML document (root ArrayOfSiteUsage), as XmlSerializer writes them.
        /// </summary>
        public static string SerializeToXmlString(List<SiteUsage> datas)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                {
                    new XmlSerializer(typeof(List<SiteUsage>)).Serialize(writer, datas);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
