/*
 * Holds a fine as a percentage and a number of grace days, and works out the fine on a value from
 * a due date and a base date; the percentage can be changed later.
 */
using MelriRa.Domain.Main.Services.FinanceiroSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas
{
    public class Multa
    {
        public virtual decimal Percentual { get; protected set; }
        public virtual int DiasCarencia { get; protected set; }

        #region Construtores

        public Multa()
        {
        }

        public Multa(decimal percentual, int diasCarencia)
        {
            this.Percentual = percentual;
            this.DiasCarencia = diasCarencia;
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Returns zero when PeriodoDeCarencia reports false for these dates and grace days;
        /// otherwise takes Percentual percent of valor, rounded to two places, e.g. 150 at 2 gives
        /// 3.00.
        /// </summary>
        public virtual decimal Calcular(decimal valor, DateTime vencimento, DateTime dataBase)
        {
            if (!CalculoProRataDieService.PeriodoDeCarencia(vencimento, this.DiasCarencia, dataBase))
                return decimal.Zero;

            return HelperDecimal.ArredondarParaDuasCasasDecimais(valor * (Convert.ToDecimal(this.Percentual) / 100));
        }

        public virtual void DefinirPercentual(decimal percentual)
        {
            this.Percentual = percentual;
        }

        #endregion
    }
}
