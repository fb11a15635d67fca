/*
 * Handles mobile sale registrations over WCF by issuing the fiscal document for a sale, emailing
 * it and reading back fiscal document data. Each operation forwards to
 * IRegistroVendaMobileAppService. The two asynchronous operations also pass the injected user
 * identity, while the read passes only the movement reference.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorHandlers.ApplicationErrorHandlerAttribute]
    [WebHttpAttribute]
    public class RegistroVendaMobileApiService : IRegistroVendaMobileApiService
    {
        private readonly IRegistroVendaMobileAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RegistroVendaMobileApiService(
            IRegistroVendaMobileAppService appService,
            IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// registroVenda and numeroCaixa are forwarded as received text together with the identity.
        /// The Impressao from the application service comes back wrapped in ApiData.
        /// </summary>
        public async Task<ApiData<Impressao>> emitirDocumentoFiscal(string registroVenda, string numeroCaixa)
        {
            return await _appService.EmitirDocumentoFiscal(registroVenda, numeroCaixa, _usuarioIdentity);
        }

        /// <summary>
        /// The envioEmail text goes through unparsed, and ApiData of bool carries the application
        /// service's outcome.
        /// </summary>
        public async Task<ApiData<bool>> enviarEmail(string envioEmail)
        {
            return await _appService.EnviarEmail(envioEmail, _usuarioIdentity);
        }

        /// <summary>
        /// Unlike the other two methods, this one is synchronous and sends no identity to the
        /// application service.
        /// </summary>
        public ApiData<DadosMovimentacaoMobileDto> ObterDocumentoFiscal(string movimentacaoMobileReferencia)
        {
            return _appService.ObterDadosDocumentoFiscal(movimentacaoMobileReferencia);
        }
    }
}
