/*
 * Tab view model that hands two fixed caption strings and the given IViewModelPrincipal to
 * AbaPrincipalViewModelBase, adding nothing of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels.TiposContrato
{
    public class TipoContratoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TipoContratoAbaViewModel(IViewModelPrincipal viewModel)
            : base("TIPOS DE CONTRATO", "Dados principais", viewModel)
        {
        }
    }
}
