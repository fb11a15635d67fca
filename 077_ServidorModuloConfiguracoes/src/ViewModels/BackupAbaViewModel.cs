/*
 * View model for the backup tab, handing its fixed heading, description text and the parent view
 * model to the shared auxiliary tab base.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class BackupAbaViewModel : AbaAuxiliarViewModelBase 
    {
        public BackupAbaViewModel(IViewModelDtoBase viewModel) : base("BACKUP","Diretório, horário e restauração", viewModel) { }       
    }
}
