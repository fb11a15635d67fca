/*
 * WCF service contract that reuses the generic movimentacao CRUD operations for MovimentacaoDto
 * and adds one operation for recording history.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IDocumentoAuxiliarVendaModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        /// <summary>
        /// Completes with no result value, so a caller learns of failure only as a fault, such as
        /// the declared ApplicationServiceError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AdicionarHistoricoSemAlterarSituacaoAsync(HistoricoDto historicoDto);
    }
}
