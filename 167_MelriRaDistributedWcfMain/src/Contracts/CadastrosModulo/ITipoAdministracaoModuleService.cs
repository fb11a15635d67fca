/*
 * Exposes administration types over WCF. Adding is inherited from
 * IAdicionar<TipoAdministracaoDto>, and ObterTiposAdministracao returns a sequence with no filter
 * parameters.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface ITipoAdministracaoModuleService : IAdicionar<TipoAdministracaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<TipoAdministracaoDto> ObterTiposAdministracao();
    }
}
