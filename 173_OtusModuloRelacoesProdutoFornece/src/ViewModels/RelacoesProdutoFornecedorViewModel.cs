/*
 * Module entry view model that only hands ModuloBase the region manager, this module's region key,
 * the list view's type name and a new ResolucaoBase.
 */
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.RelacoesProdutoFornecedor.Views;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacoesProdutoFornecedorViewModel : ModuloBase
    {
        public RelacoesProdutoFornecedorViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloRelacaoProdutoFornecedorRegion, typeof(RelacaoProdutoFornecedorListaView).Name, new ResolucaoBase())
        {
        }
    }
}
