/*
 * Write repository for Conta that also seeds balances for a given Emitente through IniciarSaldo.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public interface IContaRepositoryWrite : IRepositoryWrite<Conta>, IRepositoryBaseWrite<Conta>
    {
        void IniciarSaldo(Emitente emitente);
    }
}
