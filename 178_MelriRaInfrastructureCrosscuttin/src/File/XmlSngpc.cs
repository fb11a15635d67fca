/*
 * Adds to XmlFile's read and save a ToXml method that returns an object as XmlSerializer text
 * rather than writing a file.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlSngpc : XmlFile, IXmlFile
    {
        public T Read<T>() where T : class
        {
            return base.Read<T>();
        }

        public void Save<T>(T objeto)
        {
            base.Save<T>(objeto);
        }

        public string ToXml<T>(T dados)
        {
            using (var stringWriter = new StringWriterWithEncoding(Encoding.GetEncoding("ISO-8859-1")))
            {
                // Takes the runtime type of dados rather than T, so a derived instance is written
                // in full; a null dados throws here.
                var serializer = new XmlSerializer(dados.GetType());
                serializer.Serialize(stringWriter, dados);

                return stringWriter.ToString();
            }
        }
    }
}
