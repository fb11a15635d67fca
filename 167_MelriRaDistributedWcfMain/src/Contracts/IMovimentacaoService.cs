/*
 * Defines the protected WCF contract for movements. It inherits reference-based add and update
 * along with advanced search, then adds movement search, item creation, import, history,
 * duplication, several lookups and service-invoice inutilization. Every operation is asynchronous
 * and declares ApplicationServiceError as its fault. The lookups all take an id string but return
 * DTOs of different shapes, so a caller chooses the shape by choosing the operation.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface IMovimentacaoService<TDto> : IReferenciaAdicionarService<TDto>, IReferenciaAtualizarService<TDto>, IPesquisaAvancadaService
    {
        #region Métodos que são implementados de um serviço pai

        /// <summary>
        /// Takes the same PesquisaDto and returns the same page type as the inherited
        /// PesquisarAvancadoAsync, but as a separate operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarMovimentacaoAsync(PesquisaDto pesquisaDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ItemDto> CriarItemMovimentacao(ItemDto itemDto);
        #endregion

        #region Métodos Customizados
        /// <summary>
        /// Receives a target DTO plus an array of existing movement ids and returns a
        /// MovimentacaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ImportarMovimentacoesParaDto(MovimentacaoDto dto, string[] idsMovimentacoes);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoBaseDto> AdicionarHistoricoAsync(HistoricoDto historicoDto);

        /// <summary>
        /// The source is identified only by its id, and the caller picks the destination type from
        /// TipoMovimentacao.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino);

        /// <summary>
        /// This and the next two lookups take the same id and return, in order, the
        /// business-management view, the full movement and the base movement.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ObterMovimentacao(string idMovimentacao);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao);
        /// <summary>
        /// Returns a plain Task with no result, so callers learn of failure only through the
        /// ApplicationServiceError fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task InutilizarNotaFiscalServico(MovimentacaoBaseDto movimentacaoDto);
        #endregion
    }
}
