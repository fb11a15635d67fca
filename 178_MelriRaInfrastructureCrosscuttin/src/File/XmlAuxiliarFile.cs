/*
 * Reads and writes one object as XML in Auxiliar.xml under the program's base directory, using the
 * inherited XmlFile logic without known types.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlAuxiliarFile : XmlFile, Crosscutting.File.IXmlFile
    {
        public override string Arquivo { get { return "Auxiliar.xml"; } }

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
