using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Cotacoes.ViewModels
{
    /// <summary>
    /// Essa viewModel representa o módulo de cotações na camada de apresentação.
    /// </summary>
    public class CotacoesViewModel : ModuloBase
    {
        #region Construtores

        /// <summary>
        /// Registers the module region and opens the quotation list view first.
        /// </summary>
        public CotacoesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloCotacaoRegion, "CotacaoListaView", new ResolucaoTotalTrabalho())
        {
        }

        #endregion
    }
}
