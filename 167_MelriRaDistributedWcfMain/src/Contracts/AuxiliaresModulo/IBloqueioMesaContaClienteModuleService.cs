/*
 * Declares a WCF contract keyed by a long number and a TipoMesaContaCliente value. It has one
 * operation to block, one to unblock, and an asynchronous history report that takes only the
 * number.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IBloqueioMesaContaClienteModuleService
    {
        /// <summary>
        /// This is void but request/reply, so the caller learns of failures through the declared
        /// fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void Bloquear(long numero, TipoMesaContaCliente tipo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void Desbloquear(long numero, TipoMesaContaCliente tipo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoBloqueioMesaContaDto>> ObterRelatorio(long numero);
    }
}
