/*
 * Assembles the CTRC movement contract from the shared add, update, active/inactive search,
 * reference add/update and advanced-search contracts. Cancel is the only operation declared here.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [Protected]
    public interface IMovimentacaoCtrcModuleService : IAdicionar<MovimentacaoCtrcDto>,
                                                      IAtualizar<MovimentacaoCtrcDto>,
                                                      IPesquisaAtivosInativosCustom, 
                                                      IReferenciaAdicionarService<MovimentacaoCtrcDto>,
                                                      IReferenciaAtualizarService<MovimentacaoCtrcDto>,
                                                      IPesquisaAvancadaService
    {
        /// <summary>
        /// Cancel is keyed by the CTRC reference string alone and returns a MovimentacaoCtrcDto
        /// rather than a flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoCtrcDto> Cancelar(string ctrcReferencia);
    }
}
