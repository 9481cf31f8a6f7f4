// Stand-in for the maker's Org.Utils.XmlData: hands on to XmlSerializer.
using System.IO;
using System.Xml.Serialization;

namespace Org.Utils
{
    public class XmlData<T>
    {
        private readonly T data;

        public XmlData(T data)
        {
            this.data = data;
        }

        public string Serialize()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
                return writer.ToString();
            }
        }
    }
}
