using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// XmlSerializer round trips of objects to text and to files.
    /// </summary>
    public static class HelperXml
    {
        public static string GerarArquivo<T>(this T dados)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(dados.GetType()).Serialize(writer, dados);
                return writer.ToString();
            }
        }

        public static void GerarArquivo<T>(T dados, string nomeArquivo)
        {
            using (var stream = System.IO.File.Create(nomeArquivo))
            {
                new XmlSerializer(dados.GetType()).Serialize(stream, dados);
            }
        }

        public static object Ler(this string nomeArquivo, Type tipo)
        {
            using (var stream = System.IO.File.OpenRead(nomeArquivo))
            {
                return new XmlSerializer(tipo).Deserialize(stream);
            }
        }

        public static void SerializeToXmlFile<T>(T dados, string nomeArquivo) => GerarArquivo(dados, nomeArquivo);

        public static T DeserializeFromXmlFile<T>(string nomeArquivo) => (T)Ler(nomeArquivo, typeof(T));

        /// <summary>
        /// The object read from XML bytes, such as a file the fiscal integrator answered with.
        /// </summary>
        public static object Ler(byte[] conteudo, Type tipo)
        {
            using (var stream = new MemoryStream(conteudo))
            {
                return new XmlSerializer(tipo).Deserialize(stream);
            }
        }

        /// <summary>
        /// The object written in the text, which holds its XML.
        /// </summary>
        public static object StringXmlToObject(this string xml, Type tipo)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(tipo).Deserialize(reader);
            }
        }

        /// <summary>
        /// The XML of the object in the given encoding, with no namespace declarations besides
        /// those its own elements need.
        /// </summary>
        public static string ObjetoEmXmlString(this object objeto, Encoding encoding)
        {
            var semNamespaces = new XmlSerializerNamespaces();
            semNamespaces.Add(string.Empty, string.Empty);
            return Serializar(objeto, encoding, semNamespaces);
        }

        /// <summary>
        /// The XML of the object in the given encoding, with the namespace prefixes the object
        /// declares (such as soap12 on a SOAP envelope).
        /// </summary>
        public static string ObjetoEmXmlStringWithNamespaces(this object objeto, Encoding encoding)
        {
            return Serializar(objeto, encoding, null);
        }

        private static string Serializar(object objeto, Encoding encoding, XmlSerializerNamespaces namespaces)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding }))
                {
                    var serializer = new XmlSerializer(objeto.GetType());
                    if (namespaces == null)
                        serializer.Serialize(writer, objeto);
                    else
                        serializer.Serialize(writer, objeto, namespaces);
                }

                return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }

        /// <summary>
        /// The text of an XML file.
        /// </summary>
        public static string XmlToString(string nomeArquivo)
        {
            return System.IO.File.ReadAllText(nomeArquivo);
        }

        /// <summary>
        /// Writes the XML text to the file, in UTF-8, replacing the file when it exists.
        /// </summary>
        public static void CriarArquivoXml(string xml, string nomeArquivo)
        {
            System.IO.File.WriteAllText(nomeArquivo, xml, new UTF8Encoding(false));
        }

        /// <summary>
        /// Deletes the file when it exists.
        /// </summary>
        public static void RemoverArquivo(this string nomeArquivo)
        {
            if (System.IO.File.Exists(nomeArquivo))
                System.IO.File.Delete(nomeArquivo);
        }

        /// <summary>
        /// Whether another process still holds the file open, so that it cannot be read yet.
        /// </summary>
        public static bool VerificarArquivoEmUso(string nomeArquivo)
        {
            try
            {
                using (System.IO.File.Open(nomeArquivo, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return System.IO.File.Exists(nomeArquivo);
            }
        }

        public static T StringXmlToObject<T>(this string xml) => (T)StringXmlToObject(xml, typeof(T));
    }
}
