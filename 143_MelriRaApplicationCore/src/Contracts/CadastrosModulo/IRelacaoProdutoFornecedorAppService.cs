/*
 * Declares the service contract for product-supplier relations. It combines generic CRUD, add,
 * update, active and inactive search and DTO refresh with a stock update and the clearing of
 * relations for one supplier reference.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IRelacaoProdutoFornecedorAppService : ICrudAppService<RelacaoProdutoFornecedorDto>, 
        IAdicionarAppService<RelacaoProdutoFornecedorDto>, IAtualizarAppService<RelacaoProdutoFornecedorDto>,
        IPesquisaAtivosAppService, IPesquisaInativosAppService, 
        IReferenciaAtualizarAppService<RelacaoProdutoFornecedorDto>
    {
        /// <summary>
        /// Returns an EstoqueDto sequence rather than void, so callers receive the stock values
        /// produced by the update.
        /// </summary>
        Task<IEnumerable<EstoqueDto>> AtualizarEstoquesAsync(IEnumerable<EstoqueDto> estoques);

        void LimparRelacaoProdutosFornecedor(string fornecedorReferencia);
    }
}
