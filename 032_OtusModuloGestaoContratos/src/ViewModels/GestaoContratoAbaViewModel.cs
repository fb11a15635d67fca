/*
 * Defines the contract tab by passing a fixed title and subtitle, plus the given main view model,
 * to the tab base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class GestaoContratoAbaViewModel : AbaPrincipalViewModelBase
    {
        public GestaoContratoAbaViewModel(IViewModelPrincipal viewModel) : base("CONTRATO", "Inclusão de novo contrato", viewModel)
        {
        }
    }
}
