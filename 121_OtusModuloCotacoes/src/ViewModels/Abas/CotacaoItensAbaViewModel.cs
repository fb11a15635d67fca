/*
 * Tab view model for quoted items; it passes the heading "ITENS" and the caption "Produtos
 * cotados" to AbaAuxiliarViewModelBase along with the wrapped view model.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cotacoes.ViewModels.Abas
{
    public class CotacaoItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CotacaoItensAbaViewModel(IViewModelDtoBase viewModel)
            : base("ITENS", "Produtos cotados", viewModel)
        { }
    }
}
