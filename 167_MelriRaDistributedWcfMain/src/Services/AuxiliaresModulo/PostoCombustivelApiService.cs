/*
 * HTTP-facing API for a fuel-station mobile client. It lists fuellings for a pump nozzle,
 * optionally filtered by attendant, lists nozzles, issues a fiscal document for a mobile order and
 * sends an email. Each call passes the injected identity to IPostoCombustivelMobileAppService and
 * returns its ApiData wrapper unchanged. Success and error reporting therefore follow that
 * wrapper's shape.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp]
    public class PostoCombustivelApiService :
        IPostoCombustivelApiService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IPostoCombustivelMobileAppService _appService;

        public PostoCombustivelApiService(IUsuarioIdentity usuarioIdentity,
            IPostoCombustivelMobileAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> ObterAbastecimentos(string numeroBico)
        {
            // Uses the same app-service method as ObterAbastecimentosPorFrentista with a null
            // attendant code, making this the unfiltered variant of that query.
            return await _appService.ObterAbastecimentos(numeroBico, null, _usuarioIdentity);
        }

        public async Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> ObterAbastecimentosPorFrentista(string numeroBico,
            string codigoFrentista)
        {
            return await _appService.ObterAbastecimentos(numeroBico, codigoFrentista, _usuarioIdentity);
        }

        public async Task<ApiData<IEnumerable<BicoMobileDto>>> ObterBicos()
        {
            return await _appService.ObterBicos(_usuarioIdentity);
        }  

        /// <summary>
        /// Both the order and the cash register number arrive as strings; parsing them is left to
        /// the app service.
        /// </summary>
        public async Task<ApiData<Impressao>> EmitirDocumentoFiscal(string pedidoPostoMobile, string numeroCaixa)
        {
            return await _appService.EmitirDocumentoFiscal(pedidoPostoMobile, numeroCaixa, _usuarioIdentity);
        }

        /// <summary>
        /// envioEmail is also a plain string, so the email request is passed through in whatever
        /// text form the client sent.
        /// </summary>
        public async Task<ApiData<bool>> EnviarEmail(string envioEmail)
        {
            return await _appService.EnviarEmail(envioEmail, _usuarioIdentity);
        }
    }
}
