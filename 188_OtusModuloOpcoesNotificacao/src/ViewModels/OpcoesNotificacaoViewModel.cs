/*
 * Module view model that passes the region manager, the notification-option region and the edit
 * view's name to ModuloBase, which ties that view to this module's region.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.OpcoesNotificacao.Views;
using Prism.Regions;

namespace Otus.Modulo.OpcoesNotificacao.ViewModels
{
    public class OpcoesNotificacaoViewModel : ModuloBase
    {
        public OpcoesNotificacaoViewModel(IRegionManager regionManager) :
            base(regionManager, Regioes.ModuloOpcaoNotificacaoRegion, nameof(OpcaoNotificacaoFichaView), new ResolucaoBase())
        {
        }
    }
}
