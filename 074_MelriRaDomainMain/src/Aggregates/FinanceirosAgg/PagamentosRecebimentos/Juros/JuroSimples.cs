/*
 * Computes simple interest as principal times rate times period. It returns zero when the grace
 * check fails and otherwise rounds the result to two decimals.
 */
using System;
using MelriRa.Domain.Main.Services.FinanceiroSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposCalculoJuro;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros
{
    public class JuroSimples : Simples, IJuro
    {
        public JuroSimples(decimal percentual, int diasCarencia)
        {
            Percentual = percentual;
            DiasCarencia = diasCarencia;
        }

        public JuroSimples()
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
            decimal percentualJuro;
            decimal periodo;
            
            // This is the same condition as in compound interest: PeriodoDeCarencia must return
            // true for any interest to be charged.
            if (CalculoProRataDieService.PeriodoDeCarencia(vencimento, DiasCarencia, dataBase))
                percentualJuro = (Percentual / 100);
            else
                return decimal.Zero;

            periodo = ((decimal)CalculoProRataDieService.ObterValorPeriodo(vencimento, dataBase));

            // The result grows linearly with the period: 1000 at 2% over a period of 3 gives 1000
            // × 0.02 × 3 = 60.00, against 61.21 under compound interest.
            var calculo = (valor * percentualJuro * periodo);

            return HelperDecimal.ArredondarParaDuasCasasDecimais(calculo);

        }
    }
}
