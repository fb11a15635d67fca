/*
 * Supplies the renewal tab's title and subtitle and wraps the view model that edits the new dates
 * and service values.
 */
using Otus.Modulo.GestaoContratos.Function;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratoAbaViewModel : AbaPrincipalViewModelBase
    {
        public RenovarContratoAbaViewModel(IViewModelPrincipal viewModel)
            : base("RENOVAR CONTRATO",
                  "Nova data inicial, final e valor",
                  viewModel)
        {
        }
    }
}
