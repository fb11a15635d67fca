/*
 * Extends the generic write repository for MovimentoConta with a call that takes a SaldoConta and
 * a parameterless call that adds valor search information.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    using Contas;
    using Infrastructure.Data.Core.Interfaces;

    public interface IMovimentoContaRepositoryWrite : IRepositoryWrite<MovimentoConta>
    {
        void SetarSaldo(SaldoConta saldoConta);

        void AdicionarValorInformacoesPesquisaMovimentoConta();
    }
}
