/*
 * Declares a standalone WCF contract, inheriting no base interface. Its operations return a
 * ProdutoServicoEmpresaDto from a barcode or from NCM and CEST strings, store a token string,
 * submit a batch of ConsultaProdutoDto records and get strings back, and list ConsultaProdutoDto
 * log entries over a date range for one product reference.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    /// <summary>
    /// [Protected] names the same attribute the other contracts write as [ProtectedAttribute],
    /// since C# lets the Attribute suffix be dropped.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IParametrizaSoftModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarras(string codigoBarras);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ProdutoServicoEmpresaDto> ObterRegraPorNcmECest(string ncm, string cest);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarToken(string token);

        /// <summary>
        /// The whole batch goes in one call and strings come back, not DTOs; the contract does not
        /// define what each string holds.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoDto> listaProdutosParaAtualizar);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConsultaProdutoDto>> ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia);
    }
}
