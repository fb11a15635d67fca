/*
 * Declares the WCF contract, marked with ProtectedAttribute, for physical stock reports: products
 * per estoqueFisicoReferencia, a product's history over a period, and internal movements. All
 * three return task-wrapped collections and declare ApplicationServiceError as fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IEstoqueFisicoRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoEstoqueFisicoDto>> ObterProdutosPorEstoqueFisicoAsync(string estoqueFisicoReferencia);

        /// <summary>
        /// tipoHistoricoEstoqueFisico is a plain int on the wire, so the contract itself puts no
        /// range on it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ProdutoEstoqueFisicoDto>> ObterHistoricoProdutoPorEstoqueFisicoAsync(string produtoReferencia, DateTime dataInicial, DateTime dataFinal, int tipoHistoricoEstoqueFisico);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorioDto>> ObterMovimentacoesInternasAsync(string produtoReferencia, string estoqueFisicoReferencia, bool estoqueFisicoOrigem, DateTime dataInicial, DateTime dataFinal);
    }
}
