/*
 * Registers the shift and workday screens with Unity under Prism navigation, so regions can
 * request them by name. The module loads on demand rather than at startup, and Prism initializes
 * it only after the two modules named in its dependency attributes. Initialize does the
 * registration.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Turnos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Turnos
{
    /// <summary>
    /// OnDemand = true means Prism builds this module only when something explicitly asks for it by
    /// name.
    /// </summary>
    [Module(ModuleName = nameof(TurnoModulo), OnDemand = true)]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("UsuarioModulo")]
	public class TurnoModulo : IModule
	{
        private readonly IUnityContainer _container;

        /// <summary>
        /// Unity supplies the container when Prism creates the module, and Initialize later
        /// registers views into it.
        /// </summary>
        public TurnoModulo(IUnityContainer container)
		{
		    _container = container;
        }

		public void Initialize()
		{
            // RegisterTypeForNavigation registers each view under its type name, so navigation
            // requests use these class names as keys.
            _container.RegisterTypeForNavigation<TurnosView>();
            _container.RegisterTypeForNavigation<TurnoListaView>();
		    _container.RegisterTypeForNavigation<TurnoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TurnoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<TurnoFechamentoFichaView>();
            _container.RegisterTypeForNavigation<TurnoConferenciaFechamentoFichaView>();
            _container.RegisterTypeForNavigation<TurnoMovimentacoesFichaView>();
		    _container.RegisterTypeForNavigation<JornadaListaView>();
		    _container.RegisterTypeForNavigation<JornadaAberturaFichaView>();
		    _container.RegisterTypeForNavigation<JornadaFechamentoFichaView>();
		}
	}
}
