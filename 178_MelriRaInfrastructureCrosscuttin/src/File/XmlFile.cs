/*
 * Base for the XML file classes: each instance targets one file, by default named by the subclass
 * inside the program's base directory, and reads or writes a single object there with
 * DataContractSerializer. Read requires the file to exist, Save creates or overwrites it, and
 * Delete ignores all failures.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public abstract class XmlFile
    {
        /// <summary>
        /// Lock object per instance, so it orders serializer calls made through one object, not
        /// across separate instances of the same file.
        /// </summary>
        protected readonly object Obj;

        protected XmlFile()
        {
            Obj = new object();
            Arquivo = string.Empty;
            Caminho = AppDomain.CurrentDomain.BaseDirectory;
            // Arquivo is virtual, so a subclass override is already used here: with base directory
            // C:\App\, XmlTokenFile gets C:\App\Token.xml.
            CaminhoCompleto = Path.Combine(Caminho, Arquivo).ToString();
        }

        public virtual string Arquivo { get; protected set; }

        protected string Caminho { get; set; }
        protected string CaminhoCompleto { get; set; }

        public bool Existe
        {
            get
            {
                return System.IO.File.Exists(CaminhoCompleto);
            }
        }

        protected T Read<T>(Type[] tipos = null) where T : class
        {
            ThrowExceptionExisteArquivo();

            object result;
            using (var reader = XmlReader.Create(CaminhoCompleto))
            {
                lock (Obj)
                {
                    result = ObterSerializer<T>(tipos).ReadObject(reader);
                }
               
                reader.Close();
            }

            return result as T;
        }

        private void ThrowExceptionExisteArquivo()
        {
            if (!Existe)
            {
                throw new Exception(string.Format("Arquivo {0} não localizado.", Arquivo));
            }
        }

        /// <summary>
        /// With tipos given, the known types let derived or undeclared types in the object graph be
        /// read and written.
        /// </summary>
        protected DataContractSerializer ObterSerializer<T>(Type[] tipos = null)
        {
            if (!HelperObject.IsNull(tipos))
            {
                return new DataContractSerializer(typeof(T), tipos);
            }
            else
            {
                return new DataContractSerializer(typeof(T));
            }
        }

        public void Save<T>(T dados, Type[] tipos = null)
        {
            string path = CaminhoCompleto;

            var settings = new XmlWriterSettings();
            settings.Indent = true;

            // XmlWriter.Create makes the file or overwrites an existing one; no existence check is
            // done first.
            using (var xml = XmlWriter.Create(path, settings))
            {
                lock (Obj)
                {
                    ObterSerializer<T>(tipos).WriteObject(xml, dados);
                }

                xml.Close();
            }
        }

        public void Delete()
        {
            try
            {
                ThrowExceptionExisteArquivo();

                lock (Obj)
                {
                    System.IO.File.Delete(CaminhoCompleto);
                }
            }
            catch (Exception)
            {   
            }
        }
    }
}
