/*
 * Gives a new XmlConfiguracaoClientFile, as an IXmlFile, on each Create call.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlConfiguracaoClientFileFactory : IXmlFileFactory
    {
        public IXmlFile Create()
        {
            return new XmlConfiguracaoClientFile();
        }
    }
}
