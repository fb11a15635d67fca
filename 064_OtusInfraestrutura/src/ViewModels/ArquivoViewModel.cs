/*
 * Holds a bindable record of an attached file: four strings given at construction, an optional
 * ObjetoReferencia, and a display caption built from the creation date.
 */
namespace Otus.Infraestrutura.ViewModels
{
    using DevExpress.Mvvm;
    public class ArquivoViewModel : BindableBase
    {
        public ArquivoViewModel(string arquivo, string fileName, string nomeArquivo, string dataCriacao)
        {
            Arquivo = arquivo;
            FileName = fileName;
            NomeArquivo = nomeArquivo;
            DataCriacao = dataCriacao;
        }

        public string Arquivo { get; set; }

        public string FileName { get; set; }

        public string NomeArquivo { get; set; }

        public string DataCriacao { get; set; }

        public string ObjetoReferencia { get; set; }

        public string DataCriacaoToText
        {
            // DataCriacao is inserted as given, so a null date yields just the "Anexado em: "
            // prefix.
            get { return string.Format("Anexado em: {0}", DataCriacao); }
        }
    }
}
