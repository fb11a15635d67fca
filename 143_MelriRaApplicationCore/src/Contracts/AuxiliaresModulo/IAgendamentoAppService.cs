/*
 * Declares the scheduling contract on AgendamentoDto. It inherits IAdicionarEmpresaAppService and
 * IAtualizarEmpresaAppService for that DTO. It adds searches by a list of dates, by person, and by
 * user and period, plus operations on series of occurrences. The searches by dates and by person,
 * AdicionarRecorrencia and AtualizarProximosDaSerie return Tasks; the other queries return results
 * directly, and CancelarSerie returns a long.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IAgendamentoAppService: IAdicionarEmpresaAppService<AgendamentoDto>,
        IAtualizarEmpresaAppService<AgendamentoDto>
    {
        Task<IEnumerable<AgendamentoDto>> Pesquisar(IEnumerable<DateTime> datas, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia);
        /// <summary>
        /// Unlike ObterListaAgendamentosPeriodo below, this takes a motivo and a status as
        /// CodigoDescricaoDto filters. Both methods take the caller's identity.
        /// </summary>
        IEnumerable<AgendamentoDto> ObterListaAgendamentos(string usuarioReferencia, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto motivo, CodigoDescricaoDto status, IUsuarioIdentity usuarioIdentity);
        AgendamentoDto ObterPorId(string id);
        IEnumerable<AgendamentoDto> ObterListaAgendamentosPeriodo(string usuarioReferencia, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Despite its Possui prefix, this returns a sequence of AgendamentoDto rather than a bool.
        /// It takes no user identity.
        /// </summary>
        IEnumerable<AgendamentoDto> PossuiAgendamentoDoUsuarioNoPeriodo(string usuarioReferencia, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Receives a base DTO and a separate sequence of occurrences, and returns the resulting
        /// sequence asynchronously. ObterSobreposicoesDaRecorrencia takes the same kind of
        /// occurrence sequence for a user.
        /// </summary>
        Task<IEnumerable<AgendamentoDto>> AdicionarRecorrencia(AgendamentoDto dtoBase, IEnumerable<AgendamentoDto> ocorrencias, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<AgendamentoDto>> AtualizarProximosDaSerie(AgendamentoDto dto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Verifica se o usuário possui agendamentos no mesmo período das ocorrências propostas.
        /// </summary>
        IEnumerable<AgendamentoDto> ObterSobreposicoesDaRecorrencia(string usuarioReferencia, IEnumerable<AgendamentoDto> ocorrencias);

        /// <summary>
        /// Cancela (desativa) todos os agendamentos ativos de uma série a partir de uma data.
        /// </summary>
        long CancelarSerie(string serieReferencia, DateTime aPartirDe, IUsuarioIdentity usuarioIdentity);
    }
}
