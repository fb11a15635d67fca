/*
 * Defines the main tab of the cost form, labelled "Custo" / "Dados principais", wrapping a
 * principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CustoAbaViewModel(IViewModelPrincipal viewModel) 
            : base("Custo", "Dados principais", viewModel)
        {
        }
    }
}
