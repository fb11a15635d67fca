/*
 * Declares a WCF contract that extends IAdicionar<MaterialAroDto> with one parameterless
 * synchronous operation returning a MaterialAroDto list, with ApplicationServiceError as its
 * declared fault.
 */
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IMaterialAroModuleService : IAdicionar<MaterialAroDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MaterialAroDto> ObterMateriaisAro();
    }
}
