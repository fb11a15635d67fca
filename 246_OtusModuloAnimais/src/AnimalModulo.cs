/*
 * Registers this module's views with the Unity container so that Prism region navigation can
 * create them by name. Prism builds the module through the container, passes that container to the
 * constructor, and then calls Initialize. The views are only registered here; they do not appear
 * in any region until something navigates to them.
 */
using Otus.Modulo.Animais.Views;
using Otus.Infraestrutura.Views.Recorrencia;
using Otus.Modulo.Animais.Views.Dose;
using Otus.Modulo.Animais.Views.EspecieAnimal;
using Otus.Modulo.Animais.Views.Posologia;
using Otus.Modulo.Animais.Views.RacaAnimal;
using Otus.Modulo.Animais.Views.TipoAdministracao;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Animais
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup. It is loaded when requested by the
    /// name "AnimalModulo", and Prism loads the three modules named below before it.
    /// </summary>
    [Module(ModuleName = "AnimalModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("AgendamentoModulo")]
    public class AnimalModulo : IModule
    {
        /// <summary>
        /// Shared container that Initialize registers the views into.
        /// </summary>
        private readonly IUnityContainer _container;
        public AnimalModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Prism registers each view under its class name, for example "AnimaisView", so
            // renaming a class changes the key that navigation requests must use.
            _container.RegisterTypeForNavigation<AnimaisView>();
            _container.RegisterTypeForNavigation<AnimalListaView>();
            _container.RegisterTypeForNavigation<AnimalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<AnimalFichaAtualizarView>();
            _container.RegisterTypeForNavigation<EspecieAnimalListaView>();
            _container.RegisterTypeForNavigation<EspecieAnimalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<RacaAnimalListaView>();
            _container.RegisterTypeForNavigation<RacaAnimalFichaAdicionarView>();
            // This view comes from the shared infrastructure namespace but is registered for
            // navigation here.
            _container.RegisterTypeForNavigation<RecorrenciaFichaView>();
            _container.RegisterTypeForNavigation<DoseFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TipoAdministracaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PosologiaListaView>();
            _container.RegisterTypeForNavigation<PosologiaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PosologiaFichaAtualizarView>();
        }
    }
}
