/*
 * Defines a tab view model that passes AbaAuxiliarViewModelBase two fixed address labels and the
 * view model the tab wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos
{
    public class EnderecoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EnderecoAbaViewModel(IViewModelDtoBase viewModel)
            : base("ENDEREÇOS", "Entrega, Cobrança", viewModel)
        {
        }
    }
}
