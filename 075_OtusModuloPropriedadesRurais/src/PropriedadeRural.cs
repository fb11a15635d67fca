/*
 * Prism module loaded on demand rather than at startup. It keeps the Unity container given to its
 * constructor, and when Prism calls Initialize it registers the module's four views for region
 * navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.PropriedadesRurais;
using Otus.Modulo.PropriedadesRurais.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.PropriedadesRurais
{
    [Module(ModuleName = "PropriedadeRuralModulo", OnDemand = true)]
    public class PropriedadeRural : IModule
    {
        private readonly IUnityContainer _container;

        public PropriedadeRural(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Registration uses each type's name, which must match the typeof(...).Name strings
            // that the list and shell view models pass for navigation.
            _container.RegisterTypeForNavigation<PropriedadesRuraisView>();
            _container.RegisterTypeForNavigation<PropriedadeRuralListaView>();
            _container.RegisterTypeForNavigation<PropriedadeRuralFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PropriedadeRuralFichaAtualizarView>();
        }
    }
}
