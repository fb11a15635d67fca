/*
 * Interaction item over a Lista of Senha; clearing calls the list's own Limpar and skips the call
 * when no list is set.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using XamlFilter.View;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaSenha : ItemInteracaoBase<ItemInteracaoListaSenha, Lista<Senha>>
    {
        #region Construtores

        public ItemInteracaoListaSenha() { }

        public ItemInteracaoListaSenha(string descricao, Lista<Senha> valor) : base(descricao, valor)
        {
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            Valor?.Limpar();
        }

        #endregion
    }
}
