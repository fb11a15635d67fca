/*
 * Holds relieved ICMS and ICMS-ST amounts for the typed-in (Digitado) variant of the interstate
 * reduced-base, tax-substitution percentage. Here the relieved values are stored properties with
 * protected setters rather than being computed from the item, so they stay as set and ignore the
 * item's base values and percentages.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoInterestadualDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualDigitado, IPercentualDesonerado, IPercentualDesoneradoSubstituicaoTributaria
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        /// <summary>
        /// Unlike the computed variant, this value does not drop to zero when no motive is set.
        /// </summary>
        public virtual decimal ValorICMSDesonerado { get; protected set; }
        public virtual decimal ValorICMSDesoneradoSt { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }
    }
}
