/*
 * Serves mobile electronic invoice operations over WCF by forwarding each call to
 * INotaFiscalEletronicaMobileAppService. Most calls also hand over the injected IUsuarioIdentity,
 * so the application layer receives the caller. The two DANFE methods pass only the document id
 * and a format flag. GerarNfe, ObterNfe and Importar carry a Permissao demand on the
 * IntegracaoMobile module, and the other methods carry none. Importar converts its number text to
 * Int64 before the lookup, while the other methods pass ids through as strings.
 */
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorHandlers.ApplicationErrorHandlerAttribute]
    [WebHttpAttribute]
    public class NotaFiscalEletronicaMobileMobileApiService : INotaFiscalEletronicaMobileApiService
    {

        private readonly INotaFiscalEletronicaMobileAppService _notaFiscalEletronicaMobileAppService;
        /// <summary>
        /// Identity of the calling user, injected with the instance and passed to the application
        /// service on most operations.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaFiscalEletronicaMobileMobileApiService(INotaFiscalEletronicaMobileAppService notaFiscalEletronicaMobileAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _notaFiscalEletronicaMobileAppService = notaFiscalEletronicaMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Generating requires the Modificar right, whereas the reads below that carry a demand
        /// require Listar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Infrastructure.Crosscutting.Tools.Constants.Modulos.IntegracaoMobile, Direito = Infrastructure.Crosscutting.Tools.Constants.Operacoes.Modificar)]
        public async Task<ApiData<string>> GerarNfe(string parametros)
        {
            return await _notaFiscalEletronicaMobileAppService.GerarNfe(parametros, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Infrastructure.Crosscutting.Tools.Constants.Modulos.IntegracaoMobile, Direito = Infrastructure.Crosscutting.Tools.Constants.Operacoes.Listar)]
        public ApiData<DadosMovimentacaoMobileDto> ObterNfe(string id)
        {
            return _notaFiscalEletronicaMobileAppService.ObterNfe(id, _usuarioIdentity);
        }

        public async Task<ApiData<bool>> EnviarEmailNfe(string documentoFiscalId, string email)
        {
            return await _notaFiscalEletronicaMobileAppService.EnviarEmailNfe(documentoFiscalId, email, _usuarioIdentity);
        }

        /// <summary>
        /// The false flag selects the PNG rendering of ObterDanfe, and ObterDanfePdf passes true
        /// for the same document.
        /// </summary>
        public ApiData<string> ObterDanfePng(string documentoFiscalId)
        {
            return _notaFiscalEletronicaMobileAppService.ObterDanfe(documentoFiscalId, false);
        }

        public ApiData<string> ObterDanfePdf(string documentoFiscalId)
        {
            return _notaFiscalEletronicaMobileAppService.ObterDanfe(documentoFiscalId, true);
        }

        [Permissao(SecurityAction.Demand, Modulo = Infrastructure.Crosscutting.Tools.Constants.Modulos.IntegracaoMobile, Direito = Infrastructure.Crosscutting.Tools.Constants.Operacoes.Listar)]
        public ApiData<DadosMovimentacaoMobileDto> Importar(string numero, string serie)
        {
            // The parse result is ignored. numeroInt stays 0 when numero is null, empty,
            // non-numeric or outside Int64 range, so "12a" reaches ObterNfe as 0 together with the
            // given serie.
            Int64.TryParse(numero, out var numeroInt);
            return _notaFiscalEletronicaMobileAppService.ObterNfe(numeroInt, serie, _usuarioIdentity);
        }



        /// <summary>
        /// The application task is returned without await, so any fault stays in that task for the
        /// WCF layer to observe.
        /// </summary>
        public Task<ApiData<Application.Main.Dto.Cadastros.Mobile.ArquivosDocumentoFiscalEletronicoMobileDto>> ObterDadosNotaFiscalEletronicaMobile(string documentoFiscalId)
        {
            return _notaFiscalEletronicaMobileAppService.ObterDadosNotaFiscalEletronicaMobile(documentoFiscalId, _usuarioIdentity);
        }

        public async Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressao(string documentoFiscalId)
        {
            return await _notaFiscalEletronicaMobileAppService.ObterDadosImpressao(documentoFiscalId, _usuarioIdentity);
        }
    }
}
