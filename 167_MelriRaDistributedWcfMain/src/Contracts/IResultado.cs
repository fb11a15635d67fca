/*
 * Generic WCF contract that adds two text searches, one over active and one over inactive records,
 * to the operations inherited from IAdicionar and IAtualizar for the same TDto.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IResultado<TDto> : IAdicionar<TDto>, IAtualizar<TDto>
    {
        /// <summary>
        /// Both searches take the same single string, so callers choose the active or inactive set
        /// by operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TDto>> PesquisarAtivosAsync(string informacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TDto>> PesquisarInativosAsync(string informacao);
    }
}
