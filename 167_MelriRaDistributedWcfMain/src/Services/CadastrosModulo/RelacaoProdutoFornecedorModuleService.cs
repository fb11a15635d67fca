/*
 * Exposes product-supplier relations over WCF, handing each request to the relation application
 * service and returning what it produces. Adding needs right 2 on module 22, while updates, DTO
 * filling and stock updates need right 3, and the searches need right 1. The supplier clean-up
 * call declares no permission demand and runs synchronously.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// UseSynchronizationContext false keeps WCF from dispatching operations onto the host's
    /// synchronization context, so calls are not marshalled to a single context thread.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        UseSynchronizationContext = false)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class RelacaoProdutoFornecedorModuleService : IRelacaoProdutoFornecedorModuleService
    {
        private readonly IRelacaoProdutoFornecedorAppService _relacaoProdutoFornecedorAppService;

        public RelacaoProdutoFornecedorModuleService(IRelacaoProdutoFornecedorAppService relacaoProdutoFornecedorAppService)
        {
            _relacaoProdutoFornecedorAppService = relacaoProdutoFornecedorAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 22, Direito = 2)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<RelacaoProdutoFornecedorDto> AdicionarAsync(RelacaoProdutoFornecedorDto relacaoProdutoFornecedorDto)
        {
            return await _relacaoProdutoFornecedorAppService.Adicionar(relacaoProdutoFornecedorDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 22, Direito = 3)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<RelacaoProdutoFornecedorDto> AtualizarAsync(RelacaoProdutoFornecedorDto relacaoProdutoFornecedorDto)
        {
            return await _relacaoProdutoFornecedorAppService.Atualizar(relacaoProdutoFornecedorDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 22, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // Search text and paging arrive as given; the short page number and page size both cap
            // at 32767.
            return await _relacaoProdutoFornecedorAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 22, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _relacaoProdutoFornecedorAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        [Permissao(SecurityAction.Demand, Modulo = 22, Direito = 3)]
        public async Task<RelacaoProdutoFornecedorDto> AtualizarDtoAsync(RelacaoProdutoFornecedorDto relacaoProdutoFornecedorDto)
        {
            // This operation maps to the app service's PreencherDto, and that call's result is
            // what the caller gets back as the updated DTO.
            return await _relacaoProdutoFornecedorAppService.PreencherDto(relacaoProdutoFornecedorDto);
        }
        [Permissao(SecurityAction.Demand, Modulo = 22, Direito = 3)]
        public async Task<IEnumerable<EstoqueDto>> AtualizarEstoquesAsync(IEnumerable<EstoqueDto> estoques)
        {
            // The whole stock collection goes to the app service in one call, and the returned
            // sequence is passed back to the caller; nothing is enumerated here.
            return await _relacaoProdutoFornecedorAppService.AtualizarEstoquesAsync(estoques);
        }
        /// <summary>
        /// Void and synchronous: the call blocks until the app service finishes for the given
        /// supplier reference, and any exception raised there is thrown directly rather than
        /// through a task.
        /// </summary>
        public void LimparRelacaoProdutosFornecedor(string fornecedorReferencia)
        {
            _relacaoProdutoFornecedorAppService.LimparRelacaoProdutosFornecedor(fornecedorReferencia);
        }

    }
}
