/*
 * A text setting whose value is a folder path chosen through a Windows Forms folder browser
 * launched by SelecionarDiretorioCommand.
 */
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class SelecaoDiretorioViewModel : TextoViewModel
    {
        public SelecaoDiretorioViewModel(TextoDto dto) : base(dto)
        {
            SelecionarDiretorioCommand = new DelegateCommand(SelecionarDiretorio);
        }

        public void SelecionarDiretorio()
        {
            var selecionarDiretorio = new FolderBrowserDialog();
            // The dialog result is not checked, so after a cancel Valor takes SelectedPath as it
            // stands, which is an empty string for a new dialog.
            selecionarDiretorio.ShowDialog();
            Valor = selecionarDiretorio.SelectedPath;
        }

        public ICommand SelecionarDiretorioCommand { get; set; }
    }
}
