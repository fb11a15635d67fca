/*
 * Registers the hospitalization module's views and panels with the Unity container when Prism
 * loads the module on demand. Prism loads it only after the four modules named in its dependency
 * attributes.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Internacoes.ViewModels.Paineis;
using Otus.Modulo.Internacoes.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Internacoes
{
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("AnimalModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("BoxModulo")]
    [Module(ModuleName = "InternacaoModulo", OnDemand = true)]
    public class InternacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public InternacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Registering these views for navigation lets the region manager resolve them by type
            // name, as InternacoesViewModel does with nameof(InternacaoView).
            _container.RegisterTypeForNavigation<InternacaoView>();
            _container.RegisterTypeForNavigation<InternacoesView>();

            _container.RegisterType<PainelEsquerdoInternacao>();
            _container.RegisterType<PainelDireitoInternacao>();
            _container.RegisterType<PainelDireitoFichaInternacao>();
        }
    }
}
