/*
 * Exposes shift ("turno") report queries as a WCF service, forwarding each request to
 * ITurnoRelatorioAppService. Every method wraps the synchronous application call in
 * Task.Factory.StartNew, so the work runs as a queued task and its result or exception reaches the
 * caller through the returned Task. Four of the six methods carry a Permissao demand with the same
 * Modulo and Direito values, while ObterConferenciaTurno and ObterListaConferenciaTurno have none.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo {
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TurnoRelatorioModuleService : ITurnoRelatorioModuleService {
        /// <summary>
        /// The only dependency here: no user identity is injected, unlike the fuel-station service,
        /// so callers pass references such as turnoReferencia or usuarioReferencia explicitly.
        /// </summary>
        private readonly ITurnoRelatorioAppService _turnoRelatorioAppService;

        public TurnoRelatorioModuleService(ITurnoRelatorioAppService turnoRelatorioAppService) {
            _turnoRelatorioAppService = turnoRelatorioAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 36)]
        public Task<ResumoTurnoDto> ObterResumoTurno(string turnoReferencia) {
            // StartNew queues the lambda on the current task scheduler, and an exception from the
            // application service faults the returned task instead of being thrown here.
            return Task.Factory.StartNew(() => {
                return _turnoRelatorioAppService.ObterResumoTurno(turnoReferencia);
            });
        }

        /// <summary>
        /// Carries no Permissao attribute, unlike ObterResumoTurno and
        /// ObterConferenciaTurnoSintetico.
        /// </summary>
        public Task<ConferenciaTurnoDto> ObterConferenciaTurno(string turnoReferencia) {
            return Task.Factory.StartNew(() => {
                return _turnoRelatorioAppService.ObterConferenciaTurno(turnoReferencia);
            });
        }

        /// <summary>
        /// Filters by an explicit user reference and date range, and all three values go through
        /// unchanged.
        /// </summary>
        public Task<List<ConferenciaTurnoDto>> ObterListaConferenciaTurno(string usuarioReferencia, DateTime dataInicial, DateTime dataFinal) {
            return Task.Factory.StartNew(() => {
                return _turnoRelatorioAppService.ObterListaConferenciaTurno(usuarioReferencia, dataInicial, dataFinal);
            });
        }

        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 36)]
        public Task<ConferenciaTurnoSinteticoDto> ObterConferenciaTurnoSintetico(string turnoReferencia) {
            return Task.Factory.StartNew(() => {
                return _turnoRelatorioAppService.ObterConferenciaTurnoSintetico(turnoReferencia);
            });
        }

        /// <summary>
        /// The only method here not keyed by a shift or user reference; the date range alone
        /// selects the data.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 36)]
        public Task<IEnumerable<SangriasSuprimentosPeriodoDto>> ObterSangriasSuprimentosPeriodo(DateTime dataInicial, DateTime dataFinal) {
            return Task.Factory.StartNew(() => {
                return _turnoRelatorioAppService.ObterSangriasSuprimentosPeriodo(dataInicial, dataFinal);
            });
        }

        [Permissao(SecurityAction.Demand, Modulo = 67, Direito = 36)]
        public Task<ResumoConferenciaTurnoDto> ObterResumoConferenciaTurno(string turnoReferencia) {
            return Task.Factory.StartNew(() => {
                return _turnoRelatorioAppService.ObterResumoConferenciaTurno(turnoReferencia);
            });
        }
    }
}
