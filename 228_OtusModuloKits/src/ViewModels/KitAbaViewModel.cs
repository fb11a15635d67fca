/*
 * Defines the kit's main tab, titled "KIT" and captioned "Dados principais", around a principal
 * view model; KitFormulario builds it around a KitViewModel.
 */
using MelriRa.Application.Main.Dto.Base;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitAbaViewModel : AbaPrincipalViewModelBase
    {
        public KitAbaViewModel(IViewModelPrincipal viewModel) : base("KIT",
            "Dados principais", viewModel)
        {
        }
    }
}
