/*
 * Serves server-side information in three parts: the public half of the server's RSA key with the
 * server time and release, a validity summary of the configured digital certificate for the
 * caller's company, and enablement-file data forwarded from the app service.
 * ClientService.Inicializar calls ObterInformacoes after every restart. A second per-call service
 * answers the offline point-of-sale activation check.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Core.Cryptography;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Distributed.Wcf.Main.Services.ServidoresModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	public class InformacaoModuleService : IInformacaoModuleService
	{
		private readonly IConfiguracaoServidorAppService _configuracaoServidorAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;
		private readonly IHabilitacaoAppService _habilitacaoAppService;

		public InformacaoModuleService(IConfiguracaoServidorAppService configuracaoServidorAppService, IUsuarioIdentity usuarioIdentity, IHabilitacaoAppService habilitacaoAppService)
		{
			_configuracaoServidorAppService = configuracaoServidorAppService;
			_usuarioIdentity = usuarioIdentity;
			_habilitacaoAppService = habilitacaoAppService;
		}

		public InformacaoServidorDto ObterInformacoes()
		{
			// ToXmlString(false) exports only the RSA public parameters, so the private key is not
			// included in the response.
			return new InformacaoServidorDto
			{
				XmlKey = Cryptographer.RsaServiceProvider.ToXmlString(false),
				DateTime = DateTime.Now,
				Release = InformacoesSistema.ObterReleaseSistema().ToStringEmptyWhenNull()
			};
		}

		public DadosCertificadoDigitalDto ObterDadosCertificadoDigital()
		{
			try
			{
				// Loads the configuration for the caller's company and builds the certificate from
				// its stored thumbprint, ignoring its validity period so that an expired
				// certificate can still be reported.
				ConfiguracaoServidorDto configuracaoServidorDto = _configuracaoServidorAppService.Obter(_usuarioIdentity.IdEmpresa);
				CertificadoDigital certificadoDigital = CertificadoDigital.CriarIgnorandoVigencia(configuracaoServidorDto.NFe.CertificadoDigitalNFeThumbPrint.Valor);

				int diasParaVencer = certificadoDigital.DiasParaVencer;
				// Thresholds default to 30 and 5 days when unset, and a value of 0 or below turns
				// that warning off. Example: 20 days left with the defaults gives ExibirAviso true
				// and ExibirAvisoAoEntrar false. At 4 days both are true, and an expired
				// certificate sets both regardless of the thresholds.
				int valor = configuracaoServidorDto.NFe.DiasAvisoVencimentoCertificado?.Valor ?? 30;
				int valor2 = configuracaoServidorDto.NFe.DiasAvisoCriticoVencimentoCertificado?.Valor ?? 5;

				return new DadosCertificadoDigitalDto
				{
					MensagemValidade = certificadoDigital.MensagemValidade,
					DataFinal = certificadoDigital.DataFinal,
					DiasParaVencer = diasParaVencer,
					Vencido = certificadoDigital.Vencido,
					ExibirAviso = certificadoDigital.Vencido || (valor > 0 && diasParaVencer <= valor),
					ExibirAvisoAoEntrar = certificadoDigital.Vencido || (valor2 > 0 && diasParaVencer <= valor2)
				};
			}
			catch (Exception)
			{
				// Any exception, such as a missing NFe section, yields null instead of a fault, so
				// callers must check for null.
				return null;
			}
		}

		public DadosArquivoHabilitacao ObterDadosArquivoHabilitacao()
		{
			return _habilitacaoAppService.ObterDadosArquivoHabilitacao();
		}

		public string ObterArquivoHabilitacao()
		{
			return _habilitacaoAppService.ObterArquivoHabilitacao();
		}
	}

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	public class PdvOfflineModuleService : IPdvOfflineModuleService
	{
		public bool VerificarAtivacaoPdvOffline()
		{
			// Always reports activation as enabled; no check is made.
			return true;
		}
	}
}
