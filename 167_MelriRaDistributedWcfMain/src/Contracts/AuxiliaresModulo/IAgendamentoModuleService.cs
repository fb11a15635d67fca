/*
 * Declares the WCF contract for AgendamentoDto records: lookups by a set of dates, by person, by
 * user and period, and operations that add, update, check overlaps for and cancel recurring
 * series. It also inherits the operations of IAdicionar and IAtualizar closed over AgendamentoDto,
 * so one endpoint exposes them all. Every operation declares ApplicationServiceError as a fault,
 * so errors of that type reach the caller as FaultException<ApplicationServiceError>.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAgendamentoModuleService : IAdicionar<AgendamentoDto>, IAtualizar<AgendamentoDto>
    {
        /// <summary>
        /// Takes a set of individual dates rather than a start and end. The returned sequence is
        /// enumerated when the reply is serialized.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> Pesquisar(IEnumerable<DateTime> datas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> ObterListaAgendamentos(string usuarioReferencia, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto motivo, CodigoDescricaoDto status);

        /// <summary>
        /// This is synchronous unlike most neighbours. WCF exposes synchronous and Task-based
        /// operations the same way on the wire, so the choice only changes how the service
        /// implementation runs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AgendamentoDto ObterPorId(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> ObterListaAgendamentosPeriodo(string usuarioReferencia, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Returns a sequence of AgendamentoDto, not a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AgendamentoDto> PossuiAgendamentoDoUsuarioNoPeriodo(string usuarioReferencia, DateTime dataInicial, DateTime dataFinal);

        #region Recorrência

        /// <summary>
        /// Takes the base record separately from the occurrences and returns the resulting records
        /// as a sequence.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> AdicionarRecorrenciaAsync(AgendamentoDto dtoBase, IEnumerable<AgendamentoDto> ocorrencias);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> AtualizarProximosDaSerieAsync(AgendamentoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AgendamentoDto> ObterSobreposicoesDaRecorrencia(string usuarioReferencia, IEnumerable<AgendamentoDto> ocorrencias);

        /// <summary>
        /// The series is named by a reference string and a start date, and the operation returns a
        /// long.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long CancelarSerie(string serieReferencia, DateTime aPartirDe);

        #endregion Recorrência
    }
}
