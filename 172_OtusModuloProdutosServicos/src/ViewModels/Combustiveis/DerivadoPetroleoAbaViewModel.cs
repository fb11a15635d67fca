/*
 * Auxiliary tab for the ANP product type; the caller chooses the title, while the description is
 * fixed and the view model goes to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis
{
    public class DerivadoPetroleoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DerivadoPetroleoAbaViewModel(IViewModelDtoBase viewModel, string titulo) : base(titulo, "Tipo produto ANP", viewModel)
        {

        }
    }
}
