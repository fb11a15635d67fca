/*
 * Exposes a movement's payment items as a read-only sequence of ItemPagamento.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IMovimentacaoItensPagamentos
    {
        IEnumerable<ItemPagamento> ItensPagamentos { get; }
    }
}
