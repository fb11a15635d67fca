/*
 * Handles electronic invoices for mobile clients under "movimentacoes/nfe". It generates one from
 * posted parameters and looks one up either by number and series or by id. Each action forwards to
 * the NF-e mobile application service with the current user's identity; generation is asynchronous
 * while both lookups run synchronously. Generation is declared under the NFC-e issuing right and
 * the lookups under the table-sale DAV right, with one instance serving each call.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "movimentacoes/nfe")]
    public class NotaFiscalEletronicaController : INotaFiscalEletronicaController
    {
        private readonly INotaFiscalEletronicaMobileAppService _notaFiscalEletronicaMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaFiscalEletronicaController(INotaFiscalEletronicaMobileAppService notaFiscalEletronicaMobileAppService, IUsuarioIdentity usuarioIdentity)
        {
            _notaFiscalEletronicaMobileAppService = notaFiscalEletronicaMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.EmitirNFCEMovimentacoes)]
        public async Task<ApiData<string>> GerarNfe(ParametrosCriarNotaFiscalEletronicaDto parametros)
        {
            // The service's string result is returned as is inside ApiData.
            return await _notaFiscalEletronicaMobileAppService.GerarNfe(parametros, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public ApiData<DadosMovimentacaoMobileDto> ObterNfe(string numero, string serie)
        {
            // TryParse's success flag is not checked, so an empty, null or non-numeric number such
            // as "abc" leaves numeroLong at 0. That value reaches the service instead of raising
            // an exception here.
            long.TryParse(numero, out var numeroLong);
            return _notaFiscalEletronicaMobileAppService.ObterNfe(numeroLong, serie, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public ApiData<DadosMovimentacaoMobileDto> ObterNfePorId(string id)
        {
            // This calls the same service method name through the overload that takes a string id
            // instead of number and series.
            return _notaFiscalEletronicaMobileAppService.ObterNfe(id, _usuarioIdentity);
        }
    }
}
