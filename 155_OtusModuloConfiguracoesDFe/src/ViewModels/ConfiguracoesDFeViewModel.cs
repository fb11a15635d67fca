/*
 * Module entry view model that ties the DF-e configuration region to ConfiguracaoDFeFichaView,
 * naming the view by its type name as registered in ConfiguracaoDFeModulo.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.ConfiguracoesDFe.Views;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConfiguracoesDFe.ViewModels
{
    public class ConfiguracoesDFeViewModel : ModuloBase
    {
        public ConfiguracoesDFeViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloConfiguracaoDFeRegion, typeof(ConfiguracaoDFeFichaView).Name, new ResolucaoBase())
        { }
    }
}
