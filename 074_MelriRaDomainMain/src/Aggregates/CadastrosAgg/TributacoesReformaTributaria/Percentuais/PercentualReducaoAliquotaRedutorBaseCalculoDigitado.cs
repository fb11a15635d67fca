/*
 * Extends PercentualReformaTributaria with IBS and CBS rates, a progressive ICMS percentage, a
 * calculation base value and the IBS and CBS values. There is only a parameterless constructor and
 * the setters are protected, so each of these starts at zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MongoDB.Bson;
using static MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualReducaoAliquotaRedutorBaseCalculoDigitado : PercentualReformaTributaria, IGrupoIbsCbs210, IPercentualEstornoCredito
    {
        protected IItemDocumentoAuxiliarProduto Item;

        #region Constructors

        public PercentualReducaoAliquotaRedutorBaseCalculoDigitado()
        {
        }

        #endregion

        #region mapped properties

        /// <summary>
        /// Nothing in this class computes ValorIbs or ValorCbs from these rates and
        /// ValorBaseCalculo.
        /// </summary>
        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal ValorIbs { get; protected set; }
        public virtual decimal ValorCbs { get; protected set; }
        /// <summary>
        /// Fixed at 100 on every read, unlike ValorBaseCalculo, which is stored.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => new decimal(100);

        #endregion

    }
}
