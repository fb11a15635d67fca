/*
 * A text setting whose value is a file path chosen through a Windows Forms open-file dialog
 * launched by SelecionarArquivoCommand.
 */
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class SelecaoArquivoViewModel : TextoViewModel
    {
        public SelecaoArquivoViewModel(TextoDto dto)
            : base(dto)
        {
            SelecionarArquivoCommand = new DelegateCommand(SelecionarArquivo);
        }

        public void SelecionarArquivo()
        {
            var selecionarArquivo = new OpenFileDialog();
            // The dialog result is not checked, so after a cancel Valor takes FileName as it
            // stands, which is an empty string for a new dialog.
            selecionarArquivo.ShowDialog();
            Valor = selecionarArquivo.FileName;
        }

        public ICommand SelecionarArquivoCommand { get; set; }
    }
}
