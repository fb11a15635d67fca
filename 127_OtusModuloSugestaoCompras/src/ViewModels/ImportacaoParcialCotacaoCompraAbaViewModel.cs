/*
 * Defines the tab that wraps a main view model, with the caption "Importação parcial" and a hint
 * to edit item quantities.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialCotacaoCompraAbaViewModel : AbaPrincipalViewModelBase
    {
        public ImportacaoParcialCotacaoCompraAbaViewModel(IViewModelPrincipal viewModel) : base("Importação parcial",
            "Edite a quantidade dos itens", viewModel)
        {
        }
    }
}
