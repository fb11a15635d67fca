/*
 * Protected contract with active and inactive searches, both driven by a single PesquisaDto.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IPesquisaAtivosInativosCustom
    {
        #region Métodos de Nível API

        /// <summary>
        /// Uses the same operation names as IPesquisarAtivos and IPesquisarInativos, but a
        /// PesquisaDto replaces their text, page and size arguments.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa);
        #endregion
    }
}
