/*
 * Declares the application contract for tickets. Create and update come from the generic
 * company-scoped contracts, plus an update by reference. This interface adds search of active and
 * inactive tickets, the ticket lifecycle by reference string (create, issue, use, cancel) and
 * several reads by situation, by reference and for a period.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface ITicketAppService : IAdicionarEmpresaAppService<TicketDto>,
                                         IAtualizarEmpresaAppService<TicketDto>,
                                         IReferenciaAtualizarEmpresaAppService<TicketDto>
    {
        /// <summary>
        /// Neither search takes an IUsuarioIdentity, unlike the lifecycle calls below.
        /// </summary>
        Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa);
        Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa);
        Task<TicketDto> Cancelar(string ticketReferencia, IUsuarioIdentity usuarioIdentity);
        Task<TicketDto> Utilizar(string ticketReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Filters by a date range and a CodigoDescricaoDto situation; isVencido adds the expired
        /// flag to the query.
        /// </summary>
        IEnumerable<TicketDto> ObterTicketsPorSituacao(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, bool isVencido);

        TicketDto ObterPorReferencia(string referencia);

        Task<TicketDto> Emitir(string ticketReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes the same reference as ObterPorReferencia and also returns a TicketDto.
        /// </summary>
        TicketDto ObterResumoTicket(string referencia);

        /// <summary>
        /// Takes no arguments, so the period it covers is not set by the caller.
        /// </summary>
        IEnumerable<TicketDto> ObterTicketsItensPeriodoEspecifico();

        Task<TicketDto> Criar(string ticketReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
