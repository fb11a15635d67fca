/*
 * Declares a WCF contract for NCMNBSDto built from IHybridService, IPesquisarAtivos and
 * IAtualizar, adding one synchronous lookup that takes a code string and an integer codigoIbge and
 * returns a single NCMNBSDto.
 */
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface INCMNBSModuleService : IHybridService<NCMNBSDto>, IPesquisarAtivos, IAtualizar<NCMNBSDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        NCMNBSDto ObterPorCodigo(string codigo, int codigoIbge);
    }
}
