/*
 * Extends the TransacaoDto adding contract with asynchronous cancel and status lookup. Both are
 * addressed by a transaction reference string, and both can fail with an ApplicationServiceError
 * fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface ITransacaoModuleService : IAdicionar<TransacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TransacaoDto> CancelarAsync(string transacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TransacaoDto> ConsultarSituacao(string transacaoReferencia);
    }
}
