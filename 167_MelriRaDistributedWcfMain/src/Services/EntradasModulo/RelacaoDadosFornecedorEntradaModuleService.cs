/*
 * Exposes the supplier-data entry relations over WCF, delegating add, update and paged active and
 * inactive searches to the application service. Unlike the sibling services it holds no user
 * identity, so each call forwards only what the client sent. Each operation carries a Permissao
 * attribute for the RelacaoDadosFornecedorEntrada module: Incluir to add, Atualizar to update, and
 * Pesquisar for both searches.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RelacaoDadosFornecedorEntradaModuleService : IRelacaoDadosFornecedorEntradaModuleService

    {
        /// <summary>
        /// The only dependency, created along with each per-call service instance.
        /// </summary>
        private readonly IRelacaoDadosFornecedorEntradaAppService _relacaoDadosFornecedorEntradaAppService;

        public RelacaoDadosFornecedorEntradaModuleService(IRelacaoDadosFornecedorEntradaAppService relacaoDadosFornecedorEntradaAppService)
        {
            _relacaoDadosFornecedorEntradaAppService = relacaoDadosFornecedorEntradaAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.RelacaoDadosFornecedorEntrada, Direito = (byte)EDireito.Atualizar)]
        public async Task<RelacaoDadosFornecedorEntradaDto> AtualizarAsync(RelacaoDadosFornecedorEntradaDto dto)
        {
            return await _relacaoDadosFornecedorEntradaAppService.Atualizar(dto);
        }

        /// <summary>
        /// ServiceKnownType registers PaginaEntityDto with the serializer for this operation. The
        /// search text, page number and page size are forwarded unchanged; page and size are
        /// shorts, so neither can exceed 32767.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.RelacaoDadosFornecedorEntrada, Direito = (byte)EDireito.Pesquisar)]
        [ServiceKnownType(typeof(PaginaEntityDto))]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _relacaoDadosFornecedorEntradaAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Returns whatever DTO the app service produces for the added record.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.RelacaoDadosFornecedorEntrada, Direito = (byte)EDireito.Incluir)]
        public async Task<RelacaoDadosFornecedorEntradaDto> AdicionarAsync(RelacaoDadosFornecedorEntradaDto dto)
        {
            return await _relacaoDadosFornecedorEntradaAppService.Adicionar(dto);
        }

        /// <summary>
        /// Same parameters and right as the active search, but without its own ServiceKnownType
        /// attribute.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.RelacaoDadosFornecedorEntrada, Direito = (byte)EDireito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _relacaoDadosFornecedorEntradaAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
