/*
 * Registers the screen module: it hands the region manager, the region constant, the name of the
 * RelacaoPisCofinsEntradaFichaView type and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RelacoesPisCofinsEntrada.Views;
using Prism.Regions;

namespace Otus.Modulo.RelacoesPisCofinsEntrada.ViewModels
{
    public class RelacoesPisCofinsEntradaViewModel : ModuloBase
    {
        public RelacoesPisCofinsEntradaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRelacaoPisCofinsEntradaRegion, typeof(RelacaoPisCofinsEntradaFichaView).Name, new ResolucaoBase())
        {

        }
    }
}
