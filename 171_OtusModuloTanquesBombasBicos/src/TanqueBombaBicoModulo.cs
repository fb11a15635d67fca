/*
 * Registers nine view types for Prism region navigation. The attributes make Prism load this
 * module only on demand, after the three modules it depends on. Prism then constructs the module
 * with the Unity container and calls Initialize.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Models;
using Otus.Modulo.TanquesBombasBicos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TanquesBombasBicos
{
    [Module(ModuleName = "TanqueBombaBicoModulo", OnDemand = true)]
    [ModuleDependency(nameof(PessoaModulo))]
    [ModuleDependency(nameof(ProdutoServicoModulo))]
    [ModuleDependency(nameof(TabelaPrecoModulo))]
    public class TanqueBombaBicoModulo: IModule
    {
        private readonly IUnityContainer _container;
        
        public TanqueBombaBicoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // RegisterTypeForNavigation keys each view by its type name. Callers such as
            // BicoListaViewModel therefore navigate with nameof(BicoFichaAdicionarView), so
            // renaming a view class changes its navigation key.
            _container.RegisterTypeForNavigation<TanqueListaView>();
            _container.RegisterTypeForNavigation<TanquesBombasBicosView>();
            _container.RegisterTypeForNavigation<TanqueFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TanqueFichaAtualizarView>();
            _container.RegisterTypeForNavigation<BicoListaView>();
            _container.RegisterTypeForNavigation<BicoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<BicoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<EditarBicoFichaView>();
            _container.RegisterTypeForNavigation<AjustarVolumesFichaView>();
        }
    }
}
