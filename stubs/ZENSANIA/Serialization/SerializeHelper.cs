// Stands in for the platform's serialization helper: XmlSerializer to and from strings.
using System;
using System.IO;
using System.Xml.Serialization;

namespace ZENSANIA.Serialization
{
    public static class SerializeHelper
    {
        public static string SerializeXml<T>(T obj)
        {
            return SerializeXml(typeof(T), obj);
        }

        public static string SerializeXml(object obj)
        {
            return SerializeXml(obj.GetType(), obj);
        }

        /// <summary>An empty text gives default(T).</summary>
        public static T DeserializeXml<T>(string xml)
        {
            return (T)DeserializeXml(typeof(T), xml);
        }

        public static object DeserializeXml(Type type, string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            using (StringReader reader = new StringReader(xml))
                return new XmlSerializer(type).Deserialize(reader);
        }

        private static string SerializeXml(Type type, object obj)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, obj);
                return writer.ToString();
            }
        }
    }
}
