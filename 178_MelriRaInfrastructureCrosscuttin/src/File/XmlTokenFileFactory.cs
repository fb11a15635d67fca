/*
 * Returns a new XmlTokenFile on each Create call through the XML file factory interface.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlTokenFileFactory : Crosscutting.File.IXmlFileFactory
    {
        public Crosscutting.File.IXmlFile Create()
        {
            return new XmlTokenFile();
        }
    }
}
