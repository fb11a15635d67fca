/*
 * Application service for the company's production schedules (ProgramacaoIndustria). It creates
 * and updates them from DTOs, and it runs paged searches filtered by company and status. It also
 * fills DTOs with the company's active holidays and its work schedule, builds print and timeline
 * views, and applies the Inutilizar and Concluir state changes. Reads go through the injected read
 * repositories and writes through the single write repository. The company id comes from the
 * caller's identity, except for the print view, which uses the company stored on the schedule.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.Feriados;
using MelriRa.Application.Core.Projections.IndustriasProjection.JornadasTrabalho;
using MelriRa.Application.Core.Projections.IndustriasProjection.Programacoes;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Feriados;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

#endregion

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    public class ProgramacaoIndustriaAppService : IProgramacaoIndustriaAppService,
        IAdicionarEmpresaAppService<ProgramacaoIndustriaDto>,
        IAtualizarEmpresaAppService<ProgramacaoIndustriaDto>,
        IReferenciaAtualizarEmpresaAppService<ProgramacaoIndustriaDto>,
        IReferenciaEmpresaAppService<ProgramacaoIndustriaDto>
    {
        /// <summary>
        /// Reads and writes of schedules use separate repositories; holidays, work schedules and
        /// production orders are only ever read here.
        /// </summary>
        private readonly IRepositoryRead<ProgramacaoIndustria> _programacaoIndustriaRepositoryRead;
        private readonly IRepositoryBaseWrite<ProgramacaoIndustria> _programacaoIndustriaRepositoryWrite;
        private readonly IRepositoryRead<Feriado> _feriadoRepositoryRead;
        private readonly IRepositoryRead<JornadaTrabalho> _jornadaTrabalhoRepositoryRead;
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;

        public ProgramacaoIndustriaAppService(IRepositoryRead<ProgramacaoIndustria> programacaoIndustriaRepositoryRead,
            IRepositoryBaseWrite<ProgramacaoIndustria> programacaoIndustriaRepositoryWrite,
            IRepositoryRead<Feriado> feriadoRepositoryRead,
            IRepositoryRead<JornadaTrabalho> jornadaTrabalhoRepositoryRead,
            IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead)
        {
            _programacaoIndustriaRepositoryRead = programacaoIndustriaRepositoryRead;
            _programacaoIndustriaRepositoryWrite = programacaoIndustriaRepositoryWrite;
            _feriadoRepositoryRead = feriadoRepositoryRead;
            _jornadaTrabalhoRepositoryRead = jornadaTrabalhoRepositoryRead;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
        }

        /// <summary>
        /// Accepts only a non-null DTO that is still transient, so it must not carry an existing
        /// id. Morfar stamps the caller's company and user name onto the new entity, and the result
        /// is the DTO projected back from that entity after AddAsync.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> Adicionar(ProgramacaoIndustriaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(ProgramacaoIndustriaDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(ProgramacaoIndustriaDto).Name));

            var programacaoIndustria = ProgramacaoIndustriaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);

            await _programacaoIndustriaRepositoryWrite.AddAsync(programacaoIndustria);

            return ProgramacaoIndustriaProjection.ProjectedAsDto(programacaoIndustria);
        }

        /// <summary>
        /// The mirror of Adicionar: the DTO must not be transient. The stored schedule is loaded by
        /// the parsed id and merged through its Atualizar method before saving. The returned DTO is
        /// projected from the incoming morphed entity, not from the merged stored one.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> Atualizar(ProgramacaoIndustriaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(ProgramacaoIndustriaDto));
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, nameof(ProgramacaoIndustriaDto)));

            var programacao = ProgramacaoIndustriaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);

            var programacaoEmBanco = _programacaoIndustriaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            await _programacaoIndustriaRepositoryWrite.UpdateAsync(programacaoEmBanco.Atualizar(programacao));

            return ProgramacaoIndustriaProjection.ProjectedAsDto(programacao);
        }

        /// <summary>
        /// pesquisa.Informacao must be a PesquisaIndustriaDto. The 'as' cast yields null otherwise,
        /// and reading Situacao on the next line then throws.
        /// </summary>
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaIndustria = pesquisa.Informacao as PesquisaIndustriaDto;

            // The filter is built as company first, then the status code from the search DTO, with
            // the free-text Informacao passed separately to the repository's Find.
            return await Pesquisar(ProgramacaoIndustriaSpecification.PorSituacao(EntityBaseEmpresaSpecification<ProgramacaoIndustria>.PorEmpresa(usuarioIdentity.IdEmpresa), pesquisaIndustria.Situacao.Codigo), pesquisaIndustria.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Results are sorted by DataHoraInicial descending, so the newest schedules come first.
        /// Defaults are page 1 with 30 items.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<ProgramacaoIndustria> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await _programacaoIndustriaRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending, x => x.DataHoraInicial);

            return PaginaProjection.ProjectedAsDto(page, ProgramacaoIndustriaProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Enriches a DTO before editing. A saved schedule sent without items is replaced entirely
        /// by the stored version, so any other fields the caller sent are dropped. dto.Itens must
        /// be non-null for Any to run.
        /// </summary>
        public Task<ProgramacaoIndustriaDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, ProgramacaoIndustriaDto dto)
        {
            if (!dto.Itens.Any() && !dto.IsTransient())
            {
                dto = ProgramacaoIndustriaProjection.ProjectedAsDto(_programacaoIndustriaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id)));
            }


            // Holidays and the work schedule are attached on every call, whether or not the DTO
            // was reloaded.
            dto.Feriados = FeriadoProjection.ProjectedAsCollectionDto(_feriadoRepositoryRead.Find(EntityEmpresaSpecification<Feriado>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)));

            var jornada = _jornadaTrabalhoRepositoryRead.FindOne(EntityBaseEmpresaSpecification<JornadaTrabalho>.PorEmpresa(usuarioIdentity.IdEmpresa));
            // A company without a work schedule cannot get a DTO at all; this throws instead of
            // returning a partial result.
            if (jornada.IsNull())
                throw new Exception("Não existe 'Jornada de trabalho' cadastrada!");
            dto.JornadaTrabalho = JornadaTrabalhoProjection.ProjectedAsDto(jornada);

            // All the work above has already run synchronously; the task only hands back the
            // finished DTO.
            return Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Builds a blank DTO prefilled with the company's active holidays and its work schedule,
        /// and throws as AtualizarDto does when no work schedule exists.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new ProgramacaoIndustriaDto());
        }

        public ImpressoProgramacaoDto ObterImpressoProgramacaoDto(string programacaoIndustriaReferencia)
        {
            // The id comes from a string reference parsed by HelperObjectId before lookup.
            var programacao = _programacaoIndustriaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(programacaoIndustriaReferencia));

            // All production orders referenced by the schedule's items are fetched in one GetIn
            // call rather than one query per item.
            var ordensProducao = _ordemProducaoRepositoryRead.GetIn(x => x.Id, programacao.Itens.Select(x => x.OrdemProducaoReferencia));

            // Holidays and the work schedule are looked up by the schedule's own
            // EmpresaReferencia, not by any caller identity.
            var feriados = _feriadoRepositoryRead.Find(EntityEmpresaSpecification<Feriado>.AtivoPorEmpresa(programacao.EmpresaReferencia));

            var jornadaTrabalho = _jornadaTrabalhoRepositoryRead.FindOne(EntityBaseEmpresaSpecification<JornadaTrabalho>.PorEmpresa(programacao.EmpresaReferencia));

            // CalculoProducao is given only the holidays and the work schedule's DiasTrabalho;
            // ImpressoProgramacao combines it with the schedule and its orders.
            return ProgramacaoIndustriaProjection.ProjectedAsDto(new ImpressoProgramacao(programacao, ordensProducao, new CalculoProducao(feriados, jornadaTrabalho.DiasTrabalho)));
        }

        /// <summary>
        /// This is an iterator, so no query runs and the exception below is not thrown until the
        /// caller starts enumerating. Each enumeration repeats all the queries.
        /// </summary>
        public IEnumerable<ImpressoProgramacaoDto> ObterProgramacaoTimeline(string idEmpresa)
        {
            // Only schedules of this company whose status code is 1 are included.
            var programacoes = _programacaoIndustriaRepositoryRead.Find(ProgramacaoIndustriaSpecification.PorSituacao(EntityBaseEmpresaSpecification<ProgramacaoIndustria>.PorEmpresa(idEmpresa), 1));

            if (!programacoes.Any())
                throw new Exception("Não existe 'Programação' com situação 'Aguardando'!");

            // Orders for every item of every selected schedule are loaded in one query and shared
            // by all the ImpressoProgramacao instances.
            var ordensProducao = _ordemProducaoRepositoryRead.GetIn(x => x.Id, programacoes.SelectMany(i => i.Itens.Select(x => x.OrdemProducaoReferencia)));

            var feriados = _feriadoRepositoryRead.Find(EntityEmpresaSpecification<Feriado>.AtivoPorEmpresa(idEmpresa));

            var jornadaTrabalho = _jornadaTrabalhoRepositoryRead.FindOne(EntityBaseEmpresaSpecification<JornadaTrabalho>.PorEmpresa(idEmpresa));

            foreach (var programacao in programacoes)
            {
                // A fresh CalculoProducao is created for each schedule from the same holidays and
                // working days.
                var impressoProgramacao = new ImpressoProgramacao(programacao, ordensProducao, new CalculoProducao(feriados, jornadaTrabalho.DiasTrabalho));

                yield return ProgramacaoIndustriaProjection.ProjectedAsDto(impressoProgramacao);
            }
        }

        /// <summary>
        /// Loads the schedule and lets the entity's Inutilizar produce the updated instance from
        /// the user name and observation. That instance is the one both persisted and returned.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> Inutilizar(string programacaoReferencia, string observacao, string nomeUsuario)
        {
            var programacao = _programacaoIndustriaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(programacaoReferencia));

            var programacaoInutilizada = programacao.Inutilizar(nomeUsuario, observacao);

            await _programacaoIndustriaRepositoryWrite.UpdateAsync(programacaoInutilizada);

            return ProgramacaoIndustriaProjection.ProjectedAsDto(programacaoInutilizada);
        }

        /// <summary>
        /// Same load, change, save and project sequence as Inutilizar, using the entity's Concluir
        /// method.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> Concluir(string programacaoReferencia, string observacao, string nomeUsuario)
        {
            var programacao = _programacaoIndustriaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(programacaoReferencia));

            var programacaoConcluida = programacao.Concluir(nomeUsuario, observacao);

            await _programacaoIndustriaRepositoryWrite.UpdateAsync(programacaoConcluida);

            return ProgramacaoIndustriaProjection.ProjectedAsDto(programacaoConcluida);
        }

        /// <summary>
        /// The blocking FindOne runs inside Task.Factory.StartNew so that the method can be
        /// awaited.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> ObterPorOrdemProducaoId(string ordemProducaoId, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The filter narrows by company, then by the parsed production-order id, then
                // excludes schedules whose status code is 12. FindOne returns a single match even
                // if several schedules reference the same order.
                var spec = ProgramacaoIndustriaSpecification.PorSituacaoDiferente(ProgramacaoIndustriaSpecification.PorOrdemProducao(EntityBaseEmpresaSpecification<ProgramacaoIndustria>
                        .PorEmpresa(idEmpresa), HelperObjectId.TryParseReferencia(ordemProducaoId)), 12);

                return ProgramacaoIndustriaProjection.ProjectedAsDto(_programacaoIndustriaRepositoryRead.FindOne(spec));
            });
        }

    }
}
