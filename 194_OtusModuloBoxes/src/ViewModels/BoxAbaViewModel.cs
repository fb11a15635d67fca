/*
 * Tab for the Box form, giving the base two fixed captions and the view model it shows.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Boxes.ViewModels
{
    public class BoxAbaViewModel : AbaPrincipalViewModelBase
    {
        public BoxAbaViewModel(IViewModelPrincipal viewModel)
            : base("BOX", "Dados principais", viewModel)
        {

        }
    }
}
