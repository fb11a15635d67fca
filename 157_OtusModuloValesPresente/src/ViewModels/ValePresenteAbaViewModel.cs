/*
 * Sets up the main tab of the gift-voucher form, passing two fixed captions and the wrapped view
 * model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ValesPresente.ViewModels
{
    public class ValePresenteAbaViewModel : AbaPrincipalViewModelBase
    {
        public ValePresenteAbaViewModel(IViewModelPrincipal viewModel)
            : base("Vale presente", "Dados gerais", viewModel)
        {
        }        
    }
}
