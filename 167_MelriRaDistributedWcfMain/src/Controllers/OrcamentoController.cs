/*
 * Serves the "movimentacoes/orcamentos" endpoint with three operations: confirming a document,
 * producing its printout without confirming it, and fetching a PDF by id. Each method carries a
 * permission demand under Modulo 42. Each then runs the synchronous IOrcamentoMobileAppService
 * call on a thread-pool task, awaits it, and always passes the caller identity along.
 */
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    /// <summary>
    /// With PerCall, WCF creates a fresh controller for every request, so no instance is reused
    /// between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "movimentacoes/orcamentos")]
    public class OrcamentoController : IOrcamentoController
    {
        #region Private ReadOnly Fields

        private readonly IOrcamentoMobileAppService _orcamentoMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion

        public OrcamentoController(IOrcamentoMobileAppService orcamentoMobileAppService, IUsuarioIdentity usuarioIdentity)
        {
            _orcamentoMobileAppService = orcamentoMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Confirming requires Direito 34, while the two retrieval methods below require Direito 1.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42,
            Direito = 34)]
        public async Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarOrcamento(MovimentacaoMobileDto dto)
        {
            // StartNew moves the blocking service call onto the thread pool. Awaiting the Task<T>
            // unwraps the ApiData result and rethrows here any exception the service raised.
            return await Task.Factory.StartNew(() =>
            {
                return _orcamentoMobileAppService.EfetivarOrcamento(dto, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterImpressoOrcamentoSemEfetivar(
            MovimentacaoMobileDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The printout is built from the posted dto itself, not from a stored id, and
                // EfetivarOrcamento is not called first.
                return _orcamentoMobileAppService.ObterImpressoOrcamentoSemEfetivar(dto, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterPdfOrcamento(string id)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The id is passed as raw text; any parsing or validation of it happens inside the
                // service.
                return _orcamentoMobileAppService.ObterPdfOrcamento(id, _usuarioIdentity);
            });
        }
    }
}
