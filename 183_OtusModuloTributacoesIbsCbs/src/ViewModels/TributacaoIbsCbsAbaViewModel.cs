/*
 * The main tab with the "IMPOSTOS" title and the "Descrição" subtitle, wrapping the principal view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class TributacaoIbsCbsAbaViewModel : AbaPrincipalViewModelBase
    {
        public TributacaoIbsCbsAbaViewModel(IViewModelPrincipal viewModel)
            : base("IMPOSTOS", "Descrição", viewModel)
        {

        }
    }
}
