/*
 * Write-side repository contract for Movimentacao that adds one parameterless operation,
 * RecriarInformacoesPesquisaNotaFiscalServico, to IRepositoryWrite.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoRepositoryWrite : IRepositoryWrite<Movimentacao>
    {
        void RecriarInformacoesPesquisaNotaFiscalServico();
    }
}
