/*
 * Extends the text entry with a command that opens a file dialog and writes the dialog's file name
 * into Valor, so the path reaches the DTO built by the text base.
 */
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Zenrizo.Infrastructure.Data.Core.Interfaces;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class SelecaoArquivoViewModel : TextoViewModel
    {
        public SelecaoArquivoViewModel(TextoDto dto) : base(dto)
        {
            // Created without a can-execute check, so the command is always enabled.
            SelecionarArquivoCommand = new DelegateCommand(SelecionarArquivo);
        }

        public void  SelecionarArquivo()
        {
            var dialog = new OpenFileDialog();
            
            dialog.ShowDialog();

            Valor = dialog.FileName;
        }

        public ICommand SelecionarArquivoCommand { get; set; }
    }
}
