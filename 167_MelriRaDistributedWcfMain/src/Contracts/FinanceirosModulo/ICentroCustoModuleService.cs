/*
 * Declares the WCF service contract for CentroCustoDto. It combines the IResultado, IAdicionar,
 * IAtualizar and IPorCodigoUnico operations with ObterCentrosCusto, a synchronous, argument-free
 * call that returns the whole collection or an ApplicationServiceError fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface ICentroCustoModuleService : IResultado<CentroCustoDto>, IAdicionar<CentroCustoDto>,
        IAtualizar<CentroCustoDto>, IPorCodigoUnico<CentroCustoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<CentroCustoDto> ObterCentrosCusto();
    }
}
