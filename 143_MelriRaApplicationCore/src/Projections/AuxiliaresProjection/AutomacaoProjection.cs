/*
 * Converts the automation settings group between the domain Automacao and AutomacaoDto in both
 * directions, one setting at a time. ProjectedAsDto reads each of the nine settings from the
 * domain object and passes it to that setting's own ProjectedAsDto. Morfar does the reverse: it
 * turns each DTO setting back with its own Morfar and feeds the result into a
 * GrupoConfiguracaoFactory chain. Both methods list the same settings in the same order, so a
 * setting added to one and not the other is lost on a round trip.
 */
namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
	using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;
	using MelriRa.Infrastructure.Crosscutting;

	public static class AutomacaoProjection
	{
		/// <summary>
		/// automacao must not be null, because its properties are read directly and a null input
		/// throws NullReferenceException.
		/// </summary>
		public static AutomacaoDto ProjectedAsDto(this Automacao automacao)
		{
			return new AutomacaoDto
			{
				RelatoriosGeracaoAutomatica = automacao.RelatoriosGeracaoAutomatica.ProjectedAsDto(),
				DiaGeracaoAutomatica = automacao.DiaGeracaoAutomatica.ProjectedAsDto(),
				EnviarRelatoriosParaPortalContador = automacao.EnviarRelatoriosParaPortalContador.ProjectedAsDto(),

				ArquivosFiscaisGeracaoAutomatica = automacao.ArquivosFiscaisGeracaoAutomatica.ProjectedAsDto(),
				DiaGeracaoArquivosFiscais = automacao.DiaGeracaoArquivosFiscais.ProjectedAsDto(),
				EnviarArquivosFiscaisParaPortalContador = automacao.EnviarArquivosFiscaisParaPortalContador.ProjectedAsDto(),

				IntervaloRegeneracaoBalancaMinutos = automacao.IntervaloRegeneracaoBalancaMinutos.ProjectedAsDto(),
				IntervaloRegeneracaoTerminalConsultaMinutos = automacao.IntervaloRegeneracaoTerminalConsultaMinutos.ProjectedAsDto(),
				IntervaloRegeneracaoEtiquetasMinutos = automacao.IntervaloRegeneracaoEtiquetasMinutos.ProjectedAsDto(),
			};
		}

		public static Automacao Morfar(this AutomacaoDto automacaoDto)
		{
			// Criar<Automacao>() fixes the result type. AuxiliarProjection builds Auxiliar with
			// the same factory type, so the generic argument here decides which settings group
			// comes out.
			return
					FluentFactory<GrupoConfiguracaoFactory>
						.Init()
							.SetarRelatoriosGeracaoAutomatica(automacaoDto.RelatoriosGeracaoAutomatica.Morfar())
							.SetarDiaGeracaoAutomatica(automacaoDto.DiaGeracaoAutomatica.Morfar())
							.SetarEnviarRelatoriosParaPortalContador(automacaoDto.EnviarRelatoriosParaPortalContador.Morfar())

							.SetarArquivosFiscaisGeracaoAutomatica(automacaoDto.ArquivosFiscaisGeracaoAutomatica.Morfar())
							.SetarDiaGeracaoArquivosFiscais(automacaoDto.DiaGeracaoArquivosFiscais.Morfar())
							.SetarEnviarArquivosFiscaisParaPortalContador(automacaoDto.EnviarArquivosFiscaisParaPortalContador.Morfar())

							.SetarIntervaloRegeneracaoBalancaMinutos(automacaoDto.IntervaloRegeneracaoBalancaMinutos.Morfar())
							.SetarIntervaloRegeneracaoTerminalConsultaMinutos(automacaoDto.IntervaloRegeneracaoTerminalConsultaMinutos.Morfar())
							.SetarIntervaloRegeneracaoEtiquetasMinutos(automacaoDto.IntervaloRegeneracaoEtiquetasMinutos.Morfar())
					.Criar<Automacao>();
		}
	}
}
