/*
 * A Prism module, marked to load on demand after the module named "PessoaModulo", that keeps the
 * Unity container it receives through its constructor. Its Initialize registers two views for
 * region navigation.
 */
using Microsoft.Practices.Unity;
using System.Windows;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Metas.Views.MetasViewDetalhes;
using Otus.Modulo.Metas.Templates;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Initialization;
using Otus.Modulo.Metas.ViewModels;
using Otus.Infraestrutura.Navigation.Request;
using Otus.Modulo.Metas.Requests;
using Otus.Modulo.Metas.Views;
using MelriRa.Infrastructure.Crosscutting.ModeloUhTree;

namespace Otus.Modulo.Metas
{
    [Module(ModuleName = "MetaModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    public class MetaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public MetaModulo(IUnityContainer container)
        {
            _container = container;            
        }

        public void Initialize()
        {
            // Registers each view under its type name, so navigation requests by that name can
            // resolve it. Initialize must have run before anything navigates to these views.
            _container.RegisterTypeForNavigation<MetasView>();
            _container.RegisterTypeForNavigation<MetaFichaView>();
        }
    }
}
