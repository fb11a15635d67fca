/*
 * Null-object variant of PercentualDto, used where tax data is absent. It overrides most members
 * with read-only expressions that return zero, false, empty strings or fresh Null DTOs. Some of
 * these members are declared on TributacaoBaseDto, such as Valor, Percentual and ValorUnidade.
 * Members not overridden keep the base behavior, including the AdRem rates and values, the
 * quantities, ValorIcmsOperacao, the deferral FCP members, TipoBaseCalculoDesonerado and
 * TipoBaseCalculoDiferimento. Those members still store and return whatever is assigned to them.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual
{
    /// <summary>
    /// Each override supplies only a getter, so the base setter is still inherited. Assigning a
    /// value, for example ValorSt = 10, stores it in the base, but reads still return the fixed
    /// value here (0). ToText is not overridden, so it builds its text from the Null origin and
    /// situation objects returned below.
    /// </summary>
    public class PercentualDtoNull : PercentualDto
    {
        public override decimal PercentualSubstituicaoTributaria => decimal.Zero;

        public override decimal BaseCalculoStRetido => decimal.Zero;

        public override decimal ValorIcmsStRetido => decimal.Zero;

        public override decimal PercentualFundoCombatePobrezaInterno => decimal.Zero;

        public override decimal PercentualFundoCombatePobrezaStInterno => decimal.Zero;

        public override decimal ValorFundoCombatePobrezaInterno => decimal.Zero;

        public override decimal ValorFundoCombatePobrezaStInterno => decimal.Zero;

        public override decimal PercentualReducaoBaseCalculoSt => decimal.Zero;

        public override decimal PercentualReducaoBaseCalculo => decimal.Zero;

        public override decimal ValorBaseCalculo => decimal.Zero;

        public override decimal ValorOperacao => decimal.Zero;

        public override decimal Valor => decimal.Zero;

        public override decimal ValorSt => decimal.Zero;

        public override decimal ValorBaseCalculoSt => decimal.Zero;

        public override decimal ValorDiferido => decimal.Zero;

        public override decimal ValorCreditoSimplesNacional => decimal.Zero;

        /// <summary>
        /// A new Null object is created on every read. Two reads therefore return different
        /// references, and any change made to a returned object is lost on the next read.
        /// </summary>
        public override SituacaoTributariaDto SituacaoTributaria => new CSTICMSDtoNull();

        public override OperacaoFiscalDto OperacaoFiscal => new OperacaoFiscalDtoNull();

        public override OrigemMercadoriaDto OrigemMercadoria => new OrigemMercadoriaDtoNull();

        public override string Observacao => string.Empty;

        public override decimal Percentual => decimal.Zero;

        public override decimal PercentualBaseCalculo => decimal.Zero;

        public override decimal PercentualMva => decimal.Zero;

        public override decimal PercentualInterno => decimal.Zero;

        public override decimal PercentualBaseCalculoSt => decimal.Zero;

        public override decimal PercentualDiferimento => decimal.Zero;

        public override decimal PercentualSimplesNacional => decimal.Zero;

        public override ModalidadeBaseCalculoDto ModalidadeBaseCalculo => new ModalidadeBaseCalculoDtoNull();

        public override ModalidadeBaseCalculoSTDto ModalidadeBaseCalculoSt => new ModalidadeBaseCalculoSTDtoNull();

        public override decimal PercentualFundoCombatePobreza => decimal.Zero;

        public override bool Interestadual => false;

        /// <summary>
        /// This override and the one for MotivoDesoneracaoIcmsSt also allocate a fresh
        /// CodigoDescricaoDto on each access rather than returning the base field's instance.
        /// </summary>
        public override CodigoDescricaoDto MotivoDesoneracaoIcms => new CodigoDescricaoDto();

        public override CodigoDescricaoDto MotivoDesoneracaoIcmsSt => new CodigoDescricaoDto();

        public override decimal ValorICMSDesonerado => decimal.Zero;

        public override decimal ValorICMSStDesonerado => decimal.Zero;

        public override decimal ValorUnidade => decimal.Zero;

        public override decimal PercentualBaseCalculoIcmsEfetivo => decimal.Zero;

        public override decimal ValorBaseCalculoIcmsEfetivo => decimal.Zero;

        public override decimal PercentualIcmsEfetivo => decimal.Zero;

        public override decimal ValorIcmsEfetivo => decimal.Zero;

        /// <summary>
        /// Returns SubstituicaoTributaria rather than the enum's zero value, which the base
        /// property starts at when never assigned.
        /// </summary>
        public override TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt => TipoBaseCalculoFcpSt.SubstituicaoTributaria;

        public override decimal ValorIcmsSubstituto => decimal.Zero;

        public override decimal ValorBaseCalculoFundoCombatePobrezaStInterno => decimal.Zero;

        /// <summary>
        /// Stays true like the base default, so the Null variant is still marked to send a benefit
        /// code, even though CodigoBeneficioFiscal below is always empty.
        /// </summary>
        public override bool EnviarCodigoBeneficioFiscal => true;

        public override string CodigoBeneficioFiscal => string.Empty;

        /// <summary>
        /// Always reads as 0, which matches the base's unset int default.
        /// </summary>
        public override int IndicadorDesoneracao => 0;

        public override string CodigoBeneficioFiscalUf => string.Empty;
    }
}
