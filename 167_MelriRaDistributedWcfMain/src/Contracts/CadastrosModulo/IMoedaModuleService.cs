/*
 * Declares a WCF contract that extends ICrudService<MoedaDto> with one parameterless synchronous
 * operation returning a MoedaDto list, with ApplicationServiceError as its declared fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Cadastros.Moedas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IMoedaModuleService : ICrudService<MoedaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MoedaDto> ObterAtivos();
    }
}
