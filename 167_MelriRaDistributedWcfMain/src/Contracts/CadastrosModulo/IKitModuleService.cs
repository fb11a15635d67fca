/*
 * Declares the WCF contract for KitDto. It inherits members from ICrudService, IHybridService,
 * IReferenciaAtualizarService and the other listed interfaces, and adds three kit lookups, each
 * declaring an ApplicationServiceError fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    // ReSharper disable once InconsistentNaming
    public interface IKitModuleService : ICrudService<KitDto>, IHybridService<KitDto>, IPesquisarAtivos, IAtualizar<KitDto>, IPesquisarInativos,
        IAdicionar<KitDto>, IReferenciaAtualizarService<KitDto>
    {
        /// <summary>
        /// Returns a sequence even though it is given a single kitReferencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<KitDto>> ObterKit(string kitReferencia);

        /// <summary>
        /// Elements are ProdutoServicoGeradorArquivoBalancaDto from the ProdutosServicos namespace,
        /// selected by an idTabelaPreco string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<ProdutoServicoGeradorArquivoBalancaDto>> ObterKitsParaBalanca(string idTabelaPreco);

        /// <summary>
        /// Synchronous, unlike the other two lookups, and returns one KitDto for a codigoInterno.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        KitDto ObterKitPorCodigoInterno(string codigoInterno);
    }
}
