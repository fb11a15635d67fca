/*
 * Tab header for the automated routines section, with a process-automation subtitle, over the
 * given view model.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class RotinasAutomatizadasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public RotinasAutomatizadasAbaViewModel(IViewModelDtoBase viewModel)
            : base("ROTINAS AUTOMATIZADAS", "Automatização de processos", viewModel)
        {
        }
    }
}
