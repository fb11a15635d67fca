/*
 * Interaction item wrapping a list of EstoqueFisicoCombustivel entries. Clearing empties the list
 * itself rather than replacing Valor with a new list.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoEstoqueFisicoCombustivel : ItemInteracaoBase<ItemInteracaoEstoqueFisicoCombustivel, Lista<EstoqueFisicoCombustivel>>
    {
        public ItemInteracaoEstoqueFisicoCombustivel()
        {
        }

        public ItemInteracaoEstoqueFisicoCombustivel(string descricao, Lista<EstoqueFisicoCombustivel> valor)
            : base(descricao, valor)
        {
        }

        /// <summary>
        /// Passes this item's Descricao and its current Valor list to the new item's constructor.
        /// </summary>
        public override ItemInteracaoEstoqueFisicoCombustivel Build()
        {
            return new ItemInteracaoEstoqueFisicoCombustivel(Descricao, Valor);
        }

        /// <summary>
        /// Delegates to the list's own Limpar, so anything bound to that list sees it emptied.
        /// </summary>
        public override void Limpar() => Valor.Limpar();
    }
}
