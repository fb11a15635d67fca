/*
 * Declares a WCF contract with two operations. One is an asynchronous lookup of an
 * AutoatendimentoBalancaDto keyed by a product reference string. The other is a synchronous call
 * returning a long for a sequence named by its reference.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAutoatendimentoBalancaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<AutoatendimentoBalancaDto> Obter(string produtoFixoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ObterProximaSequenciaComandaAutoatendimento(string sequenciaComandaAutoatendimentoReferencia);
    }
}
