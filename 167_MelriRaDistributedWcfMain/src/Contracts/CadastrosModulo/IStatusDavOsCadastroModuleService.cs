/*
 * Exposes StatusDavOsCadastroDto records over WCF. The shared contracts supply add, update and
 * active/inactive searches. This interface adds two parameterless list reads and an async update
 * of the WhatsApp automation setting.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface IStatusDavOsCadastroModuleService : IAdicionar<StatusDavOsCadastroDto>, IAtualizar<StatusDavOsCadastroDto>, IPesquisarAtivos, IPesquisarInativos
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<StatusDavOsCadastroDto> Obter();

        /// <summary>
        /// Has the same signature as Obter, so a client can call either one without a compile
        /// error. The difference in the records returned lies only in the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<StatusDavOsCadastroDto> ObterCadastrados();

        /// <summary>
        /// Takes and returns a whole StatusDavOsCadastroDto rather than only the automation fields.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<StatusDavOsCadastroDto> AtualizarAutomacaoWhatsAppAsync(StatusDavOsCadastroDto statusDavOsCadastroDto);
    }
}
