/*
 * Tab view model for the sector form; it only hands two fixed labels and the given principal view
 * model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Setores.ViewModels
{
    public class SetorAbaViewModel : AbaPrincipalViewModelBase
    {
        public SetorAbaViewModel(IViewModelPrincipal viewModel)
            : base("SETOR", "Dados principais", viewModel)
        {

        }
    }
}
