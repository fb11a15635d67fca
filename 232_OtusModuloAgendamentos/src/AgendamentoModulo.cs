/*
 * Prism module that Prism loads only on request, after "PessoaModulo". On initialization it
 * registers five views for region navigation in the Unity container, then asks the module manager
 * to load "AnimalModulo".
 */
using System.Windows;
using Otus.Infraestrutura;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views.Recorrencia;
using Otus.Modulo.Agendamentos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Agendamentos
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup, and the dependency makes Prism
    /// load PessoaModulo before it.
    /// </summary>
    [Module(ModuleName = "AgendamentoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    public class AgendamentoModulo : IModule
    {
        readonly IUnityContainer _container;
        readonly IModuleManager _moduleManager;

        public AgendamentoModulo(IUnityContainer container, IModuleManager moduleManager)
        {
            _container = container;
            _moduleManager = moduleManager;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<AgendamentosView>();
            _container.RegisterTypeForNavigation<AgendamentoListaView>();
            _container.RegisterTypeForNavigation<AgendamentoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<AgendamentoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<RecorrenciaFichaView>();

            // The registrations above run first, so these views can be navigated to whatever
            // happens when AnimalModulo loads.
            _moduleManager.LoadModule("AnimalModulo");

        }
    }
}
