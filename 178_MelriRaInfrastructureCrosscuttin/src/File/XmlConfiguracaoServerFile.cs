/*
 * Keeps one object as XML in ConfiguracaoServer.xml; when reading fails for a missing or
 * unreadable file, Read returns a default T instead.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class XmlConfiguracaoServerFile : XmlFile, Crosscutting.File.IXmlFile
    {
        public override string Arquivo { get { return "ConfiguracaoServer.xml"; } }


        public T Read<T>() where T : class
        {
            // Runs outside the try, so a T without a public parameterless constructor still
            // throws.
            T saida = (T)Activator.CreateInstance(typeof(T));

            try
            {
                saida = base.Read<T>();
            }
            catch (Exception)
            {
            }

            return saida;

        }



        public void Save<T>(T objeto)
        {
            base.Save<T>(objeto);
        }
    }
}
