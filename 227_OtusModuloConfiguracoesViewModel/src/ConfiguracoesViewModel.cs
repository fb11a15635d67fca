/*
 * Declares the configuration module, binding the module configuration region to the
 * ConfiguracaoFichaView view name through the base module class with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.Views;
using Prism.Regions;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ConfiguracoesViewModel : ModuloBase
    {
        public ConfiguracoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloConfiguracaoRegion, nameof(ConfiguracaoFichaView), new ResolucaoBase())
        {
        }
    }
}
