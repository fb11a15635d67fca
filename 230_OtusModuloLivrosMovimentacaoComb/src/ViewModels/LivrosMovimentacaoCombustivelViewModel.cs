/*
 * Module entry view model that gives ModuloBase the region manager, the module's region, the list
 * view's type name and a new ResolucaoBase, without adding behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.LivrosMovimentacaoCombustivel.Views;
using Prism.Regions;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class LivrosMovimentacaoCombustivelViewModel : ModuloBase
    {
        public LivrosMovimentacaoCombustivelViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloLivrosMovimentacaoCombustivelRegion, typeof (LivroMovimentacaoCombustivelListaView).Name, new ResolucaoBase())
        {
        }
    }
}
