/*
 * Read queries over MovimentoConta: async period balances per company or consolidated, synchronous
 * movement listings, trial-balance items and values selected by a specification and a code
 * expression, current and daily balances, and month-end balances for a year.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public interface IMovimentoContaRepositoryRead : IRepositoryEmpresaRead<MovimentoConta>, IRepositoryRead<MovimentoConta>
    {
        Task<IEnumerable<ContaMovimentacao>> ObterSaldo(DateTime dataInicial, DateTime dataFinal, string empresaReferencia);

        /// <summary>
        /// Takes no company argument, unlike ObterSaldo, which takes empresaReferencia.
        /// </summary>
        Task<IEnumerable<ContaMovimentacao>> ObterSaldoConsolidado(DateTime dataInicial, DateTime dataFinal);

        IEnumerable<ContaMovimentacao> ObterContasMovimentacoes(DateTime dataInicial, DateTime dataFinal,
            string empresaReferencia, string contaReferencia);

        /// <summary>
        /// fieldCodigoUnico is an expression that selects a string from each movement; only
        /// ObterItensBalancete also takes the isPlanoConta flag.
        /// </summary>
        IEnumerable<BalanceteItemBase> ObterItensBalancete(ISpecification<MovimentoConta> filter,
                                                           Expression<Func<MovimentoConta, string>> fieldCodigoUnico,
                                                           bool isPlanoConta);

        IEnumerable<BalanceteItemBase> ObterValoresBalancete(ISpecification<MovimentoConta> filter,
                                                           Expression<Func<MovimentoConta, string>> fieldCodigoUnico);


        IEnumerable<SaldoConta> ObterSaldo();

        SaldoConta ObterSaldoDia(DateTime data, bool consolidado, string idEmpresa, string contaReferencia);

        /// <summary>
        /// Takes a base year, the consolidated flag, a company id, and the accounts as string
        /// key-value pairs.
        /// </summary>
        IEnumerable<SaldoContaFluxoCaixaAnual> ObterSaldosUltimoDiaDeCadaMes(int anoBase, bool consolidado, string idEmpresa,
            IEnumerable<KeyValuePair<string, string>> contas);
    }
}
