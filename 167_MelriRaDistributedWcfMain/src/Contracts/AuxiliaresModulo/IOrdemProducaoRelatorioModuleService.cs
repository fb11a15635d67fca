/*
 * Declares the service contract for production order reports: production orders by product, status
 * and dates, disassembly records by product, order and dates, and the orders under a parent order
 * reference. All three operations are asynchronous and declare ApplicationServiceError as their
 * fault detail.
 */
#region Usings

using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

#endregion Usings

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IOrdemProducaoRelatorioModuleService
    {
        /// <summary>
        /// The status code comes last here, after the dates, while ObterDesmontagensAsync ends with
        /// a bool flag instead, so the two calls are not positionally alike.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<OrdemProducaoRelatorioDto>> ObterOrdensProducaoAsync(string produtoProduzidoReferencia, DateTime dataInicial, DateTime dataFinal, int codigoSituacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DesmontagemRelatorioDto>> ObterDesmontagensAsync(
            string produtoProduzidoReferencia,
            string ordemProducaoReferencia,
            DateTime dataInicial,
            DateTime dataFinal,
            bool pesquisarDataInicial);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<OrdemProducaoDto>> ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(string ordemProducaoReferenciaParent);
    }
}
