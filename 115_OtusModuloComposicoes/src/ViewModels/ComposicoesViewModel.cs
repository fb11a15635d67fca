/*
 * Module shell for compositions: it hands the region manager, the composition module region and
 * ComposicaoListaView's type name to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Composicoes.Views;
using Prism.Regions;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComposicoesViewModel : ModuloBase
    {
        public ComposicoesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloComposicoesRegion, typeof(ComposicaoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
