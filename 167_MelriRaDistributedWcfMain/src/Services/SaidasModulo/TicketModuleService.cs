/*
 * Exposes ticket operations as a WCF service that forwards each call to the ticket application
 * service, passing the caller's identity to the calls that take it. A new instance is built per
 * call, so the two injected fields belong to a single request. Most operations carry a Permissao
 * demand on module 169 with a right value; AdicionarAsync, ObterPorReferencia,
 * ObterTicketsItensPeriodoEspecifico and Criar carry none beyond the class-level attributes. Some
 * methods await an asynchronous application call, two wrap a synchronous one in a task, and two
 * return synchronously.
 */
#region Imports

using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

#endregion

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
                   ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TicketModuleService : ITicketModuleService
    {
        #region Atributos Privados

        private readonly ITicketAppService _ticketAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion

        #region Construtores

        /// <summary>
        /// Both dependencies come through the constructor, so the host must use an instance
        /// provider that can supply them, because WCF's default activation needs a parameterless
        /// constructor.
        /// </summary>
        public TicketModuleService(ITicketAppService ticketAppService,
                                   IUsuarioIdentity usuarioIdentity)
        {
            _ticketAppService = ticketAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #endregion

        public async Task<TicketDto> AdicionarAsync(TicketDto dto)
        {
            return await _ticketAppService.Adicionar(dto: dto, usuario: _usuarioIdentity);
        }

        /// <summary>
        /// Cancelar, Utilizar, Emitir and AtualizarDtoAsync share the demand value Direito 3.
        /// AtualizarAsync and the two searches use 1, and ObterTicketsPorSituacao and
        /// ObterResumoTicket use 36.
        /// </summary>
        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 3)]
        public async Task<TicketDto> Cancelar(string ticketReferencia)
        {
            return await _ticketAppService.Cancelar(ticketReferencia: ticketReferencia, usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 3)]
        public async Task<TicketDto> Utilizar(string ticketReferencia)
        {
            return await _ticketAppService.Utilizar(ticketReferencia: ticketReferencia, usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 36)]
        public Task<System.Collections.Generic.IEnumerable<TicketDto>> ObterTicketsPorSituacao(DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto situacao, bool isVencido)
        {
            // The application call is synchronous, so StartNew moves it onto a thread-pool thread.
            // Any exception it throws is stored in the returned task rather than thrown here. The
            // date range, situation and expired flag are passed through unchanged.
            return Task.Factory.StartNew(function: () => _ticketAppService.ObterTicketsPorSituacao(dataInicial: dataInicial,
                                                                                                   dataFinal: dataFinal,
                                                                                                   situacao: situacao,
                                                                                                   isVencido: isVencido));
        }

        /// <summary>
        /// This is a synchronous lookup with no identity and no Permissao demand, and it returns
        /// the application service's result as is.
        /// </summary>
        public TicketDto ObterPorReferencia(string referencia)
        {
            return _ticketAppService.ObterPorReferencia(referencia: referencia);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 3)]
        public async Task<TicketDto> Emitir(string ticketReferencia)
        {
            return await _ticketAppService.Emitir(ticketReferencia: ticketReferencia, usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 36)]
        public Task<TicketDto> ObterResumoTicket(string referencia)
        {
            return Task.Factory.StartNew(function: () => _ticketAppService.ObterResumoTicket(referencia: referencia));
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 1)]
        public async Task<TicketDto> AtualizarAsync(TicketDto dto)
        {
            return await _ticketAppService.Atualizar(dto: dto, usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 3)]
        public async Task<TicketDto> AtualizarDtoAsync(TicketDto dto)
        {
            return await _ticketAppService.AtualizarDto(usuario: _usuarioIdentity, dto: dto);
        }
        
        /// <summary>
        /// Takes no arguments and passes no identity, so which period is covered is decided inside
        /// the application service.
        /// </summary>
        public System.Collections.Generic.IEnumerable<TicketDto> ObterTicketsItensPeriodoEspecifico()
        {
            return _ticketAppService.ObterTicketsItensPeriodoEspecifico();
        }
        
        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _ticketAppService.PesquisarAtivos(pesquisa: pesquisa);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 169, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _ticketAppService.PesquisarInativos(pesquisa: pesquisa);
        }

        /// <summary>
        /// Works from a reference alone plus the caller's identity and has no Permissao demand,
        /// unlike Emitir, which takes the same input.
        /// </summary>
        public async Task<TicketDto> Criar(string ticketReferencia)
        {
            return await _ticketAppService.Criar(ticketReferencia: ticketReferencia, usuario: _usuarioIdentity);
        }

    }
}
