/*
 * Prism module that, when loaded, registers the settings sheet view with the Unity container so
 * region navigation can create it.
 */
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Servidor.Modulo.Configuracoes.ViewModels;
using Servidor.Modulo.Configuracoes.Views;
using Servidor.Modulo.Configuracoes.Views.ConfiguracaoFichaViewDetalhes.NFe;

namespace Servidor.Modulo.Configuracoes
{
    [Module(ModuleName = "ConfiguracaoModulo", OnDemand = true)]
    public class ConfiguracaoModulo : IModule
    {
        private readonly IUnityContainer _container;
        public ConfiguracaoModulo(IUnityContainer container)
        {
            _container = container;
        }
        public void Initialize()
        {
            // The view's type name becomes its navigation key, and because the module is OnDemand
            // this runs only after the module is explicitly loaded.
            _container.RegisterTypeForNavigation<ConfiguracoesFichaView>();
        }
    }
}
