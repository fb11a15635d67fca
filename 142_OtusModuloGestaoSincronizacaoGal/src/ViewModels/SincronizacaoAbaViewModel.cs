/*
 * Tab wrapper labelled "SINCRONIZAÇÃO", describing a summary of synchronizations, that hosts the
 * view model passed to it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class SincronizacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SincronizacaoAbaViewModel(IViewModelDtoBase viewModel) : base("SINCRONIZAÇÃO", "Resumo das sincronizações", viewModel)
        {
        }  
    }
}
