/*
 * Builds trial balances from the same BalanceteBaseDto criteria in two groupings, one by chart of
 * accounts and one by cost center. Both calls are synchronous, both return BalanceteDto, and both
 * can fail with ApplicationServiceError.
 */
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IBalanceteModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        BalanceteDto ObterBalancetePlanoContas(BalanceteBaseDto balanceteBaseDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        BalanceteDto ObterBalanceteCentroCustos(BalanceteBaseDto balanceteBaseDto);
    }
}
