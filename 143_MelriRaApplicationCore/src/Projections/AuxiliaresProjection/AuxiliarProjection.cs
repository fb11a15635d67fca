/*
 * Converts the general auxiliary settings group between the domain Auxiliar and AuxiliarDto.
 * ProjectedAsDto copies each setting into the DTO by calling that setting's own ProjectedAsDto.
 * Morfar rebuilds the domain object: it calls each DTO setting's Morfar and passes the result to
 * the matching Setar method of a GrupoConfiguracaoFactory chain. Both methods list the same 32
 * settings in the same four blocks and order: email delivery, the credit query service, the
 * consumer statement sent by email, and cashback notices.
 */
namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
	using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
	using MelriRa.Infrastructure.Crosscutting;

	/// <summary>
	/// Holds no state. Both members are extension methods, so they are called as
	/// auxiliar.ProjectedAsDto() and auxiliarDto.Morfar() wherever this namespace is imported.
	/// </summary>
	public static class AuxiliarProjection
	{
		/// <summary>
		/// auxiliar must not be null, because every property is read from it directly and a null
		/// input throws NullReferenceException before any setting is copied. The DTO is built in
		/// one object initializer, so if any per-setting projection fails, the caller gets no
		/// partly filled DTO. Password settings such as SenhaEmail and SenhaConsultaServicoCredito
		/// go through the same per-setting call as the rest, with nothing specific to them here.
		/// </summary>
		public static AuxiliarDto ProjectedAsDto(this Auxiliar auxiliar)
		{
			// A setting that exists on Auxiliar but is not assigned here is not carried into the
			// DTO. A new setting therefore needs a line here and a matching Setar call in Morfar.
			return new AuxiliarDto
			{
				//Listagem configurações email
					UsuarioEmail = auxiliar.UsuarioEmail.ProjectedAsDto(),
					SenhaEmail = auxiliar.SenhaEmail.ProjectedAsDto(),
					PortaEmail = auxiliar.PortaEmail.ProjectedAsDto(),
					ServidorSmtp = auxiliar.ServidorSmtp.ProjectedAsDto(),
					UsaSsl = auxiliar.UsaSsl.ProjectedAsDto(),
					EnviarCopiaRemetente = auxiliar.EnviarCopiaRemetente.ProjectedAsDto(),
					EnviarEmailAutomaticamente = auxiliar.EnviarEmailAutomaticamente.ProjectedAsDto(),
					IgnorarCertificadoInvalido = auxiliar.IgnorarCertificadoInvalido.ProjectedAsDto(),

					//Listagem configurações serviço de consulta de credito (Serasa/SPC)
					TipoAmbienteConsultaServicoCredito = auxiliar.TipoAmbienteConsultaServicoCredito.ProjectedAsDto(),
					LoginConsultaServicoCredito = auxiliar.LoginConsultaServicoCredito.ProjectedAsDto(),
					SenhaConsultaServicoCredito = auxiliar.SenhaConsultaServicoCredito.ProjectedAsDto(),
					IdentificadorClienteConsultaServicoCredito = auxiliar.IdentificadorClienteConsultaServicoCredito.ProjectedAsDto(),
					MensagemWhatsApp = auxiliar.MensagemWhatsApp.ProjectedAsDto(),
					SerasaScore = auxiliar.SerasaScore.ProjectedAsDto(),
					AnotacaoCompleta = auxiliar.AnotacaoCompleta.ProjectedAsDto(),
					TipoConsultaServicoCredito = auxiliar.TipoConsultaServicoCredito.ProjectedAsDto(),

					//Listagem configurações de extrato de consumidor no email
					EnviarInformacoesFinanceiras = auxiliar.EnviarInformacoesFinanceiras.ProjectedAsDto(),
					ConsiderarParcelasVencidasNosUltimosXDias = auxiliar.ConsiderarParcelasVencidasNosUltimosXDias.ProjectedAsDto(),
					ConsiderarParcelasQueVencemEmXDias = auxiliar.ConsiderarParcelasQueVencemEmXDias.ProjectedAsDto(),
					EnviarInformacoesVacinacoesAnimais = auxiliar.EnviarInformacoesVacinacoesAnimais.ProjectedAsDto(),
					ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias = auxiliar.ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias.ProjectedAsDto(),
					EnviarInformacoesConsultasAnimais = auxiliar.EnviarInformacoesConsultasAnimais.ProjectedAsDto(),
					ConsiderarConsultasAgendadasEmXDias = auxiliar.ConsiderarConsultasAgendadasEmXDias.ProjectedAsDto(),

					//Listagem configurações de cashback
					EnviarInformacoesCashback = auxiliar.EnviarInformacoesCashback.ProjectedAsDto(),
					AvisarCashbackCreditado = auxiliar.AvisarCashbackCreditado.ProjectedAsDto(),
					AvisarCashbackAVencerEmXDias = auxiliar.AvisarCashbackAVencerEmXDias.ProjectedAsDto(),
					DiasSemMovimentoCashback = auxiliar.DiasSemMovimentoCashback.ProjectedAsDto(),
					ValorMinimoCashbackParaAviso = auxiliar.ValorMinimoCashbackParaAviso.ProjectedAsDto(),
					ModeloMensagemCashbackCreditado = auxiliar.ModeloMensagemCashbackCreditado.ProjectedAsDto(),
					ModeloMensagemCashbackAVencer = auxiliar.ModeloMensagemCashbackAVencer.ProjectedAsDto(),
					ModeloMensagemCashbackSaldoParado = auxiliar.ModeloMensagemCashbackSaldoParado.ProjectedAsDto(),
					HorarioEnvioAutomaticoWhatsApp = auxiliar.HorarioEnvioAutomaticoWhatsApp.ProjectedAsDto()
			};
		}

		/// <summary>
		/// auxiliarDto must not be null, because each of its properties is read directly.
		/// AutomacaoProjection uses the same GrupoConfiguracaoFactory type; here the Setar calls
		/// and the Criar&lt;Auxiliar&gt;() argument decide that an Auxiliar is produced.
		/// </summary>
		public static Auxiliar Morfar(this AuxiliarDto auxiliarDto)
		{
			// Each DTO setting is converted with its own Morfar before it reaches the factory, so
			// the factory receives domain setting objects rather than DTOs. A setting left out of
			// this chain is not carried from the DTO into the domain object.
			return
					FluentFactory<GrupoConfiguracaoFactory>
						.Init()
							//Informações de configurações de email
							.SetarUsuarioEmail(auxiliarDto.UsuarioEmail.Morfar())
							.SetarSenhaEmail(auxiliarDto.SenhaEmail.Morfar())
							.SetarPortaEmail(auxiliarDto.PortaEmail.Morfar())
							.SetarServidorSmtp(auxiliarDto.ServidorSmtp.Morfar())
							.SetarUsaSsl(auxiliarDto.UsaSsl.Morfar())
							.SetarEnviarCopiaRemetente(auxiliarDto.EnviarCopiaRemetente.Morfar())
							.SetarEnviarEmailAutomaticamente(auxiliarDto.EnviarEmailAutomaticamente.Morfar())
							.SetarIgnorarCertificadoInvalido(auxiliarDto.IgnorarCertificadoInvalido.Morfar())

							//Informações de configurações do serviço de consulta de crédito (Serasa/SPC)
							.SetarTipoAmbienteConsultaServicoCredito(auxiliarDto.TipoAmbienteConsultaServicoCredito.Morfar())
							.SetarLoginConsultaServicoCredito(auxiliarDto.LoginConsultaServicoCredito.Morfar())
							.SetarSenhaConsultaServicoCredito(auxiliarDto.SenhaConsultaServicoCredito.Morfar())
							.SetarIdentificadorClienteConsultaServicoCredito(auxiliarDto.IdentificadorClienteConsultaServicoCredito.Morfar())
							.SetarMensagemWhatsApp(auxiliarDto.MensagemWhatsApp.Morfar())
							.SetarSerasaScore(auxiliarDto.SerasaScore.Morfar())
							.SetarAnotacaoCompleta(auxiliarDto.AnotacaoCompleta.Morfar())
							.SetarTipoConsultaServicoCredito(auxiliarDto.TipoConsultaServicoCredito.Morfar())

							//Informações de extrato de consumidor no email
							.SetarEnviarInformacoesFinanceiras(auxiliarDto.EnviarInformacoesFinanceiras.Morfar())
							.SetarConsiderarParcelasVencidasNosUltimosXDias(auxiliarDto.ConsiderarParcelasVencidasNosUltimosXDias.Morfar())
							.SetarConsiderarParcelasQueVencemEmXDias(auxiliarDto.ConsiderarParcelasQueVencemEmXDias.Morfar())
							.SetarEnviarInformacoesVacinacoesAnimais(auxiliarDto.EnviarInformacoesVacinacoesAnimais.Morfar())
							.SetarConsiderarVacinacoesAgendadasENaoAplicadasEmXDias(auxiliarDto.ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias.Morfar())
							.SetarEnviarInformacoesConsultasAnimais(auxiliarDto.EnviarInformacoesConsultasAnimais.Morfar())
							.SetarConsiderarConsultasAgendadasEmXDias(auxiliarDto.ConsiderarConsultasAgendadasEmXDias.Morfar())

							//Informações de configurações de cashback
							.SetarEnviarInformacoesCashback(auxiliarDto.EnviarInformacoesCashback.Morfar())
							.SetarAvisarCashbackCreditado(auxiliarDto.AvisarCashbackCreditado.Morfar())
							.SetarAvisarCashbackAVencerEmXDias(auxiliarDto.AvisarCashbackAVencerEmXDias.Morfar())
							.SetarDiasSemMovimentoCashback(auxiliarDto.DiasSemMovimentoCashback.Morfar())
							.SetarValorMinimoCashbackParaAviso(auxiliarDto.ValorMinimoCashbackParaAviso.Morfar())
							.SetarModeloMensagemCashbackCreditado(auxiliarDto.ModeloMensagemCashbackCreditado.Morfar())
							.SetarModeloMensagemCashbackAVencer(auxiliarDto.ModeloMensagemCashbackAVencer.Morfar())
							.SetarModeloMensagemCashbackSaldoParado(auxiliarDto.ModeloMensagemCashbackSaldoParado.Morfar())
							.SetarHorarioEnvioAutomaticoWhatsApp(auxiliarDto.HorarioEnvioAutomaticoWhatsApp.Morfar())
					.Criar<Auxiliar>();
		}
	}
}
