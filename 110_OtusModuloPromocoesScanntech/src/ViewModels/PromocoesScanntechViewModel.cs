/*
 * Registers the Scanntech promotions module: it binds the module's region to the promotion list
 * view, named by its type, using a default resolution.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PromocoesScanntech.Views;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocoesScanntechViewModel : ModuloBase
    {
        public PromocoesScanntechViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloPromocaoScanntechRegion, typeof(PromocaoScanntechListaView).Name, new ResolucaoBase())
        {
        }
    }
}
