/*
 * Interaction item wrapping a list of PreVenda documents.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaPreVenda : ItemInteracaoBase<ItemInteracaoListaPreVenda, Lista<PreVenda>>
    {
        public ItemInteracaoListaPreVenda()
        {
        }


        public ItemInteracaoListaPreVenda(string descricao, Lista<PreVenda> valor)
            : base(descricao, valor)
        {
        }

        /// <summary>
        /// Limpar does nothing when Valor is null.
        /// </summary>
        public override void Limpar() => Valor?.Limpar();
    }
}
