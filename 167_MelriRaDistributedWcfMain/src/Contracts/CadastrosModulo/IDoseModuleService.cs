/*
 * Declares a WCF contract that adds to the inherited IAdicionar<DoseDto> operations a
 * parameterless synchronous read of DoseDto entries. That read lists ApplicationServiceError as
 * its fault.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using Application.Core.Cadastros.Doses.Interfaces;
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Distributed.Wcf.Core.Contracts;
    using MelriRa.Application.Main.Dto.Cadastros.Doses;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Infra.AutoMapper;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IDoseModuleService : IAdicionar<DoseDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<DoseDto> ObterDoses();
    }
}
