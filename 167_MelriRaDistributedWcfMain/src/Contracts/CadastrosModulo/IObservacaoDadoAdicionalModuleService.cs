/*
 * Declares a WCF contract for ObservacaoDadoAdicionalDto over the generic CRUD and reference-based
 * add and update interfaces, adding one synchronous operation that returns a single
 * ObservacaoDadoAdicionalDto for a reference string.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IObservacaoDadoAdicionalModuleService :
        ICrudService<ObservacaoDadoAdicionalDto>,
        IReferenciaAtualizarService<ObservacaoDadoAdicionalDto>, IReferenciaAdicionarService<ObservacaoDadoAdicionalDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ObservacaoDadoAdicionalDto ObterObservacao(string referencia);
    }
}
