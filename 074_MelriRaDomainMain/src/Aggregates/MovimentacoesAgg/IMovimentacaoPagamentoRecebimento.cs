/*
 * Exposes the IPagamentoRecebimento of a movement as a read-only property.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using FinanceirosAgg.PagamentosRecebimentos;
    using Itens;

    public interface IMovimentacaoPagamentoRecebimento
    {
        IPagamentoRecebimento PagamentoRecebimento { get; }
    }
}
