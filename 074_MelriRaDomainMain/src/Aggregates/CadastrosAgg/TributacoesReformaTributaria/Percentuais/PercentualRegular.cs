/*
 * Holds the regular-rate tax data for one record: a tax situation, an IBS/CBS classification, and
 * three decimal rates for the IBS state share, the IBS municipal share and CBS. You can fill it
 * through the five-argument constructor, or by calling Criar and then chaining the Com methods.
 * Each Com method sets one property and returns the same instance. The setters are protected, so
 * outside code changes values only through these methods or through subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualRegular
    {
        public virtual ISituacaoTributariaReformaTributaria SituacaoTributariaRegular { get; protected set; }
        public virtual ClassificacaoTributariaIbsCbs ClassificacaoTributariaRegularIbsCbs { get; protected set; }
        public virtual decimal AliquotaIbsUf { get; protected set; }
        public virtual decimal AliquotaIbsMunicipio { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }

        /// <summary>
        /// Reference properties stay null and the rates stay zero until a Com method or the other
        /// constructor sets them.
        /// </summary>
        public PercentualRegular()
        {
        }

        /// <summary>
        /// Stores each argument exactly as given, with no validation or range checks.
        /// </summary>
        public PercentualRegular(ISituacaoTributariaReformaTributaria situacaoTributaria, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, decimal aliquotaIbsUf, decimal aliquotaIbsMunicipio, decimal aliquotaCbs)
        {
            SituacaoTributariaRegular = situacaoTributaria;
            ClassificacaoTributariaRegularIbsCbs = classificacaoTributariaIbsCbs;
            AliquotaIbsUf = aliquotaIbsUf;
            AliquotaIbsMunicipio = aliquotaIbsMunicipio;
            AliquotaCbs = aliquotaCbs;
        }

        public static PercentualRegular Criar()
        {
            return new PercentualRegular();
        }

        /// <summary>
        /// Unlike the other Com methods, this one takes a numeric code and stores whatever object
        /// CSTIBSCBSValueObjectService returns for it.
        /// </summary>
        public virtual PercentualRegular ComSituacaoTributariaRegular(int situacaoTributariaRegular)
        {
            SituacaoTributariaRegular = CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(situacaoTributariaRegular);

            return this;
        }

        public virtual PercentualRegular ComClassificacaoTributariaRegularIbsCbs(ClassificacaoTributariaIbsCbs classificacaoTributariaRegularIbsCbs)
        {
            ClassificacaoTributariaRegularIbsCbs = classificacaoTributariaRegularIbsCbs;

            return this;
        }

        public virtual PercentualRegular ComAliquotaIbsUf(decimal aliquotaIbsUf)
        {
            AliquotaIbsUf = aliquotaIbsUf;

            return this;
        }

        public virtual PercentualRegular ComAliquotaIbsMunicipio(decimal aliquotaIbsMunicipio)
        {
            AliquotaIbsMunicipio = aliquotaIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Every Com method changes this instance in place rather than returning a copy, so each
        /// reference to the object sees the change.
        /// </summary>
        public virtual PercentualRegular ComAliquotaCbs(decimal aliquotaCbs)
        {
            AliquotaCbs = aliquotaCbs;

            return this;
        }
    }
}
