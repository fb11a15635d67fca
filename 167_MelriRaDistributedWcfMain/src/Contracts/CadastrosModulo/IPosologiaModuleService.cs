/*
 * Declares the Protected WCF contract for PosologiaDto. It combines inherited CRUD, hybrid, active
 * and inactive search, add and update members with one lookup of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface IPosologiaModuleService :
        ICrudService<PosologiaDto>,
        IHybridService<PosologiaDto>,
        IPesquisarAtivos,
        IAtualizar<PosologiaDto>,
        IPesquisarInativos,
        IAdicionar<PosologiaDto>,
        IReferenciaAtualizarService<PosologiaDto>,
        IReferenciaAdicionarService<PosologiaDto>
    {
        /// <summary>
        /// Looks up a single PosologiaDto by a string reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        PosologiaDto ObterPosologia(string referencia);
    }
}
