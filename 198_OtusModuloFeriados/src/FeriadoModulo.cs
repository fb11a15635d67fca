/*
 * Prism module, loaded only when requested, that registers the four Feriado views with the Unity
 * container so that regions can navigate to them by type name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Feriados.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Feriados
{
    [Module(ModuleName = "FeriadoModulo", OnDemand = true)]
    public class FeriadoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public FeriadoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // The registration keys are the type names that FeriadoListaViewModel and
            // FeriadosViewModel pass for navigation.
            _container.RegisterTypeForNavigation<FeriadosView>();
            _container.RegisterTypeForNavigation<FeriadoListaView>();
            _container.RegisterTypeForNavigation<FeriadoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<FeriadoFichaAtualizarView>();
        }
    }
}
