/*
 * Registers the terminal price-lookup file generator as an on-demand Prism module that loads after
 * TabelaPrecoModulo; Initialize maps the generation service into Unity and makes both views
 * navigable.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GeradorArquivosTerminalConsulta.Services;
using Otus.Modulo.GeradorArquivosTerminalConsulta.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GeradorArquivosTerminalConsulta
{
    [Module(ModuleName = "GeradorArquivoTerminalConsultaModulo", OnDemand = true)]
    [ModuleDependency("TabelaPrecoModulo")]
    public class GeradorArquivoTerminalConsultaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GeradorArquivoTerminalConsultaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Registered without a lifetime manager, so each resolve creates a new instance.
            _container.RegisterType<IGeradorArquivosTerminalConsultaService, GeradorArquivosTerminalConsultaService>();
            _container.RegisterTypeForNavigation<GeradorArquivosTerminalConsultaView>();
            _container.RegisterTypeForNavigation<GeradorArquivoTerminalConsultaFichaView>();
        }
    }
}
