using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IAtualizar<TDto>
    {
        #region CRUD

        /// <summary>
        ///     Metodo responsavél para atualizar o registro.
        /// </summary>
        /// <param name="dto">
        ///     Dto que representa o padrão do registro, com a informação de Id, mais as informações que seram
        ///     atualizadas.
        /// </param>
        /// <returns>Dto Atualizado</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AtualizarAsync(TDto dto);

        #endregion
    }
}
