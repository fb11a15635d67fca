/*
 * Declares the unit-of-measure module screen and hands the Prism region manager, the module's
 * region constant, a null argument and a new ResolucaoBase to the base module class, which holds
 * all the behaviour.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Style.Icons;
using MelriRa.Infrastructure.Crosscutting.Style.Imagens;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida;

namespace Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida
{
    public class UnidadesMedidaViewModel : ModuloBase
    {
        public UnidadesMedidaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloUnidadeMedidaRegion, null, new ResolucaoBase())
        {
        }
    }
}
