/*
 * Declares one protected lookup that returns a single DTO for a given reference string, with
 * ApplicationServiceError as its fault.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IPorCodigoUnico<TDto>
    {
        #region Métodos de Nível API

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> ObterPorCodigoUnicoAsync(string referencia);

        #endregion
    }
}
