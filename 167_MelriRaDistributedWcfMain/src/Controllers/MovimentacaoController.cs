/*
 * Gives mobile clients access to sales movements under the "movimentacoes" endpoint. It covers
 * reading movements, auxiliary sale documents and their items, fiscal document files and print
 * data, changing a movement's status, sending e-mail and cancelling a fiscal document. Every
 * action is a thin pass-through to the single mobile movement application service, usually adding
 * the current user's identity; the only local work is parsing numeric route values. Most actions
 * are declared with a Permissao demand for the table-sale DAV right, and WCF builds one instance
 * per call, so the stored identity belongs to the request being served.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "movimentacoes")]
    public class MovimentacaoController : IMovimentacaoController
    {
        /// <summary>
        /// The only collaborator: every action below delegates to this service.
        /// </summary>
        private readonly IMovimentacaoMobileAppService _movimentacaoMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public MovimentacaoController(IMovimentacaoMobileAppService movimentacaoMobileAppService, IUsuarioIdentity usuarioIdentity)
        {
            _movimentacaoMobileAppService = movimentacaoMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<DadosMovimentacaoMobileDto>> ObterId(string id)
        {
            // The id goes to the service as a string and, unlike the other lookups here, without
            // the user identity.
            return await _movimentacaoMobileAppService.ObterPorId(id);
        }

        public async Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarDocumentoFiscalConsumidorFinal(MovimentacaoMobileDto dto)
        {
            // The posted DTO and the current identity are forwarded to the service's emission
            // method for non-consumer sale documents, and its result is returned unchanged.
            return await _movimentacaoMobileAppService.EmitirDocumentoFiscalVendaNaoConsumidor(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<bool>> EnviarEmail(MovimentacaoMobileEnvioEmailDto dto)
        {
            // The service's boolean outcome comes back wrapped in ApiData; the controller only
            // pairs the DTO with the caller identity.
            return await _movimentacaoMobileAppService.EnviarEmail(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<DadosMovimentacaoMobileDto>> ObterArquivosDocumentoFiscalEletronico(string movimentacaoMobileReferencia)
        {
            // The movement reference stays a string, and the electronic fiscal document files come
            // back inside a DadosMovimentacaoMobileDto.
            return await _movimentacaoMobileAppService.ObterArquivosDocumentoFiscalEletronico(movimentacaoMobileReferencia, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<Application.Main.Dto.Mobiles.DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressao(string documentoFiscalId)
        {
            // Routes to the service's DFe print-data method, which returns a print DTO rather than
            // movement data.
            return await _movimentacaoMobileAppService.ObterDadosImpressaoDFe(documentoFiscalId, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<Application.Main.Dto.Cadastros.Mobile.MesaContaMobileDto>> ObterItensDav(string numeroDav)
        {
            // The DAV number is parsed with Convert.ToInt64, so null gives 0 and non-numeric text
            // throws FormatException. The items come back in a table/tab DTO.
            return await _movimentacaoMobileAppService.ObterItensDav(Convert.ToInt64(numeroDav), _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<IEnumerable<Application.Main.Dto.Mobiles.MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPendentes()
        {
            // There is no request input; the pending list is scoped only by the caller identity
            // passed along.
            return await _movimentacaoMobileAppService.ObterDocumentosAuxiliaresVendaPendentes(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<IEnumerable<Application.Main.Dto.Mobiles.MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPorTipo(string codigoOrigem)
        {
            // The origin code is parsed as Int16, so a value such as "40000" throws
            // OverflowException and null becomes 0.
            return await _movimentacaoMobileAppService.ObterDocumentosAuxiliaresVendaPorTipo(Convert.ToInt16(codigoOrigem), _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<Application.Main.Dto.Mobiles.MovimentacaoCompletaMobileDto>> ObterMovimentacaoCompletaMobilePorId(string movimentacaoReferencia)
        {
            return await _movimentacaoMobileAppService.ObterMovimentacaoCompletaMobilePorId(movimentacaoReferencia, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<List<Application.Main.Dto.Mobiles.MovimentacaoStatusMobileDto>>> ObterMovimentacaoStatusMobilePorIds(List<string> movimentacaoReferencia)
        {
            // The whole list of references is sent in one call, as received, and one status list
            // comes back.
            return await _movimentacaoMobileAppService.ObterMovimentacaoStatusMobilePorIds(movimentacaoReferencia, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<Application.Main.Dto.Mobiles.DadosMovimentacaoMobileDto>> ObterDadosImpressaoDocumentoFiscalConsumidorFinal(string documentoFiscalId, string larguraBobinaImpressao)
        {
            // The roll width stays a string here, and its interpretation is left to the service.
            return await _movimentacaoMobileAppService.ObterDadosImpressaoDocumentoFiscalConsumidorFinal(documentoFiscalId, larguraBobinaImpressao, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.Mobile, Direito = Apps.CriarDavVendaMesa)]
        public async Task<ApiData<Application.Main.Dto.Mobiles.MovimentacaoCompletaMobileDto>> AtualizarSituacao(SituacaoDto dto)
        {
            // A status change returns the full movement DTO produced by the service.
            return await _movimentacaoMobileAppService.AtualizarSituacao(dto, _usuarioIdentity);
        }

        public async Task<ApiData<Application.Main.Dto.Mobiles.DadosMovimentacaoMobileDto>> CancelarDocumentoFiscal(String documentoFiscalId)
        {
            // Cancellation forwards only the fiscal document id and the identity; the cancellation
            // result comes back as movement data.
            return await _movimentacaoMobileAppService.CancelarDocumentoFiscal(documentoFiscalId, _usuarioIdentity);
        }
    }
}
