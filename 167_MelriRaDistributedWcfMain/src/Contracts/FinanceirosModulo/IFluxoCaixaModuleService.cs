/*
 * Declares a WCF service contract with one synchronous operation that takes a FluxoCaixaBaseDto
 * and returns a FluxoCaixaDto, or the ApplicationServiceError fault.
 */
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IFluxoCaixaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        FluxoCaixaDto Obter(FluxoCaixaBaseDto fluxoCaixaBaseDto);
    }
}
