/*
 * Defines a tab view model that passes AbaAuxiliarViewModelBase two fixed labels and the view
 * model the tab wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.IMendes
{
    public class IMendesAbaViewModel : AbaAuxiliarViewModelBase
    {
        public IMendesAbaViewModel(IViewModelDtoBase viewModel)
            : base("IMENDES", "Consulta de dados tributários", viewModel)
        {
        }
    }
}
