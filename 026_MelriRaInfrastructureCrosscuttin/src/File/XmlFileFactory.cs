namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// Hands out the XML file of the factory set last with SetCurrent.
    /// </summary>
    public static class XmlFileFactory
    {
        private static IXmlFileFactory _current;

        public static void SetCurrent(IXmlFileFactory factory)
        {
            _current = factory;
        }

        public static IXmlFile Create()
        {
            return _current.Create();
        }
    }
}
