/*
 * Declares the WCF contract for tanks. It combines the shared CRUD, hybrid, add, update and
 * active/inactive search contracts with pump seal lookups and volume adjustments.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface ITanqueModuleService : ICrudService<TanqueDto>, IHybridService<TanqueDto>, IPesquisarAtivos, IAtualizar<TanqueDto>, IPesquisarInativos, IAdicionar<TanqueDto>
    {
        /// <summary>
        /// Looks up seals by an int pump number and returns LacreBombaDto rows, not TanqueDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<LacreBombaDto> ObterLacresBomba(int numeroBomba);

        /// <summary>
        /// Returns a bare Task, so the client learns only that the call completed or failed with an
        /// ApplicationServiceError fault. The whole batch travels in one message.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarAjustesVolume(IEnumerable<AjusteVolumeDto> ajustesVolumes);

        /// <summary>
        /// Takes no tank argument. It returns AjusteVolumeTanqueDto, a different type from the
        /// AjusteVolumeDto that SalvarAjustesVolume accepts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AjusteVolumeTanqueDto> ObterUltimoAjusteVolume();
    }
}
