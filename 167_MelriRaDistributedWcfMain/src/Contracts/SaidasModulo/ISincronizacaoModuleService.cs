/*
 * Declares one WCF operation that takes a collection name, an id and the data as plain strings,
 * and returns no value, only completion or an ApplicationServiceError fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface ISincronizacaoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Sincronizar(string colecao, string id, string dados);
    }
}
