/*
 * Prism module, loaded on demand and only after PessoaModulo, that registers this generator's list
 * view and ficha view with the Unity container so region navigation can resolve them by type name.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.Views;
using Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural
{
    [Module(ModuleName = "GeradorArquivoLivroCaixaDigitalProdutorRuralModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    public class GeradorArquivoLivroCaixaDigitalProdutorRuralModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GeradorArquivoLivroCaixaDigitalProdutorRuralModulo(IUnityContainer container) {
            _container = container;
        }

        public void Initialize() {
            // Registration has to happen before any navigation request names these views, or the
            // region cannot resolve them.
            _container.RegisterTypeForNavigation<GeradorArquivosLivroCaixaDigitalProdutorRuralView>();
            _container.RegisterTypeForNavigation<GeradorArquivoLivroCaixaDigitalProdutorRuralFichaView>();
        }
    }
}
