/*
 * Exposes Turno operations as a WCF service that delegates each call to ITurnoAppService:
 * searching, adding, updating, closing and checking a Turno, and reading or changing its entries.
 * Most calls pass the injected IUsuarioIdentity along, but the two total queries take only the
 * Turno id. PerCall instancing gives each request its own instance holding the two dependencies
 * from the constructor. Permissao demands under Modulo 67 sit only on the searches, the update,
 * the entry update and the entry listing; the other operations declare none at method level.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
                ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TurnoModuleService : ITurnoModuleService
    {
        private readonly ITurnoAppService _turnoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Without a parameterless constructor, the host needs an instance provider or container to
        /// supply both dependencies.
        /// </summary>
        public TurnoModuleService(ITurnoAppService turnoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _turnoAppService = turnoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// situacao goes first, then the identity, then the search text and paging values.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(SituacaoTurno situacao, string informacao, short pagina, short tamanho)
        {
            return await _turnoAppService.PesquisarAtivos(situacao, _usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Declares no Permissao demand, unlike AtualizarAsync, which needs Direito 3.
        /// </summary>
        public async Task<TurnoDto> AdicionarAsync(TurnoDto dto)
        {
            return await _turnoAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Direito 3 is shared by this update, the entry update and the entry listing.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 3)]
        public async Task<TurnoDto> AtualizarAsync(TurnoDto dto)
        {
            return await _turnoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(SituacaoTurno situacao, string informacao, short pagina, short tamanho)
        {
            return await _turnoAppService.PesquisarInativos(situacao, _usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Closing declares no Permissao demand at method level.
        /// </summary>
        public async Task<TurnoDto> FecharTurnoAsync(TurnoDto turnoDto)
        {
            return await _turnoAppService.FecharTurno(turnoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 3)]
        public async Task AtualizarMovimentacoesAsync(IEnumerable<TurnoLancamentoDto> turnoMovimentacoesDto)
        {
            // Runs AtualizarLancamentos on a thread-pool thread through StartNew. The client
            // receives only completion, no data.
            await Task.Factory.StartNew(() => _turnoAppService.AtualizarLancamentos(turnoMovimentacoesDto, _usuarioIdentity));
        }

        /// <summary>
        /// Reading entries demands Direito 3, the same right as changing them, not the search right
        /// Direito 1.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 3)]
        public async Task<IEnumerable<TurnoLancamentoDto>> ObterMovimentacoesDoTurnoAsync(TurnoDto turnoDto)
        {
            return await _turnoAppService.ObterLancamentosDoTurno(turnoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous and without the user identity: the total is looked up by idTurno alone.
        /// </summary>
        public TotalConvenioTurnoDto ObterTotalDescontoConvenioAplicadoNoTurno(string idTurno)
        {
            return _turnoAppService.ObterTotalDescontoConvenioAplicadoNoTurno(idTurno);
        }

        /// <summary>
        /// Follows the same pattern as the convenio total: idTurno only, no identity, not async.
        /// </summary>
        public TotalCanceladasTurnoDto ObterTotalCancelamentosNoTurno(string idTurno)
        {
            return _turnoAppService.ObterTotalCancelamentosNoTurno(idTurno);
        }

        public async Task<IEnumerable<TurnoDto>> ObterTurnosPorPeriodoAsync(DateTime dataInicialFechamento, DateTime dataFinalFechamento)
        {
            // Both dates are passed as given. The application method is already asynchronous, so
            // no StartNew is needed.
            return await _turnoAppService.ObterTurnosPorPeriodoAsync(dataInicialFechamento, dataFinalFechamento, _usuarioIdentity);
        }

        public async Task AdicionarLancamento(TurnoLancamentoDto turnoLancamentoDto)
        {
            // Like AtualizarMovimentacoesAsync, this offloads the call with StartNew, but it
            // declares no Permissao demand.
            await Task.Factory.StartNew(() => _turnoAppService.AdicionarLancamento(turnoLancamentoDto, _usuarioIdentity));
        }

        public async Task<TurnoDto> ObterTurnoAbertoDoUsuarioLogadoAsync()
        {
            // Takes no argument, so which Turno is returned depends solely on the injected
            // identity.
            return await _turnoAppService.ObterTurnoAbertoDoUsuario(_usuarioIdentity);
        }

        public async Task<TurnoDto> ConferirTurnoAsync(TurnoDto turnoDto)
        {
            return await _turnoAppService.ConferirTurno(turnoDto, _usuarioIdentity);
        }
    }
}
