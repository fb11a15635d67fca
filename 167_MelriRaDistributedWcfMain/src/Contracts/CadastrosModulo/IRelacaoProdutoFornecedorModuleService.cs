/*
 * Declares the WCF contract for product-supplier relations. It merges the inherited CRUD, hybrid,
 * search, add, update and reference contracts with two operations: one sends a stock collection
 * and receives a collection back, and the other takes a supplier reference and returns nothing.
 * Both name ApplicationServiceError as their fault type.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Paralelo;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    /// <summary>
    /// Marked NoProtected, unlike the product and promotion contracts, which are marked Protected.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface IRelacaoProdutoFornecedorModuleService : ICrudService<RelacaoProdutoFornecedorDto>,
                                                              IHybridService<RelacaoProdutoFornecedorDto>,
                                                              IPesquisarAtivos,
                                                              IAtualizar<RelacaoProdutoFornecedorDto>,
                                                              IPesquisarInativos,
                                                              IAdicionar<RelacaoProdutoFornecedorDto>,
                                                              IReferenciaAtualizarService<RelacaoProdutoFornecedorDto>
    {
        #region Service

        /// <summary>
        /// Sends a collection of EstoqueDto and receives a collection of the same type back inside
        /// a Task.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EstoqueDto>> AtualizarEstoquesAsync(IEnumerable<EstoqueDto> estoques);

        /// <summary>
        /// Void, and keyed only by a supplier reference, so the client sees only completion or a
        /// fault.
        /// </summary>
        [OperationContract, FaultContract(typeof(ApplicationServiceError))]
        void LimparRelacaoProdutosFornecedor(string fornecedorReferencia);

        #endregion
    }
}
