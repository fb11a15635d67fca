using System;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public partial class XmlEtiquetaFile : XmlFile, Crosscutting.File.IXmlFile
    {
        /// <summary>
        /// The label file is named by the caller: a name in the program's directory or a full path.
        /// </summary>
        public XmlEtiquetaFile(string arquivo)
        {
            Arquivo = arquivo;
            CaminhoCompleto = System.IO.Path.Combine(Caminho, Arquivo);
        }

        /// <summary>
        /// Any read failure, including a missing file, becomes a single "Arquivo inválido!"
        /// exception.
        /// </summary>
        public T Read<T>() where T : class
        {
            try
            {
                return base.Read<T>();
            }
            catch (Exception)
            {
                throw new ApplicationException("Arquivo inválido!");
            }
        }



        public void Save<T>(T objeto)
        {
            base.Save<T>(objeto);
        }
    }
}
