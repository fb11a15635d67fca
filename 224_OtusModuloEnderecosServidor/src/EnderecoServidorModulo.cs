/*
 * Plugs the server-address screens into the Prism module system. When Prism calls Initialize, the
 * module registers both views for region navigation. It also registers
 * ConfiguracaoNavegacaoService as the INavegacaoConfiguracaoService implementation, under a name
 * equal to its class name.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.EnderecosServidor.Views;
using Otus.Modulo.EnderecosServidor.ViewModels;
using Prism.Modularity;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.EnderecosServidor.Services;
using Microsoft.Practices.Unity;
using Prism.Unity;

namespace Otus.Modulo.EnderecosServidor
{
    [Module(ModuleName = "EnderecoServidorModulo")]
    public class EnderecoServidorModulo : IModule
    {
        private readonly IUnityContainer _container;

        public EnderecoServidorModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<EnderecosServidorView>();
            _container.RegisterTypeForNavigation<EnderecoServidorView>();
            // The named registration lets this implementation sit beside other
            // INavegacaoConfiguracaoService registrations and be resolved by the name
            // "ConfiguracaoNavegacaoService".
            _container.RegisterType<INavegacaoConfiguracaoService, ConfiguracaoNavegacaoService>(typeof(ConfiguracaoNavegacaoService).Name);
        }
    }
}
