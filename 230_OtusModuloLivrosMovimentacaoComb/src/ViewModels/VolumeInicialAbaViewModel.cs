/*
 * Defines the initial volume tab, passing its title, a section caption and the main view model to
 * the base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class VolumeInicialAbaViewModel : AbaPrincipalViewModelBase
    {
        public VolumeInicialAbaViewModel(IViewModelPrincipal viewModel) : base("Volume Inicial", "Dados gerais", viewModel)
        {
        }
    }
}
