/*
 * Extends PercentualReformaTributaria with IBS and CBS presumed-credit percentages and values, a
 * calculation base value and a CodigoCreditoPresumidoIbsCbs. The setters are protected, so only
 * this class or a subclass can change these values.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MongoDB.Bson;
using static MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualImunidadeNaoIncidenciaDigitado : PercentualReformaTributaria, IGrupoIbsCbs410,
        IPercentualCreditoPresumido, IPercentualEstornoCredito
    {
        protected IItemDocumentoAuxiliarProduto Item;

        #region Constructors

        /// <summary>
        /// This is the only constructor, and it assigns nothing. Each decimal property therefore
        /// starts at zero and the code property starts at its default.
        /// </summary>
        public PercentualImunidadeNaoIncidenciaDigitado()
        {
        }

        #endregion

        #region mapped properties

        /// <summary>
        /// IBS and CBS are kept as separate properties, and nothing here derives one from the
        /// other.
        /// </summary>
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }
        public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }
        /// <summary>
        /// This value is computed, not stored, and every read returns 100.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => new decimal(100);
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        #endregion

    }
}
