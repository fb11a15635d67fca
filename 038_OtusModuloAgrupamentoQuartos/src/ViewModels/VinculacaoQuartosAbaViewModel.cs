/*
 * Defines the room-linking tab by giving AbaAuxiliarViewModelBase a fixed title, a subtitle and
 * the wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class VinculacaoQuartosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public VinculacaoQuartosAbaViewModel(IViewModelDtoBase viewModel) : base("VINCULAÇÃO DE QUARTOS", "Dados principais", viewModel)
        {
        }
    }
}
