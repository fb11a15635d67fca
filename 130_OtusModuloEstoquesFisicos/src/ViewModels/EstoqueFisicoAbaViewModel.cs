/*
 * Main tab of the physical-stock form, titled "Estoque físico" with the section "Dados gerais",
 * wrapping the given principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoqueFisicoAbaViewModel : AbaPrincipalViewModelBase
    {
        public EstoqueFisicoAbaViewModel(IViewModelPrincipal viewModel) : base("Estoque físico", "Dados gerais", viewModel)
        {

        }
    }
}
