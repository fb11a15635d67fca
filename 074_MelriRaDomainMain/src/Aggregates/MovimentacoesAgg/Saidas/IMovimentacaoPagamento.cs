/*
 * Payment view of a movement: its payments, emission timestamp, history entries, gross and net
 * totals, the product and service totals, a PDV number, and the change due through
 * ObterValorTroco.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IMovimentacaoPagamento
    {
        IEnumerable<ItemPagamento> Pagamentos { get; }
        DateTime DataHoraEmissao { get; }
        IEnumerable<Historico> Historicos { get; }
        Decimal TotalBruto { get; }
        Decimal Total { get; }
        Decimal TotalProdutos { get; }
        Decimal TotalServicos { get; }
        Int32 NumeroPdvScanntech { get; }

        Decimal ObterValorTroco();
    }
}
