/*
 * Abstract base that spreads an amount, Valor, over installments in proportion to each
 * installment's share of TotalParcelas. It can carry a one-off correction so the rounded pieces
 * add up to Valor. Subclasses supply the remaining-balance value and the per-installment values.
 * AjustarTotalValorOperacao must run before Calcular for the correction to apply.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public abstract class TipoOperacao
    {
        /// <summary>
        /// Pending correction set by AjustarTotalValorOperacao; the first Calcular call that can
        /// absorb it uses it up.
        /// </summary>
        protected decimal ValorAjusteDiferencaTotal;
        public virtual decimal Valor { get; protected set; }
        public virtual decimal TotalParcelas { get; protected set; }
        public virtual decimal ValorQuitado { get; protected set; }
        public virtual decimal ValorCalculadoParcela { get; protected set; }
        public virtual decimal ValorDescontoParcela { get; protected set; }
        public virtual decimal ValorAcrescimoParcela { get; protected set; }

        public abstract decimal ObterValorParaCalculoRemanescente();

        #region Construtores

        public TipoOperacao()
        {
        }

        protected TipoOperacao(decimal valor, decimal totalParcelas, decimal valorQuitado)
        {
            this.Valor = valor;
            this.TotalParcelas = totalParcelas;
            this.ValorQuitado = valorQuitado;
        }
        #endregion

        #region Métodos

        public virtual decimal Calcular(decimal valorParcela)
        {
            // For example, Valor 10 with a 100 installment out of 300 gives 3.333, rounded to two
            // places; a TotalParcelas of zero throws DivideByZeroException.
            var resultado = HelperDecimal.ArredondarParaDuasCasasDecimais((Valor * valorParcela) / TotalParcelas);
            return AjustarDiferencaValorOperacao(resultado);
        }

        private decimal AjustarDiferencaValorOperacao(decimal resultado)
        {
            if (ValorAjusteDiferencaTotal == decimal.Zero)
                return resultado;

            // Results at or below the correction return unadjusted and leave the correction
            // pending.
            if (resultado <= ValorAjusteDiferencaTotal)
                return resultado;

            var diferenca = resultado + ValorAjusteDiferencaTotal;

            // Cleared so that the correction is added only once.
            this.ValorAjusteDiferencaTotal = decimal.Zero;

            return diferenca;
        }

        public virtual void AjustarTotalValorOperacao(decimal valorTotalOperacao)
        {
            // For example, Valor 10 against pieces summing to 9.99 leaves 0.01, so a following
            // 3.33 becomes 3.34.
            this.ValorAjusteDiferencaTotal = Valor - valorTotalOperacao;
        }

        public abstract void CalcularValoresParcela(decimal valorParcela);
        #endregion
    }
}
