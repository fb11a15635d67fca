/*
 * Defines a tab view model that passes AbaAuxiliarViewModelBase two fixed labels and the view
 * model the tab wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Fisicas
{
    public class FisicaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public FisicaAbaViewModel(IViewModelDtoBase viewModel)
            : base("FÍSICA", "Gênero, Apelido", viewModel)
        {
        }
    }
}
