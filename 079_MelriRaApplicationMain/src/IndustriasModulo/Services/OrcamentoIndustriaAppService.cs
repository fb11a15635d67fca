/*
 * Application service for industry budgets (orçamentos) that converts incoming DTOs to domain
 * entities through OrcamentoIndustriaProjection, loads stored budgets from the read repository and
 * saves changes through the write repository. New budgets get their number from a per-company
 * movement sequence before they are built. Update, approval and history entries all load the
 * stored budget by its parsed reference and let the domain entity apply the change. A separate
 * path fills a DTO with lookup lists of active production phases and the company's active costs.
 * Searches are paged, filtered by company and status, and sorted by emission time.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.IndustriasProjection.Custos;
using MelriRa.Application.Core.Projections.IndustriasProjection.FasesProducao;
using MelriRa.Application.Core.Projections.IndustriasProjection.Orcamentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FasesProducao;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    /// <summary>
    /// Implements the generic company add, update and reference service interfaces, so callers can
    /// use it through them as well as through IOrcamentoIndustriaAppService.
    /// </summary>
    public class OrcamentoIndustriaAppService : IOrcamentoIndustriaAppService, IAdicionarEmpresaAppService<OrcamentoIndustriaDto>, IAtualizarEmpresaAppService<OrcamentoIndustriaDto>, IReferenciaEmpresaAppService<OrcamentoIndustriaDto>, IReferenciaAtualizarEmpresaAppService<OrcamentoIndustriaDto>
    {
        /// <summary>
        /// Reads and writes go through separate repositories. Phase and cost reads are used only to
        /// fill lookup lists.
        /// </summary>
        private readonly IOrcamentoIndustriaRepositoryRead _repositoryRead;
        private readonly IRepositoryWrite<OrcamentoIndustria> _repositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRepositoryRead<FaseProducao> _faseProducaoRepositoryRead;
        private readonly IRepositoryRead<Custo> _custoRepositoryRead;

        public OrcamentoIndustriaAppService(IOrcamentoIndustriaRepositoryRead repositoryRead, IRepositoryWrite<OrcamentoIndustria> repositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IRepositoryRead<FaseProducao> faseProducaoRepositoryRead, IRepositoryRead<Custo> custoRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _faseProducaoRepositoryRead = faseProducaoRepositoryRead;
            _custoRepositoryRead = custoRepositoryRead;
        }

        /// <summary>
        /// Creates a budget. The DTO must be transient, meaning it has no identity yet. The number
        /// is assigned before projection so the built entity carries it.
        /// </summary>
        public async Task<OrcamentoIndustriaDto> Adicionar(OrcamentoIndustriaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(OrcamentoIndustriaDto));
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, nameof(OrcamentoIndustriaDto)));

            // Draws the next SequenciaOrcamentoIndustria value for the caller's company. Each call
            // advances the sequence, even if the later add fails.
            dto.Numero = _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaOrcamentoIndustria>(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            // Morfar stamps the entity with the caller's company id and user name.
            var entity = OrcamentoIndustriaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            await _repositoryWrite.AddAsync(entity);

            return OrcamentoIndustriaProjection.ProjectedAsDto(entity);
        }

        /// <summary>
        /// Updates an existing budget. The DTO must not be transient, because its Id is used to
        /// load the stored record.
        /// </summary>
        public async Task<OrcamentoIndustriaDto> Atualizar(OrcamentoIndustriaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "OrcamentoIndustriaDto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "OrcamentoIndustriaDto"));

            var orcamento = OrcamentoIndustriaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            var daBase = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            // The stored entity receives the new values through its own Atualizar. However, the
            // entity built from the DTO, not the loaded one, is what gets written and returned
            // below.
            daBase.Atualizar(orcamento, usuarioIdentity.NomeUsuario);

            await _repositoryWrite.UpdateAsync(orcamento);

            return OrcamentoIndustriaProjection.ProjectedAsDto(orcamento);
        }




        /// <summary>
        /// Returns a blank DTO that already holds the lookup lists for a new-budget form.
        /// </summary>
        public async Task<OrcamentoIndustriaDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new OrcamentoIndustriaDto());
        }

        /// <summary>
        /// Fills an existing DTO in place and returns the same instance. Phases are filtered only
        /// by active status, while costs are also restricted to the caller's company.
        /// </summary>
        public async Task<OrcamentoIndustriaDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, OrcamentoIndustriaDto dto)
        {
            var fases = await _faseProducaoRepositoryRead.FindAsync(EntitySpecification<FaseProducao>.Ativo());
            var custos = await _custoRepositoryRead.FindAsync(EntityEmpresaSpecification<Custo>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            dto.FasesProducaoDto = FaseProducaoProjection.ProjectedAsCollectionDto(fases);
            dto.Custos = CustoProjection.ProjectedAsCollectionDto(custos);

            return dto;
        }




        /// <summary>
        /// Appends a history entry to a stored budget. The budget's reference must be non-empty,
        /// and it is parsed to locate the budget.
        /// </summary>
        public async Task<OrcamentoIndustriaDto> AdicionarHistorico(HistoricoOrcamentoIndustriaDto historico, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historico, "HistoricoOrcamentoIndustriaDto");
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(historico.OrcamentoIndustriaReferencia), string.Format(Messages.exception_Invalido, "HistoricoOrcamentoIndustriaDto"));

            var orcamento = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(historico.OrcamentoIndustriaReferencia));
            // The entry records the user name, observation and status converted through
            // SituacaoMovimentacaoProjection.
            var entity = HistoricoOrcamentoIndustria.Criar()
                .ComNomeUsuario(usuarioIdentity.NomeUsuario)
                .ComObservacao(historico.Observacao)
                .ComSituacao(SituacaoMovimentacaoProjection.Morfar(historico.Situacao))
                .Build();

            orcamento.AdicionarHistorico(entity);

            await _repositoryWrite.UpdateAsync(orcamento);

            return OrcamentoIndustriaProjection.ProjectedAsDto(orcamento);
        }





        /// <summary>
        /// pesquisa.Informacao must be a PesquisaIndustriaDto. With any other type, the as cast
        /// yields null and reading dto.Situacao throws.
        /// </summary>
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var dto = pesquisa.Informacao as PesquisaIndustriaDto;

            // Combines the company filter with a status filter on Situacao.Codigo. The free text
            // in dto.Informacao is passed on separately.
            return await Pesquisar(OrcamentoIndustriaSpecification.PorSituacao(EntityBaseEmpresaSpecification<OrcamentoIndustria>.PorEmpresa(usuarioIdentity.IdEmpresa), dto.Situacao.Codigo), dto.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// When called without page arguments, it returns page 1 with 30 items. Results are ordered
        /// by DataHoraEmissao descending, so the newest budgets come first.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<OrcamentoIndustria> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var entities = await _repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending, item => item.DataHoraEmissao);

            // Copies the paging data from the repository result and projects only the items in
            // Lista.
            return PaginaProjection.ProjectedAsDto(entities, OrcamentoIndustriaProjection.ProjectedAsCollectionDto(entities.Lista));
        }



        /// <summary>
        /// Approves a budget. The DTO is projected so the stored entity can compare against it in
        /// Aprovar. Unlike Atualizar, the loaded entity is the one saved and returned.
        /// </summary>
        public async Task<OrcamentoIndustriaDto> Aprovar(OrcamentoIndustriaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "OrcamentoIndustriaDto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "OrcamentoIndustriaDto"));

            var orcamento = OrcamentoIndustriaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            var daBase = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            daBase.Aprovar(orcamento, usuarioIdentity.NomeUsuario);

            await _repositoryWrite.UpdateAsync(daBase);

            return OrcamentoIndustriaProjection.ProjectedAsDto(daBase);
        }




        /// <summary>
        /// Synchronous lookup by reference that projects whatever GetById returns.
        /// </summary>
        public OrcamentoIndustriaDto ObterOrcamento(string orcamentoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return OrcamentoIndustriaProjection.ProjectedAsDto(_repositoryRead.GetById(HelperObjectId.TryParseReferencia(orcamentoReferencia)));
        }
    }
}
