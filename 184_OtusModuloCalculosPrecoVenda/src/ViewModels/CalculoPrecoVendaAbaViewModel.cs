/*
 * Tab view model that passes two fixed captions and the given principal view model to
 * AbaPrincipalViewModelBase, which holds all of its behavior.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class CalculoPrecoVendaAbaViewModel : AbaPrincipalViewModelBase
    {
        public CalculoPrecoVendaAbaViewModel(IViewModelPrincipal viewModel)
            : base("PREÇO DE VENDA", "Dados principais", viewModel)
        {
        }
    }
}
