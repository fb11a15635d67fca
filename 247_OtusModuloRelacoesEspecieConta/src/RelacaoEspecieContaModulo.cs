/*
 * Prism module that, once loaded, registers the four views of this feature with the Unity
 * container for region navigation. The list view model later opens the add and update forms by
 * their type names, so those names must stay registered here.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Microsoft.Practices.Unity;
using Otus.Modulo.RelacoesEspecieConta.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RelacoesEspecieConta
{
    /// <summary>
    /// OnDemand = true keeps Prism from loading this module at startup. Each ModuleDependency
    /// module is loaded before this one is initialized.
    /// </summary>
    [Module(ModuleName = "RelacaoEspecieContaModulo", OnDemand = true), 
    ModuleDependency("ContaModulo"), ModuleDependency("PlanoContaModulo"), 
    ModuleDependency("CentroCustoModulo"), ModuleDependency("PessoaModulo")]
    public class RelacaoEspecieContaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RelacaoEspecieContaModulo(IUnityContainer container)
        {
            _container = container;            
        }

        public void Initialize()
        {
            this._container.RegisterTypeForNavigation<RelacoesEspecieContaView>();
            this._container.RegisterTypeForNavigation<RelacaoEspecieContaListaView>();
            this._container.RegisterTypeForNavigation<RelacaoEspecieContaFichaAtualizarView>();
            this._container.RegisterTypeForNavigation<RelacaoEspecieContaFichaAdicionarView>();
        }
    }
}
