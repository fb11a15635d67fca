/*
 * Tab view model for suppliers; it hands the fixed heading "FORNECEDORES" and the caption
 * "Fornecedores envolvidos" to AbaAuxiliarViewModelBase together with the wrapped view model.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cotacoes.ViewModels.Abas
{
    public class CotacaoFornecedoresAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CotacaoFornecedoresAbaViewModel(IViewModelDtoBase viewModel)
            : base("FORNECEDORES", "Fornecedores envolvidos", viewModel)
        { }
    }
}
