using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IAdicionar<TDto>
    {
        #region Métodos de Nível API

        /// <summary>
        ///     Metodo responsavél para inclusão de um novo registro.
        /// </summary>
        /// <param name="dto">Dto principal com todas as informações para inclusão.</param>
        /// <returns>retorna os mesmos dados contidos no Dto no parametro, mais o id do novo registro incluso.</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AdicionarAsync(TDto dto);

        #endregion
    }
}
