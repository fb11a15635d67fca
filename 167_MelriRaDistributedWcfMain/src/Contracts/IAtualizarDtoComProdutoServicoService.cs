/*
 * Declares one protected WCF operation that takes a DTO and asynchronously returns a DTO of the
 * same type, with failures reported as ApplicationServiceError faults.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IAtualizarDtoComProdutoServicoService<TDto>
    {
        #region Métodos WCF

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AtualizarDtoComProdutoServicoAsync(TDto dto);

        #endregion
    }
}
