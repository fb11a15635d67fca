/*
 * Main tab descriptor that passes the fixed title "Romaneio de carga", a description and the
 * wrapped main view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class RomaneioCargaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RomaneioCargaAbaViewModel(IViewModelPrincipal viewModel) : base(
           @"Romaneio de carga",
           @"Movimentações do romaneio",
           viewModel)
        {
        }
    }
}
