/*
 * Application service for SequenciaMovimentacao records. It checks incoming DTOs, turns them into
 * domain entities under the caller's company and writes them through the write repository, then
 * projects the entity back to a DTO. Searches go through the read repository, filtered by company
 * and by active or inactive state, and return a page DTO. The service keeps no state beyond the
 * two injected repositories.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Projections;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Linq.Expressions;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Helper.Extensions;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class SequenciaMovimentacaoAppService : ISequenciaMovimentacaoAppService
    {
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRepositoryEmpresaRead<SequenciaMovimentacao> _sequenciaMovimentacaoRepositoryRead;


        public SequenciaMovimentacaoAppService(ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IRepositoryEmpresaRead<SequenciaMovimentacao> sequenciaMovimentacaoRepositoryRead)
        {
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
        }

        public async Task<SequenciaMovimentacaoDto> Adicionar(SequenciaMovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // A new record must be transient, so a DTO that already carries an identity is
            // rejected here.
            AssertionConcern.AssertArgumentNotNull(dto, nameof(SequenciaMovimentacaoDto));
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, nameof(SequenciaMovimentacaoDto)));

            // The company comes from the logged-in user's IdEmpresa, not from the DTO.
            var sequenciaMovimentacao = SequenciaMovimentacaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
            _sequenciaMovimentacaoRepositoryWrite.Add(sequenciaMovimentacao);

            // The returned DTO is projected on a thread-pool task from the entity just handed to
            // Add, not from a fresh read.
            return await Task.Factory.StartNew(() => SequenciaMovimentacaoProjection.ProjectedAsDto(sequenciaMovimentacao));
        }

        public async Task<SequenciaMovimentacaoDto> Atualizar(SequenciaMovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(SequenciaMovimentacaoDto));
            // An update is the reverse of Adicionar: a transient DTO fails this check.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), nameof(SequenciaMovimentacaoDto));

            var sequenciaMovimentacao = SequenciaMovimentacaoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
            _sequenciaMovimentacaoRepositoryWrite.Update(sequenciaMovimentacao);

            return await Task.Factory.StartNew(() => SequenciaMovimentacaoProjection.ProjectedAsDto(sequenciaMovimentacao));
        }

        /// <summary>
        /// With the defaults this returns the first page of 30 active records of the caller's
        /// company.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<SequenciaMovimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<SequenciaMovimentacao>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Both searches share this method: the specification sets company and state, informacao
        /// goes to Find as the search text, and pagina and tamanho choose the page.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<SequenciaMovimentacao> specification, string informacao, short pagina, short tamanho)
        {
            var sequenciaMovimentacaossPage = await _sequenciaMovimentacaoRepositoryRead.Find(specification, informacao, pagina, tamanho);
            // The page's items are projected to DTOs and wrapped with the page data from the
            // repository result.
            return PaginaProjection.ProjectedAsDto(sequenciaMovimentacaossPage, SequenciaMovimentacaoProjection.ProjectedAsCollectionDto(sequenciaMovimentacaossPage.Lista));
        }
    }
}
