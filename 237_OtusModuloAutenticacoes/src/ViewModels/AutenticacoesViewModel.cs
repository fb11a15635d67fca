/*
 * Module view model for the authentication shell. It is bound to the module authentication region
 * with an empty title, and KeepAlive is switched off.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public class AutenticacoesViewModel : ModuloBase
    {
        public AutenticacoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloAutenticacaoRegion, "", new ResolucaoBase())
        {
            KeepAlive = false;
        }
    }
}
