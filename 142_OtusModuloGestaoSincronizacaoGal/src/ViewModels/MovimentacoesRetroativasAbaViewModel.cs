/*
 * Tab wrapper labelled "RETROATIVAS", describing retroactive record generation, that hosts the
 * view model passed to it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class MovimentacoesRetroativasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MovimentacoesRetroativasAbaViewModel(IViewModelDtoBase viewModel) : base("RETROATIVAS", "Gerar registros retroativos", viewModel)
        {
        }
    }
}
