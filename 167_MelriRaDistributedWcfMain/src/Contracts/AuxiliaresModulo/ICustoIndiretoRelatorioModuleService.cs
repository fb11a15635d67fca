/*
 * Declares a single-operation WCF contract, marked with ProtectedAttribute, returning
 * CustoIndiretoDto records between mesAnoInicial and mesAnoFinal plus an ativo flag, with
 * ApplicationServiceError as the declared fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface ICustoIndiretoRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CustoIndiretoDto>> ObterCustosIndiretos(DateTime mesAnoInicial, DateTime mesAnoFinal, bool ativo);
    }
}
