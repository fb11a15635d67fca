/*
 * Declares a WCF contract that returns an AutorizacaoDto for a right code and a module code. It
 * accepts either a user name and password or a hash string. Both operations are Task-based and
 * declare ApplicationServiceError as a fault.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAutorizacaoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<AutorizacaoDto> AutorizarAsync(string nomeUsuario, string senha, int direitoCodigo, int moduloCodigo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<AutorizacaoDto> AutorizarHashAsync(string hash, int direitoCodigo, int moduloCodigo);
    }
}
