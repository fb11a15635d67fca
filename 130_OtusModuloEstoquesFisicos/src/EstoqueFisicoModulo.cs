/*
 * Prism module, loaded only on demand and after the module named "PessoaModulo", that registers
 * nine views with the Unity container for navigation when Initialize runs: the physical-stock
 * shell, list, add and update forms and internal-movement form, plus the shared serial list and
 * lot, grade and serial forms.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views;
using Otus.Infraestrutura.Views.Estoques.Grades;
using Otus.Infraestrutura.Views.Estoques.Lotes;
using Otus.Infraestrutura.Views.Estoques.Seriais;
using Otus.Modulo.EstoquesFisicos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.EstoquesFisicos
{
    [Module(ModuleName = "EstoqueFisicoModulo", OnDemand = true)]
    [ModuleDependencyAttribute("PessoaModulo")]
    public class EstoqueFisicoModulo : IModule
    {
        private readonly IUnityContainer _container;
        public EstoqueFisicoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // View models navigate by these view names as strings, such as
            // "EstoqueFisicoListaView", so renaming a view here breaks those calls.
            _container.RegisterTypeForNavigation<EstoquesFisicosView>();
            _container.RegisterTypeForNavigation<EstoqueFisicoListaView>();
            _container.RegisterTypeForNavigation<EstoqueFisicoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<EstoqueFisicoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<MovimentacaoInternaFichaView>();

            _container.RegisterTypeForNavigation<SerialListaView>();
            _container.RegisterTypeForNavigation<LoteFichaView>();
            _container.RegisterTypeForNavigation<GradeFichaView>();
            _container.RegisterTypeForNavigation<SerialFichaView>();
        }
    }
}
