using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IAtivar<TDto>
    {
        #region Métodos de Nível API

        /// <summary>
        ///     Metodo responsavél para ativar na base de dados.
        /// </summary>
        /// <param name="dto">Dto que representa o padrão do registro, com a informação de Id ou Código Único</param>
        /// <returns>Dto Convertido para Ativo.</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AtivarAsync(TDto dto);

        #endregion
    }
}
