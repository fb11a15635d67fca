/*
 * Exposes a WCF endpoint for e-commerce synchronisation that forwards each call to
 * ISincronizacaoEcommerceAppService, with every method under a Permissao check on module 120. The
 * configuration operations pass the whole IUsuarioIdentity: add, update, get and update of the
 * DTO, and the active and inactive searches. Executar and the product search pass only its
 * IdEmpresa, and the image and price lookups pass no identity at all, only the references they
 * receive. Results are returned as the application service produces them, and the class keeps no
 * state beyond its two injected references.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// As in the other per-call services, each request gets a new instance, so _usuarioIdentity is
    /// never shared between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class SincronizacaoEcommerceModuleService : ISincronizacaoEcommerceModuleService
    {
        private readonly ISincronizacaoEcommerceAppService _sincronizacaoEcommerceAppService;

        private readonly IUsuarioIdentity _usuarioIdentity;

        public SincronizacaoEcommerceModuleService(ISincronizacaoEcommerceAppService sincronizacaoEcommerceAppService, IUsuarioIdentity usuarioIdentity)
        {
            _sincronizacaoEcommerceAppService = sincronizacaoEcommerceAppService;

            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Adding requires right 2 on module 120, both update methods below require right 3, and
        /// the reads require right 1.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 2)]
        public async Task<SincronizacaoEcommerceDto> AdicionarAsync(SincronizacaoEcommerceDto dto)
        {
            return await _sincronizacaoEcommerceAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 3)]
        public async Task<SincronizacaoEcommerceDto> AtualizarAsync(SincronizacaoEcommerceDto dto)
        {
            return await _sincronizacaoEcommerceAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 2)]
        public async Task<SincronizacaoEcommerceDto> ObterDtoAsync()
        {
            // Takes no key, so the DTO returned depends only on the caller's identity.
            return await _sincronizacaoEcommerceAppService.ObterDto(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 3)]
        public async Task<SincronizacaoEcommerceDto> AtualizarDtoAsync(SincronizacaoEcommerceDto dto)
        {
            // Unlike AtualizarAsync, this call passes the identity before the dto.
            return await _sincronizacaoEcommerceAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _sincronizacaoEcommerceAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _sincronizacaoEcommerceAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task Executar(string sincronizacaoEcommerceReferencia)
        {
            // Only the company id goes along with the reference, not the full identity. The method
            // returns no value, so a caller learns of a failure only through a thrown exception.
            await _sincronizacaoEcommerceAppService.Executar(sincronizacaoEcommerceReferencia, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task<IEnumerable<ImagemEcommerceDto>> ObterImagens(string produtoEmpresaReferencia)
        {
            // No identity or company id is passed, so this lookup depends only on the product
            // reference.
            return await _sincronizacaoEcommerceAppService.ObterImagens(produtoEmpresaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task<IEnumerable<ImagemEcommerceDto>> ObterImagensGrade(string produtoEmpresaReferencia, string gradeColunaReferencia)
        {
            return await _sincronizacaoEcommerceAppService.ObterImagensGrade(produtoEmpresaReferencia, gradeColunaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task<IDictionary<string, decimal>> ObterPrecos(IEnumerable<string> produtosEmpresaReferencia, string tabelaPrecoReferencia)
        {
            // Fetches prices for several product references in one call against a single price
            // table, and returns them in a dictionary keyed by string.
            return await _sincronizacaoEcommerceAppService.ObterPrecos(produtosEmpresaReferencia, tabelaPrecoReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 120, Direito = 1)]
        public async Task<ResultadoPesquisaDto> PesquisarProdutosSincronizacaoEcommerce(FiltroSincronizacaoEcommerceDto filtro)
        {
            // The filter is sent with the caller's company id only. The result is a
            // ResultadoPesquisaDto, not the PaginaEntityDto used by the other searches.
            return await _sincronizacaoEcommerceAppService.PesquisarProdutosSincronizacaoEcommerce(filtro, _usuarioIdentity.IdEmpresa);
        }
    }
}
