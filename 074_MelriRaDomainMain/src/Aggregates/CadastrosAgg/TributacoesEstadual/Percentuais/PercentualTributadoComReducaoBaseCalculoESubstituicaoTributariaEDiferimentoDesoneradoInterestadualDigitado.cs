/*
 * Extends the interstate typed percentage that has base reduction, tax substitution and deferral
 * with ICMS exemption data, held separately for own ICMS and substitution ICMS to meet both
 * exemption interfaces.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDesoneradoInterestadualDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualDigitado, Interfaces.IPercentualDesonerado, Interfaces.IPercentualDesoneradoSubstituicaoTributaria
    {
        /// <summary>
        /// Setters are protected, so only this class or a subclass can assign these values, and
        /// nothing here does.
        /// </summary>
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        public virtual decimal ValorICMSDesonerado { get; protected set; }
        public virtual decimal ValorICMSDesoneradoSt { get; protected set; }
        /// <summary>
        /// Stored as a plain int, with no range enforced here.
        /// </summary>
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        /// <summary>
        /// Sets nothing, so each added property keeps its type's default value.
        /// </summary>
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDesoneradoInterestadualDigitado()
        {
        }
    }
}
