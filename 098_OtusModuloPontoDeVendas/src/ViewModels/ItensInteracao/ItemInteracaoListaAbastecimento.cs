/*
 * Interaction item whose value is a Lista of ItemAbastecimento; clearing goes through the list's
 * own Limpar rather than replacing the list.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using XamlFilter.View;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaAbastecimento : ItemInteracaoBase<ItemInteracaoListaAbastecimento, Lista<ItemAbastecimento>>
    {
        #region Construtores

        public ItemInteracaoListaAbastecimento() { }

        public ItemInteracaoListaAbastecimento(string descricao, Lista<ItemAbastecimento> valor) : base(descricao, valor)
        {
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            // Valor is dereferenced without a null check, so the item must have been built with a
            // list.
            Valor.Limpar();
        }

        #endregion
    }
}
