/*
 * Manages appointments (Agendamento) on behalf of a signed-in user's company. Incoming DTOs are
 * stamped with the company reference and turned into entities through AgendamentoProjection, then
 * written through the write repository. Queries compose AgendamentoSpecification filters, run them
 * on the read repository and project the results back to DTOs. Recurring appointments form a
 * series that shares a freshly generated reference and is numbered by start time. Later members of
 * a series can be rewritten or cancelled in bulk from a given start. The class holds only its
 * injected repositories, so calls share no mutable state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class AgendamentoAppService : IAgendamentoAppService, IAdicionarEmpresaAppService<AgendamentoDto>, IAtualizarEmpresaAppService<AgendamentoDto>
    {
        private readonly IRepositoryRead<Agendamento> _agendamentoRepositoryRead;
        private readonly IRepositoryBaseWrite<Agendamento> _agendamentoRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        /// <summary>
        /// Cap checked against the occurrence list only, without the base appointment, so a series
        /// can hold 500 occurrences plus the base, 501 entries in total.
        /// </summary>
        private const int MaximoAgendamentosRecorrencia = 500;

        public AgendamentoAppService(IRepositoryRead<Agendamento> agendamentoRepositoryRead, IRepositoryBaseWrite<Agendamento> agendamentoRepositoryWrite, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _agendamentoRepositoryRead = agendamentoRepositoryRead;
            _agendamentoRepositoryWrite = agendamentoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
        }

        /// <summary>
        /// Persists a new appointment and returns a projection of the entity that was just written,
        /// not a re-read from the repository.
        /// </summary>
        public async Task<AgendamentoDto> Adicionar(AgendamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            Agendamento agendamento = Morfar(dto, usuarioIdentity);

            await _agendamentoRepositoryWrite.AddAsync(agendamento);

            return AgendamentoProjection.ProjectedAsDto(agendamento);
        }

        public async Task<AgendamentoDto> Atualizar(AgendamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            Agendamento agendamento = Morfar(dto, usuarioIdentity);

            await _agendamentoRepositoryWrite.UpdateAsync(agendamento);

            return AgendamentoProjection.ProjectedAsDto(agendamento);
        }

        /// <summary>
        /// Writes the identity's company into the caller's DTO before conversion, so any company
        /// the client sent is overwritten and the caller's object is changed too.
        /// </summary>
        private Agendamento Morfar(AgendamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            dto.EmpresaReferencia = usuarioIdentity.IdEmpresa;
            return AgendamentoProjection.Morfar(dto);
        }

        private UsuarioBase ObterUsuario(IUsuarioIdentity usuarioIdentity)
        {
            return _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// The dates feed datasArray[0] directly, so an empty sequence throws
        /// IndexOutOfRangeException before any query runs.
        /// </summary>
        public async Task<IEnumerable<AgendamentoDto>> Pesquisar(IEnumerable<DateTime> datas, IUsuarioIdentity usuarioIdentity)
        {
            Configuracao configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            UsuarioBase usuarioEmpresa = ObterUsuario(usuarioIdentity);

            // A TipoAgendamento ComboBox value of 2 scopes the search to the whole company; any
            // other value restricts it to the user found by name.
            Specification<Agendamento> specification = ((ComboBox)configuracao.Geral.TipoAgendamento).Valor == 2 ? 
            AgendamentoSpecification.PorEmpresa(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) : AgendamentoSpecification.PorUsuario(usuarioEmpresa.Id);

            DateTime[] datasArray = datas.ToArray();

            ISpecification<Agendamento> periodoSpecification =
                AgendamentoSpecification.Or(AgendamentoSpecification.PorDataHoraInicial(datasArray[0]),
                    AgendamentoSpecification.PorDataHoraFinal(datasArray[0]));

            // Folds every further date into the OR chain; for dates d0, d1 and d2 the result is
            // ((((start d0 or end d0) or start d1) or end d1) or start d2) or end d2.
            for (int i = 1; i < datasArray.Length; i++)
            {
                periodoSpecification = AgendamentoSpecification.Or(AgendamentoSpecification.Or(periodoSpecification, AgendamentoSpecification.PorDataHoraInicial(datasArray[i])), AgendamentoSpecification.PorDataHoraFinal(datasArray[i]));
            }

            // The company or user scope is ANDed with the date chain, and the combined filter is
            // then wrapped in PorNaoCancelado when the query runs.
            specification = AgendamentoSpecification.And(specification, periodoSpecification);

            IEnumerable<Agendamento> agendamentos =
                await _agendamentoRepositoryRead.FindAsync(AgendamentoSpecification.PorNaoCancelado(specification));

            return AgendamentoProjection.ProjectedAsCollectionDto(agendamentos);
        }

        /// <summary>
        /// Has no company or identity scope; it filters only by the parsed person reference,
        /// PorNaoCancelado, and PorDataHoraInicialMaiorQue and PorDataHoraFinalMenorQue bounds.
        /// </summary>
        public async Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia)
        {
            Specification<Agendamento> specification = AgendamentoSpecification.PorDataHoraFinalMenorQue(
                AgendamentoSpecification.PorDataHoraInicialMaiorQue(
                    AgendamentoSpecification.PorNaoCancelado(
                        AgendamentoSpecification.PorPessoa(
                            HelperObjectId.TryParseReferencia(
                                pessoaReferencia))),
                    dataInicial), dataFinal);

            IEnumerable<Agendamento> agendamentos = await _agendamentoRepositoryRead.FindAsync(specification);

            return AgendamentoProjection.ProjectedAsCollectionDto(agendamentos);
        }

        /// <summary>
        /// When usuarioReferencia is given, ObjectId.Parse throws FormatException on an invalid
        /// string. Filtering by user happens in memory after the query, by matching each DTO's
        /// UsuarioReferencia against the loaded user's Id text.
        /// </summary>
        public IEnumerable<AgendamentoDto> ObterListaAgendamentos(string usuarioReferencia, string pessoaReferencia,
            DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto motivo, CodigoDescricaoDto status, IUsuarioIdentity usuarioIdentity)
        {
            List<UsuarioBase> usuarios = string.IsNullOrEmpty(usuarioReferencia)
                ? _usuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu())
                    .ToListEmptyWhenNull()
                : new List<UsuarioBase> {_usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia))};

            UsuarioBase usuarioFiltroAgendamento = usuarios.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(usuarioReferencia)));

            // The person reference is passed as a string here, and cancelled appointments are not
            // excluded by this specification.
            Specification<Agendamento> specification = AgendamentoSpecification.PorDataHoraFinalMenorQue(AgendamentoSpecification.PorDataHoraInicialMaiorQue(AgendamentoSpecification.PorPessoa(pessoaReferencia), dataInicial), dataFinal);

            if (motivo.Descricao != "Todos")
            {
                specification = AgendamentoSpecification.PorMotivo(specification, motivo.Codigo);
            }

            if (status.Descricao != "Todos")
            {
                specification = AgendamentoSpecification.PorStatus(specification, status.Codigo);
            }

            IEnumerable<AgendamentoDto> agendamentos = AgendamentoProjection.ProjectedAsCollectionDto(_agendamentoRepositoryRead.Find(specification));

            // Without a user reference, every appointment is returned ordered by start time; with
            // one, only that user's appointments are kept, in the same order.
            return string.IsNullOrEmpty(usuarioReferencia) ? agendamentos.OrderBy(x => x.DataHoraInicial) : agendamentos.Where(x => x.UsuarioReferencia.Equals(usuarioFiltroAgendamento.Id.ToString())).OrderBy(x => x.DataHoraInicial);
        }

        public AgendamentoDto ObterPorId(string id)
        {
            return AgendamentoProjection.ProjectedAsDto(_agendamentoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(id)));
        }

        /// <summary>
        /// Start times are bounded by whole days: dataInicial is cut to midnight, so 14:30 becomes
        /// 00:00 of that day, and dataFinal.Date goes through ToFinalDia.
        /// </summary>
        public IEnumerable<AgendamentoDto> ObterListaAgendamentosPeriodo(string usuarioReferencia, string pessoaReferencia,
            DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            List<UsuarioBase> usuarios = string.IsNullOrEmpty(usuarioReferencia) ? _usuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu()).ToListEmptyWhenNull() : new List<UsuarioBase>() { _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia)) };

            UsuarioBase usuarioFiltroAgendamento = usuarios.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(usuarioReferencia)));

            Specification<Agendamento> specification = AgendamentoSpecification.PorDataHoraInicial(AgendamentoSpecification.PorPessoa(pessoaReferencia), dataInicial.Date, dataFinal.Date.ToFinalDia());
            IEnumerable<AgendamentoDto> agendamentos = AgendamentoProjection.ProjectedAsCollectionDto(_agendamentoRepositoryRead.Find(specification));

            return string.IsNullOrEmpty(usuarioReferencia) ? agendamentos.OrderBy(x => x.DataHoraInicial) : agendamentos.Where(x => x.UsuarioReferencia.Equals(usuarioFiltroAgendamento.Id.ToString())).OrderBy(x => x.DataHoraInicial);
        }

        /// <summary>
        /// Returns the matching appointments rather than a flag; callers test whether the
        /// collection is empty. It combines PorUsuario, PorSobreposicao over the period and
        /// PorNaoCancelado.
        /// </summary>
        public IEnumerable<AgendamentoDto> PossuiAgendamentoDoUsuarioNoPeriodo(string usuarioReferencia,
            DateTime dataInicial, DateTime dataFinal)
        {
            Specification<Agendamento> specification =
                AgendamentoSpecification.PorNaoCancelado(
                    AgendamentoSpecification.PorSobreposicao(
                        AgendamentoSpecification.PorUsuario(
                            HelperObjectId.TryParseReferencia(usuarioReferencia)),
                        dataInicial, dataFinal));

            return AgendamentoProjection.ProjectedAsCollectionDto(_agendamentoRepositoryRead.Find(specification));
        }

        /// <summary>
        /// Saves a base appointment plus its generated occurrences as one series. For example, a
        /// base on day 3 with occurrences on days 1 and 5 gets SeriePosicao 2, and SerieTotal is 3
        /// for all of them.
        /// </summary>
        public async Task<IEnumerable<AgendamentoDto>> AdicionarRecorrencia(AgendamentoDto dtoBase, IEnumerable<AgendamentoDto> ocorrencias, IUsuarioIdentity usuarioIdentity)
        {
            var ocorrenciasLista = ocorrencias.ToListEmptyWhenNull();

            // The occurrence sequence is converted first, so a null sequence becomes an empty list
            // and is caught by the "nothing generated" check.
            AssertionConcern.AssertArgumentNotNull(dtoBase, "Agendamento inválido para gerar a recorrência.");
            AssertionConcern.AssertArgumentTrue(ocorrenciasLista.Any(), "Nenhum agendamento foi gerado para a recorrência.");
            AssertionConcern.AssertArgumentTrue(ocorrenciasLista.Count <= MaximoAgendamentosRecorrencia, string.Format("A recorrência não pode gerar mais que {0} agendamentos.", MaximoAgendamentosRecorrencia));

            // A new series id is generated on every call, replacing any SerieReferencia the base
            // already carried.
            var serieReferencia = ObjectId.GenerateNewId().ToString();
            var historico = dtoBase.Recorrencias.ToListEmptyWhenNull();

            List<AgendamentoDto> todosOsAgendamentos = new List<AgendamentoDto> { dtoBase };
            todosOsAgendamentos.AddRange(ocorrenciasLista);

            // The base is sorted together with the occurrences, so its position follows its start
            // time and is not forced to first.
            List<AgendamentoDto> serie = todosOsAgendamentos.OrderBy(x => x.DataHoraInicial).ToList();

            for (int posicao = 0; posicao < serie.Count; posicao++)
            {
                AgendamentoDto agendamentoDaSerie = serie[posicao];
                agendamentoDaSerie.EmpresaReferencia = usuarioIdentity.IdEmpresa;
                agendamentoDaSerie.SerieReferencia = serieReferencia;
                agendamentoDaSerie.SeriePosicao = posicao + 1;
                agendamentoDaSerie.SerieTotal = serie.Count;
                // Every member gets the same history list instance, taken from the base DTO.
                agendamentoDaSerie.Recorrencias = historico;
            }

            // Only the generated occurrences are reset; the base keeps its cancellation flag,
            // movement references and DavOsGerado value.
            foreach (AgendamentoDto recorrencia in ocorrenciasLista)
            {
                recorrencia.Cancelado = false;
                recorrencia.MovimentacaoReferencia = string.Empty;
                recorrencia.PosVendaMovimentacaoReferencia = string.Empty;
                recorrencia.DavOsGerado = 0;
            }

            // Transience is read from the DTO before conversion and decides whether the base is
            // inserted or updated. The occurrences are always inserted afterwards in a single
            // AddAsync call.
            bool novo = dtoBase.IsTransient();
            Agendamento agendamentoBase = AgendamentoProjection.Morfar(dtoBase);
            List<Agendamento> agendamentos = ocorrenciasLista.Select(x => AgendamentoProjection.Morfar(x)).ToList();

            if (novo)
            {
                await _agendamentoRepositoryWrite.AddAsync(agendamentoBase);
            }
            else
            {
                await _agendamentoRepositoryWrite.UpdateAsync(agendamentoBase);
            }

            await _agendamentoRepositoryWrite.AddAsync(agendamentos);

            List<Agendamento> todos = new List<Agendamento> { agendamentoBase };
            todos.AddRange(agendamentos);

            // The returned collection joins base and occurrences and is ordered by start time,
            // matching the numbering applied above.
            return AgendamentoProjection.ProjectedAsCollectionDto(todos.OrderBy(x => x.DataHoraInicial));
        }

        /// <summary>
        /// Propagates an edit to the later, non-cancelled members of the same company and series,
        /// starting from the edited start time. An appointment without a series yields an empty
        /// result and nothing is written.
        /// </summary>
        public async Task<IEnumerable<AgendamentoDto>> AtualizarProximosDaSerie(AgendamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            if (dto.SerieReferencia.IsNullOrEmpty())
            {
                return Enumerable.Empty<AgendamentoDto>();
            }

            Specification<Agendamento> specification = AgendamentoSpecification.PorNaoCancelado(
                AgendamentoSpecification.PorDataHoraInicialAPartirDe(
                    AgendamentoSpecification.PorSerie(
                        AgendamentoSpecification.PorEmpresa(
                            HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)),
                        HelperObjectId.TryParseReferencia(dto.SerieReferencia)),
                    dto.DataHoraInicial));

            var identificador = HelperObjectId.TryParseReferencia(dto.Id);
            // The edited appointment itself is removed by Id, so the caller must persist it
            // separately; only the other members are updated here.
            var agendamentos = (await _agendamentoRepositoryRead.FindAsync(specification)).ToListEmptyWhenNull().Where(x => !x.Id.Equals(identificador)).ToList();

            if (!agendamentos.Any())
            {
                return Enumerable.Empty<AgendamentoDto>();
            }

            var atualizados = agendamentos.Select(x => AplicarAlteracoesDaSerie(x, dto)).ToList();
            await _agendamentoRepositoryWrite.UpdateAsync(atualizados);

            return AgendamentoProjection.ProjectedAsCollectionDto(atualizados);
        }

        /// <summary>
        /// Keeps each occurrence's calendar day but takes the hour and minute from the DTO, with
        /// seconds set to zero. The duration is copied from the DTO, and the notification time is
        /// that many minutes before the new start. Example: an occurrence on day 12, a DTO from
        /// 14:30 to 15:15 and 10 notification minutes give 14:30 to 15:15 on day 12, with
        /// notification at 14:20.
        /// </summary>
        private static Agendamento AplicarAlteracoesDaSerie(Agendamento agendamento, AgendamentoDto dto)
        {
            var data = new DateTime(agendamento.DataHoraInicial.Year, agendamento.DataHoraInicial.Month, agendamento.DataHoraInicial.Day, dto.DataHoraInicial.Hour, dto.DataHoraInicial.Minute, 0);
            var dataFinal = data.Add(dto.DataHoraFinal - dto.DataHoraInicial);

            return agendamento
                .ComAssunto(dto.Assunto)
                .ComObservacao(dto.Observacao)
                .ComLabel(dto.Label)
                .ComStatus(dto.Status)
                .ComUsuarioReferencia(dto.UsuarioReferencia)
                .ComUsuarioNome(dto.UsuarioNome)
                .ComDataHoraInicial(data)
                .ComDataHoraFinal(dataFinal)
                .ComNotificar(dto.Notificar)
                .ComMinutosParaNotificar(dto.MinutosParaNotificar)
                .ComDataHoraNotificar(data.AddMinutes(dto.MinutosParaNotificar * -1))
                .Build();
        }

        /// <summary>
        /// Finds the user's existing non-cancelled appointments that clash with proposed
        /// occurrences, without saving anything. An empty proposal returns an empty result.
        /// </summary>
        public IEnumerable<AgendamentoDto> ObterSobreposicoesDaRecorrencia(string usuarioReferencia, IEnumerable<AgendamentoDto> ocorrencias)
        {
            var listaOcorrencias = ocorrencias.ToListEmptyWhenNull();

            if (!listaOcorrencias.Any())
            {
                return Enumerable.Empty<AgendamentoDto>();
            }

            // The repository query preselects by start time only, between the earliest proposed
            // start and the latest proposed end. The exact overlap test happens below, in memory.
            Specification<Agendamento> specification = AgendamentoSpecification.PorDataHoraInicialMenorOuIgual(
                AgendamentoSpecification.PorDataHoraInicialAPartirDe(
                    AgendamentoSpecification.PorNaoCancelado(
                        AgendamentoSpecification.PorUsuario(
                            HelperObjectId.TryParseReferencia(usuarioReferencia))),
                    listaOcorrencias.Min(x => x.DataHoraInicial)),
                listaOcorrencias.Max(x => x.DataHoraFinal));

            List<Agendamento> existentes = _agendamentoRepositoryRead.Find(specification).ToListEmptyWhenNull();

            if (!existentes.Any())
            {
                return Enumerable.Empty<AgendamentoDto>();
            }

            // The strict comparisons mean back-to-back appointments do not clash: one ending at
            // 10:00 and another starting at 10:00 are not reported.
            return AgendamentoProjection.ProjectedAsCollectionDto(
                existentes.Where(existente => listaOcorrencias.Any(nova => nova.DataHoraInicial < existente.DataHoraFinal && nova.DataHoraFinal > existente.DataHoraInicial))
                .OrderBy(x => x.DataHoraInicial));
        }

        /// <summary>
        /// Marks non-cancelled members of a company's series as cancelled, from aPartirDe onward,
        /// with a single field update. It returns AtualizarCampo's result, or 0 without touching
        /// anything when no series reference is given.
        /// </summary>
        public long CancelarSerie(string serieReferencia, DateTime aPartirDe, IUsuarioIdentity usuarioIdentity)
        {
            if (serieReferencia.IsNullOrEmpty())
            {
                return 0;
            }

            Specification<Agendamento> specification = AgendamentoSpecification.PorNaoCancelado(
                AgendamentoSpecification.PorDataHoraInicialAPartirDe(
                    AgendamentoSpecification.PorSerie(
                        AgendamentoSpecification.PorEmpresa(
                            HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)),
                        HelperObjectId.TryParseReferencia(serieReferencia)),
                    aPartirDe));

            return _agendamentoRepositoryWrite.AtualizarCampo(specification, x => x.Cancelado, true);
        }
    }
}
