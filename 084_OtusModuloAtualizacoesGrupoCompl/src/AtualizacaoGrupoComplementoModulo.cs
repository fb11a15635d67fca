/*
 * Prism module, loaded on demand and depending on GrupoMenuRapidoModulo, whose Initialize
 * registers this feature's list view and record view in the Unity container so that Prism
 * navigation can resolve them.
 */
namespace Otus.Modulo.AtualizacoesGrupoComplementos
{
    using Microsoft.Practices.Unity;

    using Prism.Modularity;
    using Prism.Unity;

    [Module(ModuleName = "AtualizacaoGrupoComplementoModulo", OnDemand = true)]
    [ModuleDependency("GrupoMenuRapidoModulo")]
    public class AtualizacaoGrupoComplementoModulo : IModule
    {
        #region Campos

        private readonly IUnityContainer _container;

        #endregion

        #region Construtor

         public AtualizacaoGrupoComplementoModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region IModule

        public void Initialize()
        {
            // Both registrations must run before either view is the target of a navigation
            // request.
            _container.RegisterTypeForNavigation<Views.AtualizacoesGrupoComplementoView>();
            _container.RegisterTypeForNavigation<Views.AtualizacaoGrupoComplementoFichaView>();
        }

        #endregion




    }
}
