/*
 * Declares the tax-reform auxiliary tab, passing the base a fixed title, the subtitle "IBS, CBS,
 * IS" and the owning view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria
{
    public class ReformaTributariaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ReformaTributariaAbaViewModel(IViewModelDtoBase viewModel) 
            : base("REFORMA TRIBUTÁRIA", "IBS, CBS, IS", viewModel)
        {
        }
    }
}
