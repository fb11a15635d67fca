/*
 * Declares the WCF contract, marked with ProtectedAttribute, for EtiquetaConfiguracaoDto records.
 * It takes its CRUD, add, update and active/inactive search operations from six base interfaces
 * and adds ObterDtoAsync, which takes no parameters and returns a collection of the DTO.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IEtiquetaConfiguracaoModuleService :  ICrudService<EtiquetaConfiguracaoDto>,
                                                          IHybridService<EtiquetaConfiguracaoDto>, 
                                                          IPesquisarAtivos,
                                                          IAtualizar<EtiquetaConfiguracaoDto>,
                                                          IPesquisarInativos,
                                                          IAdicionar<EtiquetaConfiguracaoDto> 
    {
        /// <summary>
        /// Parameterless, so which records come back is decided entirely on the server.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EtiquetaConfiguracaoDto>> ObterDtoAsync();
    }
}
