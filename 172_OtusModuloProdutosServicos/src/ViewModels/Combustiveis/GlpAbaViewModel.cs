/*
 * Auxiliary tab for the GLP data, passing the fixed title and description and the given view model
 * to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis
{
    public class GlpAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Ctor

        public GlpAbaViewModel(IViewModelDtoBase viewModel)
            : base("GLP", "Percentual gás natural", viewModel)
        {

        }
        #endregion
    }
}
