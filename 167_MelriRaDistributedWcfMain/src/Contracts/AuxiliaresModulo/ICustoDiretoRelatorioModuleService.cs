/*
 * Declares a single-operation WCF contract, marked with ProtectedAttribute, that returns CustoDto
 * records for a DateTime range, with the ativo flag passed to the implementation and
 * ApplicationServiceError declared as the fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface ICustoDiretoRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CustoDto>> ObterCustos(DateTime dataInicial, DateTime dataFinal, bool ativo);
    }
}
