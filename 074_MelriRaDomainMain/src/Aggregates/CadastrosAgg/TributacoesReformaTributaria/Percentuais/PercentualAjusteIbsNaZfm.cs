/*
 * Holds the percentages for one tax-reform group: IBS and CBS rates, a progressive ICMS
 * percentage, IBS and CBS presumed-credit percentages with their code, an assessment month, a
 * calculation classification and a credit amount computed over the assessed debit balance. It also
 * keeps the document item given to SetarItem.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualAjusteIbsNaZfm : PercentualReformaTributaria, IGrupoIbsCbs810
    {
        /// <summary>
        /// Null until SetarItem runs; only SetarItem assigns it.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;
        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }
        /// <summary>
        /// Both presumed-credit value properties return 0 for every instance and do not read the
        /// presumed-credit percentages.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoIbs { get { return 0; } }
        public virtual decimal ValorCreditoPresumidoCbs { get { return 0; } }
        public virtual DateTime AnoMesApuracao { get; protected set; }
        public virtual TipoClassificacaoCalculoCreditoPresumido TipoClassificacaoCalculoCreditoPresumido { get; protected set; }
        public virtual decimal ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Adds nothing to the base text.
            return $@"{base.ToString()}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);

            // Stored only after the base call, so the base class handles the item first.
            Item = item;
        }
    }
}
