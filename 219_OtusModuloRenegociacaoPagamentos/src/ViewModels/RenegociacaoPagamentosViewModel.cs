/*
 * Passes the base class the region manager, the module's region and the ficha view's type name,
 * which matches the key RegisterTypeForNavigation uses for that view.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RenegociacaoPagamentos.Views;
using Prism.Regions;

namespace Otus.Modulo.RenegociacaoPagamentos.ViewModels
{
    public class RenegociacaoPagamentosViewModel : ModuloBase
    {
        public RenegociacaoPagamentosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRenegociacaoPagamentosRegion, typeof(RenegociacaoPagamentoFichaView).Name,
                new ResolucaoBase())
        {
        }
    }
}
