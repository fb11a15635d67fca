/*
 * Defines the auxiliary "ITENS" tab, captioned "Itens do Kit", which KitFormulario uses to host
 * the kit items view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public KitItensAbaViewModel(IViewModelDtoBase viewModel) : base("ITENS",
            "Itens do Kit", viewModel)
        {

        }

    }
}
