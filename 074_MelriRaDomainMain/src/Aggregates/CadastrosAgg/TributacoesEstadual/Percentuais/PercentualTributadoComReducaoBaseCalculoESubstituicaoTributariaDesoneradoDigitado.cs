/*
 * Keeps the same desoneration data as the calculated variant: both motives, the indicator, the
 * base type, and the ICMS and ICMS-ST desonerated values. Here every value is a stored property
 * with a protected setter, so nothing is derived from the rates.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{

    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDigitado, IPercentualDesonerado,
        IPercentualDesoneradoSubstituicaoTributaria
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        /// <summary>
        /// No motive check applies, so a stored value holds even when the motive is empty.
        /// </summary>
        public virtual decimal ValorICMSDesonerado { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual decimal ValorICMSDesoneradoSt { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

    }
}
