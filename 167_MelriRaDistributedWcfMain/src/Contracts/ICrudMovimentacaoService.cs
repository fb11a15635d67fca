/*
 * Protected generic contract for movements: add and update take the whole DTO, and efetivation
 * returns the DTO.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface ICrudMovimentacaoService<TDto>
    {
        #region Métodos WCF

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AdicionarAsync(TDto dto);

        /// <summary>
        /// Efetivation is requested by an id string alone, while add and update send the full DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> EfetivarAsync(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AtualizarAsync(TDto dto);

        #endregion
    }
}
