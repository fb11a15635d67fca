/*
 * Adds to the text entry a command that shows a folder browser and stores the selected folder path
 * in Valor, which the text base's Dto then carries.
 */
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class SelecaoDiretorioViewModel : TextoViewModel
    {
        public SelecaoDiretorioViewModel(TextoDto dto) : base(dto)
        {
            SelecionarDiretorioCommand = new DelegateCommand(SelecionarDiretorio);
        }

        public void  SelecionarDiretorio()
        {
            var dialog = new FolderBrowserDialog();
            
            dialog.ShowDialog();

            Valor = dialog.SelectedPath;
        }

        public ICommand SelecionarDiretorioCommand { get; set; }
    }
}
