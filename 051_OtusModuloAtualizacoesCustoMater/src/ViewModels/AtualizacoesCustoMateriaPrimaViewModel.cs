/*
 * Sets up the module screen on ModuloBase, passing the region manager, the module's region
 * constant and the ficha view's type name, which matches the key RegisterTypeForNavigation uses
 * for that view.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AtualizacoesCustoMateriaPrima.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima.ViewModels
{
    public class AtualizacoesCustoMateriaPrimaViewModel : ModuloBase
    {
        public AtualizacoesCustoMateriaPrimaViewModel(IRegionManager regionManager) : base(regionManager,
            Regioes.ModuloAtualizacoesCustoMateriaPrimaRegion, typeof(AtualizacaoCustoMateriaPrimaFichaView).Name,
            new ResolucaoBase())
        {
        }
    }
}
