/*
 * Sets up the Inutilizações module by passing the base module class the region manager, the
 * module's region constant, the list view's simple type name, InutilizacaoListaView, and a new
 * ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Inutilizacoes.Views;
using Prism.Regions;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacoesViewModel : ModuloBase
    {
        public InutilizacoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloInutilizacaoRegion, typeof(InutilizacaoListaView).Name, new ResolucaoBase())
        { }

    }
}
