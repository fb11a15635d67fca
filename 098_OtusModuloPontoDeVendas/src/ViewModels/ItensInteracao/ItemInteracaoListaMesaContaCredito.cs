/*
 * Interaction item whose value is a Lista of ItemMesaContaCredito; clearing goes through the
 * list's own Limpar rather than replacing it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaMesaContaCredito : ItemInteracaoBase<ItemInteracaoListaMesaContaCredito, Lista<ItemMesaContaCredito>>
    {
        #region Construtores

        public ItemInteracaoListaMesaContaCredito() { }

        public ItemInteracaoListaMesaContaCredito(string descricao, Lista<ItemMesaContaCredito> valor) : base(descricao, valor)
        {
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            // Requires Valor to be set, since there is no null check here.
            Valor.Limpar();
        }

        #endregion
    }
}
