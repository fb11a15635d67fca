/*
 * Reads and writes one object as XML in Token.xml in the program's base directory; Read throws if
 * that file is missing.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlTokenFile : XmlFile, Crosscutting.File.IXmlFile
    {
        public override string Arquivo { get { return "Token.xml"; } }

        public T Read<T>() where T : class
        {
            return base.Read<T>();
        }



        public void Save<T>(T objeto)
        {
            base.Save<T>(objeto);
        }
    }
}
