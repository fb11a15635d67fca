/*
 * Holds the ICMS and ICMS-ST desoneration reasons, amounts, indicator and base type for a typed-in
 * rate rule. They are plain stored properties with protected setters, so readers through the two
 * desoneration interfaces get whatever was assigned, not a computed amount.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
#pragma warning disable
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDigitado, IPercentualDesonerado, IPercentualDesoneradoSubstituicaoTributaria
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        public virtual decimal ValorICMSDesonerado { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual decimal ValorICMSDesoneradoSt { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        /// <summary>
        /// The empty constructor leaves reasons null and the amounts and indicator at zero.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoDigitado()
        {
        }
    }
#pragma warning restore
}
