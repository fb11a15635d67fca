/*
 * Interaction item whose value is a Lista of ItemEstornarMesaContaCredito; clearing goes through
 * the list's own Limpar rather than replacing the list.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaEstornarMesaContaCredito : ItemInteracaoBase<ItemInteracaoListaEstornarMesaContaCredito, Lista<ItemEstornarMesaContaCredito>>
    {
        #region Construtores

        public ItemInteracaoListaEstornarMesaContaCredito() { }

        public ItemInteracaoListaEstornarMesaContaCredito(string descricao, Lista<ItemEstornarMesaContaCredito> valor) : base(descricao, valor)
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
