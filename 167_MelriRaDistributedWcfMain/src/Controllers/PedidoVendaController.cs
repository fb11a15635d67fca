/*
 * Serves the "movimentacoes/pedidos-venda" endpoint to confirm a document, render its printout
 * without confirming, look one up by number, and fetch its PDF by id. Each method demands a
 * permission under Modulo 42 and forwards to IPedidoVendaMobileAppService together with the caller
 * identity. Three methods run the synchronous service call on a thread-pool task and await it.
 * ObterDav runs directly on the request thread.
 */
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "movimentacoes/pedidos-venda")]
    public class PedidoVendaController : IPedidoVendaController
    {
        private readonly IPedidoVendaMobileAppService _pedidoVendaMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PedidoVendaController(
            IPedidoVendaMobileAppService pedidoVendaMobileAppService, 
            IUsuarioIdentity usuarioIdentity)
        {
            _pedidoVendaMobileAppService = pedidoVendaMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Confirming demands Direito 9, and the three retrieval methods below demand Direito 1.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42,
            Direito = 9)]
        public async Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarDocumentoAuxiliarVenda(MovimentacaoMobileDto dto)
        {
            // StartNew keeps the blocking service call off the request thread, and the await
            // unwraps the ApiData or rethrows the service's exception.
            return await Task.Factory.StartNew(() =>
            {
                return _pedidoVendaMobileAppService.EfetivarDocumentoAuxiliarVenda(dto, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterImpressoDocumentoAuxiliarVendaSemEfetivar(MovimentacaoMobileDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                return _pedidoVendaMobileAppService.ObterImpressoDocumentoAuxiliarVendaSemEfetivar(dto, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public ApiData<DadosMovimentacaoMobileDto> ObterDav(string numero)
        {
            // The TryParse result is ignored. For text such as "abc", or a number beyond the long
            // range, numeroDav stays 0 and that 0 is sent to the service.
            long.TryParse(numero, out var numeroDav);
            return _pedidoVendaMobileAppService.ObterPedidoVenda(numeroDav, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterPdfDav(string id)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The endpoint is named ObterPdfDav, but it calls the service's
                // ObterImpressoPedidoVenda with the id text unchanged.
                return _pedidoVendaMobileAppService.ObterImpressoPedidoVenda(id, _usuarioIdentity);
            });
        }
    }
}
