/*
 * Exposes SegmentacaoDto records over WCF. Adding comes from the inherited IAdicionar contract,
 * and Obter returns a sequence with no filter parameters.
 */
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface ISegmentacaoModuleService : IAdicionar<SegmentacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<SegmentacaoDto> Obter();
    }
}
