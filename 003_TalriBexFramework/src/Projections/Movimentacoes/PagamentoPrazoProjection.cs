/*
 * Converts the installment items of a deferred payment into domain ParcelaPrazo values. Each one
 * is built by ParcelaPrazo.Criar with its order, reference, due date and value copied.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System.Collections.Generic;
using System.Linq;
using ItemPagamentoPrazo = TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Parcelas.ItemPagamentoPrazo;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class PagamentoPrazoProjection
    {
        public static IEnumerable<ParcelaPrazo> MorfarCollection(this IEnumerable<ItemPagamentoPrazo> prazos)
        {
            // No ToList follows here, so the result is lazy. Every enumeration rebuilds the
            // parcels, and a mapping error appears only when the sequence is enumerated.
            return prazos.Select(Morfar);
        }

        private static ParcelaPrazo Morfar(ItemPagamentoPrazo itemPagamentoPrazo)
        {
            return ParcelaPrazo.Criar()
                .ComOrdem(itemPagamentoPrazo.Ordem)
                .ComReferencia(itemPagamentoPrazo.Referencia)
                .ComVencimento(itemPagamentoPrazo.Vencimento)
                .ComValor(itemPagamentoPrazo.Valor);
        }
    }
}
