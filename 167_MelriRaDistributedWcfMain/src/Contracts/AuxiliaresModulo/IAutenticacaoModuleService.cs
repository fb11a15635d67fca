/*
 * Declares the WCF contract for log-on, log-off and profile listing. None of the three operations
 * takes a parameter, so the service has only the call context to work from.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAutenticacaoModuleService
    {
        /// <summary>
        /// Returns a string on success. Errors of the declared type arrive as
        /// FaultException&lt;ApplicationServiceError&gt;.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ExecutarLogOnAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ExecutarLogOffAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PerfilEmpresaDto>> ObterPerfis();
    }
}
