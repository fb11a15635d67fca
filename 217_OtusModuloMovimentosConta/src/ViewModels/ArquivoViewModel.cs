/*
 * Carries three strings about one file for binding. These plain auto-properties raise no change
 * notification when set after construction.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class ArquivoViewModel : BindableBase
    {
        public ArquivoViewModel(string arquivo, string fileName, string nomeArquivo)
        {
            Arquivo = arquivo;
            FileName = fileName;
            NomeArquivo = nomeArquivo;
        }

        public string Arquivo { get; set; }

        public string FileName { get; set; }

        public string NomeArquivo { get; set; }
    }
}
