/*
 * Main tab of the cost-center form: it passes its fixed title strings and the wrapped main view
 * model to the shared tab base, which does the rest.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CentrosCusto.ViewModels
{
    public class CentroCustoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CentroCustoAbaViewModel(IViewModelPrincipal viewModel)
            : base("CENTRO DE CUSTOS", "Dados principais", viewModel)
        {
        }
    }
}
