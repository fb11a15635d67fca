/*
 * Read repository for Conta: balances per company by string id, and one Conta returned for the
 * cash book.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public interface IContaRepositoryRead : IRepositoryRead<Conta>
    {
        IEnumerable<SaldoConta> ObterSaldoConta(string idEmpresa);
        Conta ObterContaLivroCaixa();
    }
}
