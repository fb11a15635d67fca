/*
 * Exposes ticket operations for mobile clients as a WCF service, with one instance per call and
 * concurrent calls allowed, under the endpoint name set by the WebHttp attribute. Every method
 * forwards its arguments to the ticket application service, adds the caller's IUsuarioIdentity and
 * returns the service's ApiData result unchanged. The controller holds no state beyond its two
 * injected references.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "ticketsmobile")]
    public class TicketController : ITicketController
    {
        private readonly ITicketMobileAppService _ticketMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are supplied from outside. The controller never reads the identity
        /// itself; it only passes it along with every call.
        /// </summary>
        public TicketController(ITicketMobileAppService ticketMobileAppService, IUsuarioIdentity usuarioIdentity)
        {
            _ticketMobileAppService = ticketMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// referencia and utilizar are passed through untouched, so the application service alone
        /// decides what they mean.
        /// </summary>
        public async Task<ApiData<TicketDto>> ObterTicketPorReferencia(string referencia, string utilizar)
        {
            return await _ticketMobileAppService.ObterTicketPorReferencia(referencia, utilizar, _usuarioIdentity);
        }

        public async Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsItensPeriodoEspecifico()
        {
            return await _ticketMobileAppService.ObterTicketsItensPeriodoEspecifico(_usuarioIdentity);
        }

        public async Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsGeradores()
        {
            return await _ticketMobileAppService.ObterTicketsGeradores( _usuarioIdentity);
        }

        public async Task<ApiData<bool>> Cancelar(string referencia)
        {
            return await _ticketMobileAppService.Cancelar( referencia, _usuarioIdentity);
        }

        public async Task<ApiData<bool>> Utilizar(string referencia)
        {
            return await _ticketMobileAppService.Utilizar( referencia, _usuarioIdentity);
        }

        /// <summary>
        /// A whole batch of tickets is sent in one request, and the returned strings come straight
        /// from the service.
        /// </summary>
        public async Task<ApiData<IEnumerable<string>>> Adicionar(IEnumerable<TicketDto> tickets)
        {
            return await _ticketMobileAppService.Adicionar( tickets, _usuarioIdentity);
        }

        public async Task<ApiData<string>> Criar(TicketDto ticket)
        {
            return await _ticketMobileAppService.Criar(ticket, _usuarioIdentity);
        }
    }
}
