/*
 * Tab view model that hands its base two fixed captions and the principal view model it wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TipoPersonalizadoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TipoPersonalizadoAbaViewModel(IViewModelPrincipal viewModel) : base("TIPO PERSONALIZADO", "Dados principais", viewModel)
        {
        }
    }
}
