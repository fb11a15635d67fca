/*
 * Defines a tab view model that only supplies the fixed header "CUSTO/LUCRO ANUAL", the label
 * "Dados mensais" and the given view model to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.CustoLucroDetalhesViewModel
{
    public class CustoLucroMercadoriaAnualDetalheAbaViewModel: AbaViewModelBase
    {
        public CustoLucroMercadoriaAnualDetalheAbaViewModel(IViewModelBase viewModel) : base("CUSTO/LUCRO ANUAL", "Dados mensais", viewModel)
        {}
    }
}
