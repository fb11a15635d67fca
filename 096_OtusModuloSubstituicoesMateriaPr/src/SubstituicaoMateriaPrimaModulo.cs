/*
 * Prism module, loaded on demand after the two modules it names as dependencies. It keeps the
 * Unity container passed to its constructor and, when initialized, registers both of its views so
 * regions can navigate to them.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.SubstituicoesMateriaPrima.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.SubstituicoesMateriaPrima
{
	[Module(ModuleName = "SubstituicaoMateriaPrimaModulo", OnDemand = true)]
	[ModuleDependency("ProdutoServicoModulo")]
	[ModuleDependency("AtualizacaoCustoMateriaPrimaModulo")]
	public class SubstituicaoMateriaPrimaModulo : IModule
	{
		private readonly IUnityContainer _container;
		public SubstituicaoMateriaPrimaModulo(IUnityContainer container)
		{
			_container = container;
		}

		public void Initialize()
		{
			_container.RegisterTypeForNavigation<SubstituicoesMateriaPrimaView>();
			_container.RegisterTypeForNavigation<SubstituicaoMateriaPrimaFichaView>();
		}
	}
}
