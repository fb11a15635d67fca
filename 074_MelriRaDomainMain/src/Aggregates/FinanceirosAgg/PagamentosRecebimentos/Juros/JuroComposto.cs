/*
 * Computes compound interest on an amount as an IJuro implementation. Calcular checks the grace
 * rule, raises one plus the percentage to the length of the period, and returns only the growth
 * above the principal, rounded to two decimals.
 */
using System;
using MelriRa.Domain.Main.Services.FinanceiroSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposCalculoJuro;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros
{
    public class JuroComposto : Composto, IJuro
    {
        public JuroComposto(decimal percentual, int diasCarencia)
        {
            Percentual = percentual;
            DiasCarencia = diasCarencia;
        }

        public JuroComposto()
        {
        }

        public virtual decimal Percentual { get; protected set; }
        public virtual int DiasCarencia { get; protected set; }
        public virtual void DefinirPercentual(decimal percentual)
        {
            Percentual = percentual;
        }

        public virtual decimal Calcular(decimal valor, DateTime vencimento, DateTime dataBase)
        {
            // Interest applies only when PeriodoDeCarencia returns true; otherwise the result is
            // zero.
            if (!CalculoProRataDieService.PeriodoDeCarencia(vencimento, DiasCarencia, dataBase))
                return decimal.Zero;

            var baseCalculo = ((decimal.One + (Percentual / new decimal(100))));
            var periodo = CalculoProRataDieService.ObterValorPeriodo(vencimento, dataBase);

            // Math.Pow works in double, so the base is converted out of decimal and back. For
            // example, 1000 at 2% over a period of 3 gives 1.02^3 - 1 = 0.061208, so 61.208, which
            // rounds to 61.21.
            var expoente = (decimal)(Math.Pow(((double)baseCalculo), periodo) - 1);
            var calculo = (valor * expoente);

            return HelperDecimal.ArredondarParaDuasCasasDecimais(calculo);
        }
    }
}
