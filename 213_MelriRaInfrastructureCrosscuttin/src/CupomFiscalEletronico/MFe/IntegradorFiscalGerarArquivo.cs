/*
 * Base for classes that turn a request object into an XML file on disk. GerarArquivo serializes
 * the object through GerarXml and strips every attribute from each Parametro's Valor element, both
 * under Metodo/Construtor and under Metodo. It writes the result unindented to the given path and
 * returns the XML text. Unless told to keep it there, it then moves the file into
 * DiretorioRequisicao, which a subclass must set before the first call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    using File = System.IO.File;

    public abstract class IntegradorFiscalGerarArquivo
    {
        protected string DiretorioRequisicao;

        protected string GerarArquivo<T>(T objeto, string arquivo, bool armazenar = false)
        {
            var xml = GerarXml(objeto);

            var parametrosValorRemocao = xml.Element(XName.Get("Componente"))?.Element(XName.Get("Metodo"))?.Element("Construtor")?.Element("Parametros")?.Elements("Parametro");
            if (parametrosValorRemocao != null && parametrosValorRemocao.Any())
                foreach (var parametroElement in parametrosValorRemocao)
                    parametroElement.Element("Valor")?.Attributes().Remove();


            var parametros = xml.Element(XName.Get("Componente"))?.Element(XName.Get("Metodo"))?.Element("Parametros")?.Elements("Parametro");
            // A request whose method has no parameters writes no file at all and returns an empty
            // string.
            if (parametros == null || !parametros.Any()) return string.Empty;

            foreach (var parametroElement in parametros)
                parametroElement.Element("Valor")?.Attributes().Remove();

            xml.Save(arquivo, SaveOptions.DisableFormatting);

            // With armazenar true, the file stays where it was written. Otherwise it moves to
            // DiretorioRequisicao under the same file name, and File.Move throws if a file with
            // that name is already there.
            if (armazenar) return xml.ToString();

            var novoArquivo = Path.Combine(DiretorioRequisicao, Path.GetFileName(arquivo));
            File.Move(arquivo, novoArquivo);

            return xml.ToString();
        }

        private XElement GerarXml<T>(T objeto)
        {
            XElement xElement;

            var xmlSerializerNamespaces = new XmlSerializerNamespaces();
            // The single empty prefix and namespace pair stops XmlSerializer from declaring its
            // default xsi and xsd namespaces on the root.
            xmlSerializerNamespaces.Add("", "");

            var xmlSerializer = new XmlSerializer(typeof(T));
            using (var memoryStream = new MemoryStream())
            using (TextReader reader = new StreamReader(memoryStream, Encoding.UTF8))
            {
                xmlSerializer.Serialize(memoryStream, objeto, xmlSerializerNamespaces);
                // Rewinds the stream so the reader starts at the first serialized byte rather than
                // at its end.
                memoryStream.Position = 0;
                xElement = XElement.Load(reader, LoadOptions.None);
                // Removes any xsd or xsi attributes still left on the root element.
                xElement.Attributes().Where(x => x.Name.LocalName.Equals("xsd") || x.Name.LocalName.Equals("xsi")).Remove();
            }

            return xElement;
        }

        public static void CopiarArquivo(string diretorioOrigem, string diretorioDestino)
        {
            // File.Copy is called without overwrite, so it throws if the destination file already
            // exists.
            File.Copy(diretorioOrigem, diretorioDestino);
        }
    }
}
