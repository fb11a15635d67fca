/*
 * Gathers the annual trial-balance items, account balances and cash-flow totals that the financial
 * analysis prints, using a chained builder. Creation starts from the empty instance returned by
 * Criar, and each Com call fills one collection.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseFinanceira
{
    public class ObjetoImpressaoAnaliseFinanceira
    {
        public IEnumerable<BalanceteAnualItemDto> BalanceteItens { get; set; }
        public IEnumerable<SaldoContaAnualItemDto> SaldosContas { get; set; }
        public IEnumerable<ResumoTotais> FluxosCaixa { get; set; }

        /// <summary>
        /// Both constructors are private, so instances come only from Criar or Build.
        /// </summary>
        private ObjetoImpressaoAnaliseFinanceira()
        {
        }

        private ObjetoImpressaoAnaliseFinanceira(
            IEnumerable<BalanceteAnualItemDto> balanceteItens,
            IEnumerable<SaldoContaAnualItemDto> saldoscontas,
            IEnumerable<ResumoTotais> fluxosCaixa)
        {
            BalanceteItens = balanceteItens;
            SaldosContas = saldoscontas;
            FluxosCaixa = fluxosCaixa;
        }

        /// <summary>
        /// Build makes a shallow copy: the new object points at the same three sequences, not
        /// copies of them.
        /// </summary>
        protected ObjetoImpressaoAnaliseFinanceira Build() => new ObjetoImpressaoAnaliseFinanceira(BalanceteItens, SaldosContas, FluxosCaixa);

        public static ObjetoImpressaoAnaliseFinanceira Criar() => new ObjetoImpressaoAnaliseFinanceira();

        /// <summary>
        /// Each Com method sets the value on the current object and then returns a new copy. For
        /// example, Criar().ComBalanceteItens(a).ComSaldosContas(b) sets a on the empty object and
        /// returns X holding a. It then sets b on X and returns Y holding both a and b.
        /// </summary>
        public ObjetoImpressaoAnaliseFinanceira ComBalanceteItens(IEnumerable<BalanceteAnualItemDto> balanceteItens)
        {
            BalanceteItens = balanceteItens;
            return Build();
        }

        public ObjetoImpressaoAnaliseFinanceira ComSaldosContas(IEnumerable<SaldoContaAnualItemDto> saldosContas)
        {
            SaldosContas = saldosContas;
            return Build();
        }

        public ObjetoImpressaoAnaliseFinanceira ComFluxoCaixa(IEnumerable<ResumoTotais> fluxosCaixa)
        {
            FluxosCaixa = fluxosCaixa;
            return Build();
        }
    }
}
