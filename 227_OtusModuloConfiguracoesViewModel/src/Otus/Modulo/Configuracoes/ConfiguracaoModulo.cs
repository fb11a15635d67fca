/*
 * Prism module that registers the configuration views with the Unity container when it loads, so
 * region navigation can resolve them by name.
 */
using Microsoft.Practices.Unity;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Modularity;
using Microsoft.Practices.ServiceLocation;
using System.Windows;
using Otus.Modulo.Configuracoes.Views;
using System.Windows.Controls;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.Configuracoes
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup, and each ModuleDependency makes
    /// the listed module load before this one.
    /// </summary>
    [Module(ModuleName = "ConfiguracaoModulo", OnDemand = true )]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("EmailModeloModulo")]
    [ModuleDependency("MensagemWhatsappModeloModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("SequenciaMovimentacaoModulo")]
    [ModuleDependency("TabelaPrecoModulo")]
    [ModuleDependency("EstoqueFisicoModulo")]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("DepartamentoModulo")]
    public class ConfiguracaoModulo : IModule
    {

        /// <summary>
        /// The Unity container supplied through the constructor, which Initialize uses for its
        /// registrations.
        /// </summary>
        private readonly IUnityContainer _container;
        public ConfiguracaoModulo(IUnityContainer container)
        {
            //O IOC o resolve para que o modulo possa encontra-lo
            _container = container;
         }
        public void Initialize()
        {
            // Registers the view under its class name, so a navigation request with that name gets
            // a new instance from the container.
            _container.RegisterTypeForNavigation<ConfiguracoesView>();
            _container.RegisterTypeForNavigation<ConfiguracaoFichaView>();

        }
    }
} 
