/*
 * Declares the ticket contract for the mobile side. Every member takes the caller's
 * IUsuarioIdentity and returns its result wrapped in ApiData<T>. Cancel and use report a bool.
 * Batch add returns strings, and single create returns one string.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface ITicketMobileAppService
    {
        /// <summary>
        /// The extra utilizar argument is a string, not a bool.
        /// </summary>
        Task<ApiData<TicketDto>> ObterTicketPorReferencia(string referencia, string utilizar, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsItensPeriodoEspecifico(IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsGeradores(IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> Cancelar(string referencia, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> Utilizar(string referencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes a batch of tickets and returns a string sequence, while Criar takes one ticket and
        /// returns one string.
        /// </summary>
        Task<ApiData<IEnumerable<string>>> Adicionar(IEnumerable<TicketDto> tickets, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<string>> Criar(TicketDto ticket, IUsuarioIdentity usuarioIdentity);
    }
}
