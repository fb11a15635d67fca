/*
 * Declares operations that receive XML documents as raw byte arrays and return movement or import
 * DTOs built from them. A separate synchronous lookup returns a supplier-product relation from two
 * references.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [Protected]
    public interface IImportacaoXmlModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ObterMovimentacaoImportacaoXmlNFe(byte[] xmlNfe);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImportacaoXmlNFeDto> ObterObjetoImportacaoXmlNFe(byte[] xmlNfe);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoCtrcDto> ObterMovimentacaoCtrcImportacaoXml(byte[] xml);

        /// <summary>
        /// Unlike the three XML operations, this lookup is synchronous and takes both a supplier
        /// reference and a product-company reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        RelacaoProdutoFornecedorDto ObterRelacaoProdutoFornecedorPorProdutoServicoEmpresaReferencia(string fornecedorReferencia,
            string produtoServicoEmpresaReferencia);
    }
}
