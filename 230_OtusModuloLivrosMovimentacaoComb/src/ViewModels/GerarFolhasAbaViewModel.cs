/*
 * Defines the "Gerar folhas" tab, subtitled for the tanks' opening and closing volumes, around a
 * principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class GerarFolhasAbaViewModel : AbaPrincipalViewModelBase
    {
        public GerarFolhasAbaViewModel(IViewModelPrincipal viewModel)
            : base("Gerar folhas", "Volume inicial/final dos tanques", viewModel)
        {
        }
    }
}
