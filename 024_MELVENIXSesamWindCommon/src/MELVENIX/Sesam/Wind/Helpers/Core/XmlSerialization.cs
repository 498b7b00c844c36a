using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MELVENIX.Sesam.Wind.Helpers.Core
{
    /// <summary>
    /// Reads and writes an object of type T as an XML file with XmlSerializer.
    /// </summary>
    public static class XmlSerialization<T>
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        public static T Deserialize(string file)
        {
            using var stream = System.IO.File.OpenRead(file);
            return (T)Serializer.Deserialize(stream);
        }

        public static void Serialize(T data, string file)
        {
            var folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);

            using var writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true });
            Serializer.Serialize(writer, data);
        }
    }
}
