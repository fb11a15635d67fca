/*
 * Declares a WCF contract, marked with NoProtectedAttribute, with a task-based inventory file
 * operation and a synchronous lookup returning GeradorArquivoInventarioDto.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [NoProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoInventarioModuleService
    {
        /// <summary>
        /// The default of true for deveAtualizarParametrosArquivoInventario applies only to code
        /// compiling against this interface; the flag itself is always serialized with the call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InventarioDto> ObterArquivoAsync(GeradorArquivoInventarioDto parametrosGeracaoArquivo, bool deveAtualizarParametrosArquivoInventario = true);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GeradorArquivoInventarioDto ObterParametrosArquivoInventarioDto();
    }
}
