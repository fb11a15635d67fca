/*
 * Exposes the Vendedor of a movimentacao as a read-only PessoaHistorico.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoVendedor
    {
        PessoaHistorico Vendedor { get; }
    }
}
