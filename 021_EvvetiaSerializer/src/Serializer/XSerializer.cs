/*
 * Static helpers that convert objects to and from XML through XmlSerializer, targeting files,
 * streams, byte arrays and strings. Most methods build a fresh XmlSerializer for typeof(T) on each
 * call. Only SerializeAsXml and DeserializeFromStr go through GetSerializer, which caches
 * serializers built with a custom root in RootedSerializers, a concurrent dictionary shared by all
 * callers. Empty input is handled differently per method: some return null or default(T), while
 * others cast directly and let XmlSerializer throw.
 */
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Collections.Concurrent;


namespace Evvetia.Serializer.Serializer
{
    public static class XSerializer
    {
        /// <summary>
        /// Keyed by the type plus every XmlRootAttribute field that affects output, so two roots
        /// differing only in, say, Namespace get separate serializers.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string, string, string, bool>, XmlSerializer> RootedSerializers =
            new ConcurrentDictionary<Tuple<Type, string, string, string, bool>, XmlSerializer>();

        /// <summary>
        /// With no root, the plain type constructor is used and nothing is cached. Otherwise
        /// GetOrAdd returns the stored serializer; under a race the factory may run twice, but only
        /// one result is kept.
        /// </summary>
        private static XmlSerializer GetSerializer(Type type, XmlRootAttribute root)
        {
            if (root == null)
                return new XmlSerializer(type);
            var key = Tuple.Create(type, root.ElementName, root.Namespace, root.DataType, root.IsNullable);
            return RootedSerializers.GetOrAdd(key, k => new XmlSerializer(type, root));
        }

        public static T Deserialize<T>(string filePath) where T : class
        {
            // A missing file and a zero-length file both yield null rather than an exception; any
            // other content goes to XmlSerializer, which throws on malformed XML.
            if (!File.Exists(filePath))
                return null;
            using (var inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                if (inputStream.Length == 0)
                    return null;
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(inputStream);
            }
        }

        public static void Serialize<T>(T data, string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var output = new FileStream(path, FileMode.OpenOrCreate))
            {
                // OpenOrCreate keeps existing bytes, so truncating first stops a shorter new
                // document from leaving the tail of the old one behind.
                output.SetLength(0);
                serializer.Serialize(output, data);
            }
        }
        public static void Serialize<T>(T data, XmlWriterSettings settings, Stream output)
        {
            var typeSerializer = new XmlSerializer(typeof(T));
            // Disposing the writer flushes it; the output stream stays open unless settings has
            // CloseOutput set.
            using (var writer = XmlWriter.Create(output, settings))
            {
                typeSerializer.Serialize(writer, data);
            }
        }

        public static T Deserialize<T>(Stream stream) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));
            // The as cast turns a result of another type into null instead of throwing.
            return serializer.Deserialize(stream) as T;
        }

        public static T DeserializeStruct<T>(Stream stream) where T : struct
        {
            var serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(stream);
        }

        /// <summary>
        /// 将数据序列化到指定流
        /// </summary>
        /// <typeparam name="T">指定数据类型</typeparam>
        /// <param name="data">带写入数据</param>
        /// <param name="toWrite">目标流</param>
        public static void Serialize<T>(T data, Stream toWrite)
        {
            // A null value writes nothing and returns silently, leaving the stream untouched.
            if (data == null)
                return;
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(toWrite, data);
        }

        public static T Deserialize<T>(byte[] data) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var ms = new MemoryStream(data))
            {
                return serializer.Deserialize(ms) as T;
            }
        }

        public static T DeserializeStruct<T>(byte[] data) where T : struct
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var ms = new MemoryStream(data))
            {
                return (T)Convert.ChangeType(serializer.Deserialize(ms), typeof(T));
            }
        }

        public static byte[] Serialize<T>(T data)
        {
            // Null input gives null rather than an empty array; ToArray copies the whole buffer no
            // matter where Position is.
            if (data == null)
                return null;

            var serializer = new XmlSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, data);
                return ms.ToArray();
            }
        }

        public static string SerializeToStr<T>(T data, Type t)
        {
            // The serializer is built for the runtime type t rather than T, so data can be written
            // as a derived or otherwise specified type.
            var serializer = new XmlSerializer(t);
            using (var sw = new StringWriter())
            {
                serializer.Serialize(sw, data);
                return sw.ToString();
            }
        }

        public static string SerializeToStr<T>(T data)
        {
            var setting = new XmlWriterSettings();
            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the xsi and xsd declarations
            // from being added to the root element.
            ns.Add("", "");
            setting.OmitXmlDeclaration = true;
            var serializer = new XmlSerializer(typeof(T));
            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, setting))
            {
                serializer.Serialize(writer, data, ns);
                // Flush is needed because the string is read before the using block disposes the
                // writer, and XmlWriter buffers its output.
                writer.Flush();
                return sb.ToString();
            }
        }


        /// <summary>
        /// serialize
        /// </summary>
        public static string SerializeAsXml<T>(this T entity, XmlRootAttribute root = null)
        {
            // A non-null root reuses a cached serializer. The XML declaration names utf-16 because
            // StringWriter reports that encoding.
            var serializer = GetSerializer(typeof(T), root);
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, entity);
                return writer.ToString();
            }
        }
        public static string SerializeAsXml<T>(this T entity)
        {
            return SerializeAsXml<T>(entity, null);
        }

        /// <summary>
        /// deserialize
        /// </summary>
        public static T DeserializeFromStr<T>(this string xml,XmlRootAttribute root = null)
        {
            //反序列化应当捕获异常
            if (string.IsNullOrEmpty(xml))
                return default(T);
            // Null or empty input gives default(T), and the catch below turns any deserialization
            // error into default(T) as well, so callers cannot tell bad XML from missing XML.
            var serializer = GetSerializer(typeof(T), root);
            using (var reader = new StringReader(xml))
            {
                try
                {
                    return (T)serializer.Deserialize(reader);
                }
                catch
                {
                   return default(T);
                }
            }
        }
        public static T DeserializeFromStr<T>(this string xml)
        {
            return DeserializeFromStr<T>(xml, null);
        }
    }
}
