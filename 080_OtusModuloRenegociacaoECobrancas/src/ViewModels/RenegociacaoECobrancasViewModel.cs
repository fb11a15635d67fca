/*
 * Module entry view model. It passes the module's region and the ficha view's type name to
 * ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RenegociacaoECobrancas.Views;
using Prism.Regions;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class RenegociacaoECobrancasViewModel : ModuloBase
    {
        public RenegociacaoECobrancasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRenegociacaoECobrancasRegion, typeof(RenegociacaoECobrancaFichaView).Name, new ResolucaoBase())
        {
        }
    }
}
