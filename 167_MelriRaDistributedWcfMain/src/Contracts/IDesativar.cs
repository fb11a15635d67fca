using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IDesativar<TDto>
    {
        #region Métodos de Nível API

        /// <summary>
        ///     Metodo responsavél para desativar o registro.
        /// </summary>
        /// <param name="dto">
        ///     Dto que representa o padrão do registro, com a informação de Id ou Código Único do registro para ser
        ///     desativado
        /// </param>
        /// <returns>Dto Desativado</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> DesativarAsync(TDto dto);

        #endregion
    }
}
