/*
 * Serves the "movimentacoes/ordens-servicos" endpoint for the document with its confirmation,
 * printout, PDF, status list, status update, and object-attachment upload and retrieval. Every
 * method demands a permission under Modulo 42 and forwards to IOrdemServicoMobileAppService,
 * passing the caller identity to all calls except ObterTiposStatus. The first three methods wrap a
 * synchronous service call in Task.Factory.StartNew. The rest await service methods that already
 * return Task. A private helper turns the PDF's image flag from query text into a bool.
 */
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "movimentacoes/ordens-servicos")]
    public class OrdemServicoController : IOrdemServicoController
    {
        #region Private ReadOnly Fields

        /// <summary>
        /// Both fields are set once in the constructor and only read afterwards, and WCF gives each
        /// request its own instance.
        /// </summary>
        private readonly IOrdemServicoMobileAppService _ordemServicoMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion

        public OrdemServicoController(
            IOrdemServicoMobileAppService ordemServicoMobileAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _ordemServicoMobileAppService = ordemServicoMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Confirming and adding attachments both demand Direito 12. Every other method here,
        /// including the status update, demands only Direito 1.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42,
            Direito = 12)]
        public async Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarDocumentoAuxiliarVendaOrdemServico(MovimentacaoMobileDto dto)
        {
            // The service call blocks, so it runs on a thread-pool task. Any exception it throws
            // resurfaces at the await.
            return await Task.Factory.StartNew(() =>
            {
                return _ordemServicoMobileAppService.EfetivarDocumentoAuxiliarVendaOrdemServico(dto, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterImpressoDocumentoAuxiliarVendaOrdemServicoSemEfetivar(MovimentacaoMobileDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                return _ordemServicoMobileAppService.ObterImpressoDocumentoAuxiliarVendaOrdemServicoSemEfetivar(dto, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterPdfDavOs(string id, string imprimirImagensAnexas)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The text flag becomes a bool through Confirmado. This endpoint method is named
                // ObterPdfDavOs, but it calls the service's ObterPdfOrdemServico.
                return _ordemServicoMobileAppService.ObterPdfOrdemServico(id, Confirmado(imprimirImagensAnexas), _usuarioIdentity);
            });
        }

        /// <summary>
        /// Accepts "true" in any letter case or exactly "1". For example, "TRUE" gives true, while
        /// "yes", " 1", "0" and null all give false.
        /// </summary>
        private static bool Confirmado(string valor)
        {
            return "true".Equals(valor, System.StringComparison.OrdinalIgnoreCase) || valor == "1";
        }
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto>>> ObterTiposStatus()
        {
            // The service already returns a Task, so it is awaited directly without StartNew, as
            // in every method below.
            return await _ordemServicoMobileAppService.ObterTiposStatus();
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarStatusOrdemServico(StatusOrdemServicoDto dto)
        {
            return await _ordemServicoMobileAppService.AtualizarStatusOrdemServico(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42,
            Direito = 12)]
        public async Task<ApiData<IEnumerable<ResultadoFotoAnexoMobileDto>>> AdicionarAnexosObjetoOrdemServico(AnexosObjetoMobileDto dto)
        {
            // Attachments are keyed by the object named inside the dto, and the result holds one
            // ResultadoFotoAnexoMobileDto per entry the service reports.
            return await _ordemServicoMobileAppService.AdicionarAnexosObjeto(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<IEnumerable<AnexoObjetoResumoMobileDto>>> ObterAnexosObjetoOrdemServico(string movimentacaoReferencia, 
            string objetoReferencia)
        {
            // Lists attachment summaries for one object within one document, identified by the two
            // reference strings passed through unchanged.
            return await _ordemServicoMobileAppService.ObterAnexosObjeto(movimentacaoReferencia, objetoReferencia, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 42, Direito = 1)]
        public async Task<ApiData<AnexoObjetoImagemMobileDto>> ObterAnexoObjetoImagemOrdemServico(string movimentacaoReferencia,
            string objetoReferencia, string fileName)
        {
            // Same keys as the list call above, plus fileName to pick a single image.
            return await _ordemServicoMobileAppService.ObterAnexoObjetoImagem(movimentacaoReferencia, objetoReferencia, 
                fileName, _usuarioIdentity);
        }
    }
}
