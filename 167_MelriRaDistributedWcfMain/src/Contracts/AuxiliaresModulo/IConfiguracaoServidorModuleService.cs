/*
 * Declares the WCF contract for server configuration. It reads a ConfiguracaoServidorDto, lists
 * restored backups, answers a Task<bool> flag query, and changes the emission type by sending a
 * whole configuration object.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IConfiguracaoServidorModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ConfiguracaoServidorDto Obter();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<BackupRestauradoDto>> ObterBackupsRestaurados();

        /// <summary>
        /// Returns Task&lt;bool&gt;, which on the wire is a plain bool reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<bool> IsPafNfce();

        /// <summary>
        /// Takes a whole ConfiguracaoServidorDto rather than a single emission value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AlterarTipoEmissao(ConfiguracaoServidorDto configuracao);
    }
}
