/*
 * Exposes the TabelaPreco of a movimentacao as a read-only property.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoTabelaPreco
    {
        TabelaPreco TabelaPreco { get; }
    }
}
