/*
 * Exposes scheduling operations as a WCF service. Each operation first demands a Permissao check
 * for module 82 with its own right code. It then forwards its arguments to IAgendamentoAppService
 * and returns that result unchanged. Most calls also pass the caller's IUsuarioIdentity;
 * PesquisarPorPessoa, ObterPorId, PossuiAgendamentoDoUsuarioNoPeriodo and
 * ObterSobreposicoesDaRecorrencia pass none. The service holds no state beyond its two injected
 * references, and PerCall gives every request a new instance.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AgendamentoModuleService : IAgendamentoModuleService
    {
        /// <summary>
        /// Holds the identity of the caller for the current request, which most operations hand on
        /// to the application service.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IAgendamentoAppService _agendamentoAppService;

        /// <summary>
        /// There is no parameterless constructor, so WCF cannot build this class on its own; the
        /// host's instance provider supplies these arguments on each call.
        /// </summary>
        public AgendamentoModuleService(
            IUsuarioIdentity usuarioIdentity,
            IAgendamentoAppService agendamentoAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _agendamentoAppService = agendamentoAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 2)]
        public async Task<AgendamentoDto> AdicionarAsync(AgendamentoDto dto)
        {
            // Awaits the application task and returns its DTO; if that task faults, the exception
            // is rethrown here and fails this operation's task.
            return await _agendamentoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 3)]
        public async Task<AgendamentoDto> AtualizarAsync(AgendamentoDto dto)
        {
            return await _agendamentoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 1)]
        public async Task<IEnumerable<AgendamentoDto>> Pesquisar(IEnumerable<DateTime> datas)
        {
            return await _agendamentoAppService.Pesquisar(datas, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 1)]
        public async Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia)
        {
            // Unlike Pesquisar, no identity is passed; only the date range and the person
            // reference reach the application layer.
            return await _agendamentoAppService.PesquisarPorPessoa(dataInicial, dataFinal, pessoaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 36)]
        public Task<IEnumerable<AgendamentoDto>> ObterListaAgendamentos(
            string usuarioReferencia,
            string pessoaReferencia,
            DateTime dataInicial,
            DateTime dataFinal,
            CodigoDescricaoDto motivo,
            CodigoDescricaoDto status)
        {
            // StartNew runs the synchronous application call on a thread-pool thread and hands WCF
            // a task at once. An exception thrown inside the lambda faults the returned task
            // rather than escaping this method.
            return Task.Factory.StartNew(() => 
                _agendamentoAppService.ObterListaAgendamentos(usuarioReferencia, pessoaReferencia, dataInicial, dataFinal, motivo, status, _usuarioIdentity));
        }


        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 3)]
        public AgendamentoDto ObterPorId(string id)
        {
            // Runs synchronously on the request thread, and it demands the same right code as
            // AtualizarAsync rather than the one the searches use.
            return _agendamentoAppService.ObterPorId(id);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 36)]
        public Task<IEnumerable<AgendamentoDto>> ObterListaAgendamentosPeriodo(string usuarioReferencia, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => _agendamentoAppService.ObterListaAgendamentosPeriodo(usuarioReferencia, pessoaReferencia, dataInicial, dataFinal, _usuarioIdentity));
        }

        /// <summary>
        /// The result is the application service's DTO sequence, not a boolean.
        /// </summary>
        public IEnumerable<AgendamentoDto> PossuiAgendamentoDoUsuarioNoPeriodo(string usuarioReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return _agendamentoAppService.PossuiAgendamentoDoUsuarioNoPeriodo(usuarioReferencia, dataInicial, dataFinal);
        }

        // Recorrência
        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 2)]
        public async Task<IEnumerable<AgendamentoDto>> AdicionarRecorrenciaAsync(AgendamentoDto dtoBase, IEnumerable<AgendamentoDto> ocorrencias)
        {
            // The base DTO and all occurrences go in one call, so the whole series is handled by a
            // single application request.
            return await _agendamentoAppService.AdicionarRecorrencia(dtoBase, ocorrencias, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 3)]
        public async Task<IEnumerable<AgendamentoDto>> AtualizarProximosDaSerieAsync(AgendamentoDto dto)
        {
            return await _agendamentoAppService.AtualizarProximosDaSerie(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 1)]
        public IEnumerable<AgendamentoDto> ObterSobreposicoesDaRecorrencia(string usuarioReferencia, IEnumerable<AgendamentoDto> ocorrencias)
        {
            return _agendamentoAppService.ObterSobreposicoesDaRecorrencia(usuarioReferencia, ocorrencias);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 3)]
        public long CancelarSerie(string serieReferencia, DateTime aPartirDe)
        {
            // The long from the application service is returned unchanged, and aPartirDe is passed
            // through with no local check.
            return _agendamentoAppService.CancelarSerie(serieReferencia, aPartirDe, _usuarioIdentity);
        }
    }
}
