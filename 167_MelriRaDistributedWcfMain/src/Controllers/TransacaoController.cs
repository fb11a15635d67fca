/*
 * Exposes mobile transaction operations as a WCF service, created per call with concurrent calls
 * allowed, under the endpoint name set by the WebHttp attribute. Each method awaits the matching
 * method on the transaction application service and returns its ApiData result as is. Only
 * Transacionar, Cancelar, Concluir, Adicionar and ObterImpressao pass the caller's identity. The
 * other methods call the service without it.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "transacoesmobile")]
    public class TransacaoController : ITransacaoController
    {
        private readonly ITransacaoMobileAppService _transacaoMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The parameter name differs from the field name, but it is the mobile transaction service
        /// that gets stored here.
        /// </summary>
        public TransacaoController(ITransacaoMobileAppService transacaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _transacaoMobileAppService = transacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// This takes no parameters and no identity, so the service alone decides which transaction
        /// comes back.
        /// </summary>
        public async Task<ApiData<TransacaoMobileDto>> ObterTransacao()
        {
            return await _transacaoMobileAppService.ObterTransacao();
        }

        public async Task<ApiData<TransacaoMobileDto>> ObterTransacaoPorNumeroPdv(string numeroPdv)
        {
            return await _transacaoMobileAppService.ObterTransacaoPorNumeroPdv(numeroPdv);
        }

        public async Task<ApiData<bool>> Transacionar(string transacaoReferencia)
        {
            return await _transacaoMobileAppService.Transacionar(transacaoReferencia, _usuarioIdentity);
        }

        public async Task<ApiData<bool>> Cancelar(string transacaoReferencia)
        {
            return await _transacaoMobileAppService.Cancelar(transacaoReferencia, _usuarioIdentity);
        }

        public async Task<ApiData<bool>> Concluir(TransacaoMobileDto dto)
        {
            return await _transacaoMobileAppService.Concluir(dto, _usuarioIdentity);
        }

        public async Task<ApiData<string>> Adicionar(AdicionarTransacaoDto adicionarTransacaoDto)
        {
            return await _transacaoMobileAppService.Adicionar(adicionarTransacaoDto, _usuarioIdentity);
        }

        /// <summary>
        /// id arrives as a string and is passed on without parsing; the service supplies the
        /// CodigoDescricaoDto.
        /// </summary>
        public async Task<ApiData<CodigoDescricaoDto>> ObterStatus(string id)
        {
            return await _transacaoMobileAppService.ObterStatus(id);
        }

        public async Task<ApiData<bool>> SalvarImpressoComprovante(ImpressoComprovanteMobileDto impressoComprovante)
        {
            return await _transacaoMobileAppService.SalvarImpressoComprovante(impressoComprovante);
        }

        /// <summary>
        /// This fully qualified Impressao type is the same one that TurnoController returns from
        /// its printing operations.
        /// </summary>
        public async Task<ApiData<MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao>> ObterImpressao(ObterImpressaoMobileDto obterImpressaoMobileDto)
        {
            return await _transacaoMobileAppService.ObterImpressao(obterImpressaoMobileDto, _usuarioIdentity);
        }

        public async Task<ApiData<TransacaoDto>> ObterPorIdTransacao(string id)
        {
            return await _transacaoMobileAppService.ObterPorIdTransacao(id);
        }
    }
}
