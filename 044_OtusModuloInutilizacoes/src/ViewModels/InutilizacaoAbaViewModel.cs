/*
 * Supplies the main tab, with a fixed caption and subtitle, over the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public InutilizacaoAbaViewModel(IViewModelPrincipal viewModel) : base("INUTILIZAÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
