/*
 * Exposes over WCF the operations that add, announce, look up, list and clear SenhaDto records.
 * Every operation declares ApplicationServiceError as its typed fault, so failures reach clients
 * as that fault type rather than as generic ones.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface ISenhaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<SenhaDto> AdicionarAsync(SenhaDto dto, bool anunciar);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<SenhaDto> AnunciarAsync(SenhaDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<SenhaDto> ConsultarSituacao(string senhaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<SenhaDto>> ObterUltimasSenhas(int numeroRegistros);

        /// <summary>
        /// This is void but not marked IsOneWay, so it is still request-reply: the caller waits for
        /// completion and can receive the declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ExcluirTodas();
    }
}
