/*
 * Holds the ICMS and ST exemption motives, amounts, indicator and base type as stored values, for
 * a rate whose amounts are entered rather than derived from percentages.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoInterestadualDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualDigitado, IPercentualDesonerado, IPercentualDesoneradoSubstituicaoTributaria
	{
		public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }

		public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }

		/// <summary>
		/// Plain stored value that the class never computes, and only protected setters can assign
		/// it.
		/// </summary>
		public virtual decimal ValorICMSDesonerado { get; protected set; }

		public virtual decimal ValorICMSDesoneradoSt { get; protected set; }

		public virtual int IndicadorDesoneracao { get; protected set; }

		public virtual MelriRa.Infrastructure.Crosscutting.Enum.TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }
	}
}
