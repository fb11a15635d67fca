/*
 * Prism module, loaded on demand rather than at startup, that registers both business-management
 * views for region navigation and maps IModoFuncionamentoService to ModoFuncionamentoService in
 * the Unity container.
 */
namespace Otus.Modulo.GestaoEmpresarial
{
		using Otus.Modulo.GestaoEmpresarial.Interfaces;
		using Otus.Modulo.GestaoEmpresarial.Services;
		using Otus.Modulo.GestaoEmpresarial.Views;
		using Prism.Modularity;
	using Microsoft.Practices.Unity;
	using Prism.Unity;

	[Module(ModuleName = "GestaoEmpresarialModulo", OnDemand = true)]
    public class GestaoEmpresarialModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GestaoEmpresarialModulo(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
			// Registering for navigation lets the region manager resolve each view by its type
			// name, the name GestaoEmpresarialViewModel passes for the principal view.
			this._container.RegisterTypeForNavigation<GestaoEmpresarialView>();
            this._container.RegisterTypeForNavigation<GestaoEmpresarialPrincipalView>();

            // Without a lifetime manager, Unity creates a new ModoFuncionamentoService on each
            // resolve.
            this._container.RegisterType<IModoFuncionamentoService, ModoFuncionamentoService>();
        }
    }
}
