/*
 * Declares a WCF contract that extends IAdicionar<NaturezaOperacaoDto> with one parameterless
 * asynchronous operation returning a NaturezaOperacaoDto list, so callers cannot narrow that
 * result through the contract.
 */
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface INaturezaOperacaoModuleService :  IAdicionar<NaturezaOperacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<NaturezaOperacaoDto>> Obter();
    }
}
