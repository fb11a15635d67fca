/*
 * Holds GLP percentage figures for a petroleum-derived history record. It derives a net starting
 * price by taking the ICMS share off the taxable unit price that the inherited
 * ObterPrecoUnidadeTributavel returns.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class GlpHistorico : DerivadoPetroleoHistorico
    {
        private decimal percentualGlp;
        private decimal percentualGlpNacional;
        private decimal percentualGlpImportado;

        public virtual decimal PercentualGlp
        {
            get => percentualGlp;
            protected set => percentualGlp = value;
        }

        public virtual decimal PercentualGlpNacional
        {
            get => percentualGlpNacional;
            protected set => percentualGlpNacional = value;
        }

        public virtual decimal PercentualGlpImportado
        {
            get => percentualGlpImportado;
            protected set => percentualGlpImportado = value;
        }

        /// <summary>
        /// The three input amounts go unchanged to ObterPrecoUnidadeTributavel. percentualIcms is
        /// on a 0-100 scale: a taxable price of 200 with 18 gives 200 - 36 = 164.
        /// </summary>
        public virtual decimal ObterPrecoPartida(decimal quantidade, decimal precoUnitario, decimal totalBruto, decimal percentualIcms)
        {
            var precoTributavel = this.ObterPrecoUnidadeTributavel(quantidade, precoUnitario, totalBruto);

            var icmsPorcentual = precoTributavel * (percentualIcms / 100);

            var precoLiquido = precoTributavel - icmsPorcentual;

            return precoLiquido;
        }

        public GlpHistorico()
        {
            // Every new instance runs the inherited CalcularTipo and then CalcularSituacao.
            CalcularTipo();
            CalcularSituacao();
        }
    }
}
