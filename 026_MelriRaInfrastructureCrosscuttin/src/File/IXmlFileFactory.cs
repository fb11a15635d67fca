/*
 * Creates IXmlFile instances; XmlFileFactory.Create forwards to whichever factory SetCurrent
 * registered.
 */
namespace MelriRa.Infrastructure.Crosscutting.File
{
    public interface IXmlFileFactory
    {
        IXmlFile Create();
    }
}
