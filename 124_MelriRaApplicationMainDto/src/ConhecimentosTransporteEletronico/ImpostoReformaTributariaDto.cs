/*
 * Carries the IBS/CBS tax data of an electronic transport document: situation code,
 * classification, presumed-credit code, regular-rate reference, and separate rates, reductions,
 * deferrals, credits, refunds and amounts per tax. Nothing is calculated here; every value is
 * stored exactly as the caller sets it. The three reference properties start as their Null
 * variants, while numbers and flags start at 0 and false.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// Names the Null subclass to a DataContractSerializer so instances of it are accepted where
    /// this type is declared.
    /// </summary>
    [KnownType(typeof(ImpostoReformaTributariaDtoNull))]
    public class ImpostoReformaTributariaDto
    {
        public virtual int CodigoSituacaoTributariaIbsCbs { get; set; }
        
        public virtual ClassificacaoTributariaIbsCbsDto ClassificacaoTributariaIbsCbs { get { return crt; } set { crt = value; } }
        /// <summary>
        /// Starting with a Null variant keeps reads non-null on a new instance; assigning null
        /// through the setter is not prevented.
        /// </summary>
        private ClassificacaoTributariaIbsCbsDto crt = new ClassificacaoTributariaIbsCbsDtoNull();

        public virtual CodigoCreditoPresumidoIbsCbsDto CodigoCreditoPresumidoIbsCbs { get { return cru; } set { cru = value; } }
        private CodigoCreditoPresumidoIbsCbsDto cru = new CodigoCreditoPresumidoIbsCbsDtoNull();
        
        /// <summary>
        /// Fully qualified, so this type resolves to
        /// Application.Main.Dto.Cadastros.ReformasTributarias rather than to anything in the
        /// imported Crosscutting namespace.
        /// </summary>
        public virtual Application.Main.Dto.Cadastros.ReformasTributarias.PercentualRegularDto PercentualRegularIbsCbs { get { return crv; } set { crv = value; } }
        private Application.Main.Dto.Cadastros.ReformasTributarias.PercentualRegularDto crv = new Application.Main.Dto.Cadastros.ReformasTributarias.PercentualRegularDtoNull();

        public virtual bool VendaOrgaoGovernamental { get; set; }
        /// <summary>
        /// Rates and percentages for state IBS, municipal IBS and CBS are kept apart; no link
        /// between a rate, its reduction and the matching amount is enforced here.
        /// </summary>
        public virtual decimal AliquotaIbsUf { get; set; }
        public virtual decimal AliquotaCbs { get; set; }
        public virtual decimal PercentualReducaoAliquotaIbs { get; set; }
        public virtual decimal PercentualReducaoAliquotaCbs { get; set; }
        public virtual decimal PercentualDiferimentoIbs { get; set; }
        public virtual decimal PercentualDiferimentoCbs { get; set; }
        public virtual decimal PercentualReducaoBaseCalculoCbs { get; set; }
        public virtual decimal PercentualReducaoBaseCalculoIbs { get; set; }
        public virtual decimal PercentualReducaoBaseCalculoIbsMunicipio { get; set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; set; }
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; set; }
        public virtual decimal AliquotaIbsMunicipio { get; set; }
        public virtual decimal PercentualDiferimentoIbsMunicipio { get; set; }
        /// <summary>
        /// Amounts are likewise independent fields: ValorIbsUf, for example, is not derived from
        /// AliquotaIbsUf and ValorBaseCalculo in this type, so whatever fills them must keep them
        /// consistent.
        /// </summary>
        public virtual decimal ValorIbsUf { get; set; }
        public virtual decimal ValorIbsMunicipio { get; set; }
        public virtual decimal ValorCbs { get; set; }
        public virtual decimal ValorDiferimentoIbs { get; set; }
        public virtual decimal ValorDiferimentoCbs { get; set; }
        public virtual decimal ValorDiferimentoIbsMunicipio { get; set; }
        public virtual decimal ValorCreditoPresumidoIbs { get; set; }
        public virtual decimal ValorCreditoPresumidoCbs { get; set; }
        public virtual decimal ValorCreditoPresumidoIbsCondicaoSuspensiva { get; set; }
        public virtual decimal ValorCreditoPresumidoCbsCondicaoSuspensiva { get; set; }
        public virtual decimal ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva { get; set; }
        public virtual decimal ValorDevolucaoTributoIbs { get; set; }
        public virtual decimal ValorDevolucaoTributoIbsMunicipio { get; set; }
        public virtual decimal ValorDevolucaoTributoCbs { get; set; }
        public virtual decimal ValorIbsRegular { get; set; }
        public virtual decimal ValorIbsRegularMunicipio { get; set; }
        public virtual decimal ValorCbsRegular { get; set; }
        public virtual decimal ValorBaseCalculo { get; set; }
        public virtual bool IndicadorDeDoacao { get; set; }
    }
}
