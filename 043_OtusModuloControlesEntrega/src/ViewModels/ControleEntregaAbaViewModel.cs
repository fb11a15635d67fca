/*
 * A tab view model that passes a fixed title and subtitle to its base and wraps the given
 * principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class ControleEntregaAbaViewModel : AbaPrincipalViewModelBase
    {
        public ControleEntregaAbaViewModel(IViewModelPrincipal viewModel)
            : base("CONTROLE DE ENTREGA", "Dados sobre a entrega", viewModel)
        {
        }


    }
}
