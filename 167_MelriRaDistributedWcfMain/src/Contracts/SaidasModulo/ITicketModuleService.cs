/*
 * Defines the WCF contract for TicketDto. Besides its inherited operations, it adds state changes
 * addressed by a ticket reference string (Cancelar, Utilizar, Emitir, Criar), lookups by
 * reference, and a date-range query filtered by situation and an expiry flag. Some operations
 * return Task and others return values directly, so one contract mixes asynchronous and
 * synchronous server methods. Each operation declares ApplicationServiceError as its fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    /// <summary>
    /// The base interfaces add further operations to this contract. WCF requires every operation
    /// name across the contract and its bases to be unique, because overloads cannot be told apart.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface ITicketModuleService : IReferenciaAtualizarService<TicketDto>, IPesquisaAtivosInativosCustom,
                                                IAdicionar<TicketDto>, IAtualizar<TicketDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TicketDto> Cancelar(string ticketReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TicketDto> Utilizar(string ticketReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TicketDto>> ObterTicketsPorSituacao(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, bool isVencido);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        TicketDto ObterPorReferencia(string referencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TicketDto> Emitir(string ticketReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TicketDto> ObterResumoTicket(string referencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<TicketDto> ObterTicketsItensPeriodoEspecifico();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TicketDto> Criar(string ticketReferencia);
    }
}
