/*
 * Prism module that, when initialized, registers the four grade views with the Unity container so
 * the region manager can navigate to each one by its class name. Because OnDemand is true, Prism
 * loads it only when it is requested.
 */
namespace Otus.Modulo.Grades
{
    using Infraestrutura;
    using Microsoft.Practices.Unity;
    using Prism.Modularity;
    using Prism.Unity;
    using Views;

    [Module(ModuleName = "GradeModulo", OnDemand = true)]
    public class GradeModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GradeModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<GradesView>();
            _container.RegisterTypeForNavigation<GradeListaView>();
            _container.RegisterTypeForNavigation<GradeFichaAtualizarView>();
            _container.RegisterTypeForNavigation<GradeFichaAdicionarView>();
        }
    }
}
