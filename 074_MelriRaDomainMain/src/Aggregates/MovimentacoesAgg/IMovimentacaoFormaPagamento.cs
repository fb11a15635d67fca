/*
 * Exposes the FormaPagamento of a movement through a single read-only property.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using FinanceirosAgg.FormasPagamento;
    using Itens;

    public interface IMovimentacaoFormaPagamento
    {
        FormaPagamento FormaPagamento { get; }
    }
}
