/*
 * Application service for export declarations: creating, updating, paged searches by active or
 * inactive status within the user's company, and preparing a DTO with the lookup lists a form
 * needs. Adicionar and Atualizar share one path: validate the DTO, load the referenced movements
 * by id, keep only export output invoices, project everything into an entity, write it and project
 * the entity back to a DTO. Both searches delegate to the private Pesquisar and differ only in the
 * company-scoped specification.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class DeclaracaoExportacaoAppService : IDeclaracaoExportacaoAppService
    {
        private readonly IRepositoryWrite<DeclaracaoExportacao> _declaracaoExportacaoRepositoryWrite;
        private readonly IRepositoryRead<DeclaracaoExportacao> _declaracaoExportacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        public DeclaracaoExportacaoAppService(IRepositoryWrite<DeclaracaoExportacao> declaracaoExportacaoRepositoryWrite, IRepositoryRead<DeclaracaoExportacao> declaracaoExportacaoRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
        {
            _declaracaoExportacaoRepositoryWrite = declaracaoExportacaoRepositoryWrite;
            _declaracaoExportacaoRepositoryRead = declaracaoExportacaoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        #region - CrudEmpresaAppService -
        public async Task<DeclaracaoExportacaoDto> Adicionar(DeclaracaoExportacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(dto, "dto");
            // Only a transient DTO, one not yet persisted, may be added; Atualizar applies the
            // opposite check.
            Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, "dto"));
            // Each invoice id goes through ObjectId.Parse, which throws FormatException on a
            // malformed string.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, dto.NotasFiscaisEletronicasSaidaExportacao.Select(a => ObjectId.Parse(a.Id)));
            // OfType keeps only movements that are NotaFiscalEletronicaSaidaExportacao, so ids
            // pointing at other movement kinds drop out silently instead of failing.
            var declaracaoExportacao = DeclaracaoExportacaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa, movimentacoes.OfType<NotaFiscalEletronicaSaidaExportacao>());
            _declaracaoExportacaoRepositoryWrite.Add(declaracaoExportacao);
            // The returned DTO is projected from the entity just written, wrapped in a task
            // started with Task.Factory.StartNew.
            return await Task.Factory.StartNew(() => DeclaracaoExportacaoProjection.ProjectedAsDto(declaracaoExportacao));
        }

        /// <summary>
        /// Defaults are page 1 with 30 items; the specification limits results to active
        /// declarations of the user's company.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<DeclaracaoExportacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<DeclaracaoExportacao> specification, string informacao, short pagina, short tamanho)
        {
            var page = await _declaracaoExportacaoRepositoryRead.Find(specification,
                informacao, pagina, tamanho);

            // Page metadata and the projected list are combined, so callers get both the items and
            // the paging data of the repository page.
            return PaginaProjection.ProjectedAsDto(page, DeclaracaoExportacaoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        public async Task<PaginaEntityDto> PesquisarInativos(Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<DeclaracaoExportacao>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        public async Task<DeclaracaoExportacaoDto> Atualizar(DeclaracaoExportacaoDto dto, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(dto, "dto");
            // Updating requires a DTO that is not transient, that is, one that already has an
            // identity.
            Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "dto"));
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, dto.NotasFiscaisEletronicasSaidaExportacao.Select(a => ObjectId.Parse(a.Id)));
            var declaracaoExportacao = DeclaracaoExportacaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa, movimentacoes.OfType<NotaFiscalEletronicaSaidaExportacao>());
            // The entity is rebuilt from the DTO and the reloaded movements rather than merged
            // with the stored one, so Update receives the full state the caller sent.
            _declaracaoExportacaoRepositoryWrite.Update(declaracaoExportacao);
            return await Task.Factory.StartNew(() => DeclaracaoExportacaoProjection.ProjectedAsDto(declaracaoExportacao));
        }
        #endregion

        #region - IReferenciaEmpresaAppService -
        public async Task<DeclaracaoExportacaoDto> ObterDto(Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            // Starts from an empty DTO and lets AtualizarDto fill in the lookup lists.
            var dto = new DeclaracaoExportacaoDto();
            return await AtualizarDto(usuarioIdentity, dto);
        }

        public async Task<DeclaracaoExportacaoDto> AtualizarDto(Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity, DeclaracaoExportacaoDto dto)
        {
            // Mutates and returns the same dto instance; the three lists come from the static
            // Dados of each type, so they do not depend on the user or company.
            dto.TiposDocumentoExportacao = CodigoDescricaoProjection.ProjectedAsCollectionDto(TiposDocumentoExportacao.Dados);
            dto.TiposNaturezaExportacao = CodigoDescricaoProjection.ProjectedAsCollectionDto(TiposNaturezaExportacao.Dados);
            dto.TiposConhecimentoEmbarque = CodigoDescricaoProjection.ProjectedAsCollectionDto(TiposConhecimentoEmbarque.Dados);
            return await Task.Factory.StartNew(() => dto);
        }
        #endregion
    }
}
