/*
 * Creates a new XmlEtiquetaFile on each call, all bound to the one file name or path given at
 * construction.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlEtiquetaFileFactory : IXmlFileFactory
    {
        private readonly string Arquivo;

        public XmlEtiquetaFileFactory(string arquivo)
        {
            Arquivo = arquivo;
        }

        public IXmlFile Create()
        {
            return new XmlEtiquetaFile(Arquivo);
        }
    }
}
