using System;
using System.IO;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// XmlSerializer round trips of objects to text and to files.
    /// </summary>
    public static class HelperXml
    {
        public static string GerarArquivo<T>(T dados)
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

        public static object Ler(string nomeArquivo, Type tipo)
        {
            using (var stream = System.IO.File.OpenRead(nomeArquivo))
            {
                return new XmlSerializer(tipo).Deserialize(stream);
            }
        }

        public static void SerializeToXmlFile<T>(T dados, string nomeArquivo) => GerarArquivo(dados, nomeArquivo);

        public static T DeserializeFromXmlFile<T>(string nomeArquivo) => (T)Ler(nomeArquivo, typeof(T));
    }
}
