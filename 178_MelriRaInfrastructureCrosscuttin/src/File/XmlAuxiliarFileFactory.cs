/*
 * Hands out a new XmlAuxiliarFile, as an IXmlFile, on each Create call.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlAuxiliarFileFactory : IXmlFileFactory
    {
        public IXmlFile Create()
        {
            return new XmlAuxiliarFile();
        }
    }
}
