/*
 * Data contract that holds the id of the chosen production environment. The view model writes it
 * to an XML file and reads it back. The file sits in the executable's folder.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

namespace Otus.Modulo.PainelPedidos.ViewModels
{
    [DataContract]
    public class ConfiguracaoAmbienteProducao
    {
        public ConfiguracaoAmbienteProducao() { }

        public ConfiguracaoAmbienteProducao(string idSelecionado)
        {
            IdSelecionado = idSelecionado;
        }

        [DataMember]
        public string IdSelecionado { get; set; }      

        private static string PastaExecutavel
        {
            // MainModule.FileName is the running executable's path, so the file location does not
            // depend on the working directory.
            get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); }
        }

        public static string NomeArquivo
        {
            get { return Path.Combine(PastaExecutavel, "ConfiguracaoAmbienteProducao.xml"); }
        }
    }
}
