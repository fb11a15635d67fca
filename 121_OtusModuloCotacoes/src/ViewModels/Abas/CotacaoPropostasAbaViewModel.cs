/*
 * Tab view model for proposals; it passes the heading "PROPOSTAS" and the caption "Retorno dos
 * fornecedores" to AbaAuxiliarViewModelBase with the wrapped view model.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cotacoes.ViewModels.Abas
{
    public class CotacaoPropostasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CotacaoPropostasAbaViewModel(IViewModelDtoBase viewModel)
            : base("PROPOSTAS", "Retorno dos fornecedores", viewModel)
        { }
    }
}
