/*
 * Main tab of the production order screen. It passes the fixed captions "Ordem de produção" and
 * "Dados principais" and the principal view model to the tab base, and adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class OrdemProducaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public OrdemProducaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Ordem de produção", "Dados principais", viewModel)
        {
        }
    }
}
