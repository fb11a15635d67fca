/*
 * Gives a new XmlSngpc, as an IXmlFile, on each Create call.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlSngpcFileFactory : IXmlFileFactory
    {
        public IXmlFile Create()
        {
            return new XmlSngpc();
        }
    }
}
