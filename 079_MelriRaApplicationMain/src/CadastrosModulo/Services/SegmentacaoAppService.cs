/*
 * Manages segmentations directly against read and write repositories, without a generic base
 * class. Adding converts the DTO to an entity, stores it and returns it projected back to a DTO.
 * Updating rejects transient DTOs, unknown ids and the record described as 'Nenhum', then rebuilds
 * the entity through the factory. Activation and deactivation only set the DTO's flag and reuse
 * the update path, so the same checks apply to them. Reads load every record and filter in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class SegmentacaoAppService : ISegmentacaoAppService, IAdicionarAppService<SegmentacaoDto>
	{
		/// <summary>
		/// EhNenhum matches this description case-insensitively, so 'NENHUM' or 'nenhum' also
		/// count. A record with this description cannot be updated and is left out of ObterTodos.
		/// </summary>
		private const string DescricaoNenhum = "Nenhum";
		private readonly IRepositoryWrite<Segmentacao> _segmentacaoRepositoryWrite;
		private readonly ISegmentacaoRepositoryRead _segmentacaoRepositoryRead;

		public SegmentacaoAppService(IRepositoryWrite<Segmentacao> segmentacaoRepositoryWrite, ISegmentacaoRepositoryRead segmentacaoRepositoryRead)
		{
		    _segmentacaoRepositoryWrite = segmentacaoRepositoryWrite;
			_segmentacaoRepositoryRead = segmentacaoRepositoryRead;
		}

		public async Task<SegmentacaoDto> Adicionar(SegmentacaoDto dto)
		{
			AssertionConcern.AssertArgumentNotNull(dto, "SegmentacaoDto");
			var segmentacao = SegmentacaoProjection.Morfar(dto);
			_segmentacaoRepositoryWrite.Add(segmentacao);
			// The repository Add runs synchronously. Only the projection back to a DTO runs as a
			// separate task.
			return await Task.Factory.StartNew(() => SegmentacaoProjection.ProjectedAsDto(segmentacao));
		}

	    public async Task<SegmentacaoDto> Atualizar(SegmentacaoDto dto)
		{
			AssertionConcern.AssertArgumentNotNull(dto, "SegmentacaoDto");
			AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "SegmentacaoDto", "Segmentacao"));
			var segmentacao = Localizar(dto.Id);
			AssertionConcern.AssertArgumentNotNull(segmentacao, string.Format(Messages.exception_Invalido, "SegmentacaoDto", "Segmentacao"));
			AssertionConcern.AssertArgumentFalse(EhNenhum(segmentacao), "A segmentação 'Nenhum' não pode ser alterada nem desativada.");
			// The id and version come from the stored record, not the DTO, so the caller can
			// change only Ativo and Descricao.
			var entity = SegmentacaoFactory.Init()
				.SetarId(segmentacao.Id)
				.SetarVersao(segmentacao.Versao)
				.SetarAtivo(dto.Ativo)
				.SetarDescricao(dto.Descricao)
				.Criar();
			_segmentacaoRepositoryWrite.Update(entity);
			return await Task.Factory.StartNew(() => SegmentacaoProjection.ProjectedAsDto(entity));
		}

        public async Task<SegmentacaoDto> Ativar(SegmentacaoDto dto)
        {
            return await AlterarSituacao(dto, true);
        }

        public async Task<SegmentacaoDto> Desativar(SegmentacaoDto dto)
        {
            return await AlterarSituacao(dto, false);
        }
        
        private async Task<SegmentacaoDto> AlterarSituacao(SegmentacaoDto dto, bool ativo)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "SegmentacaoDto");
            // The incoming DTO is changed in place, so the caller's object keeps the new Ativo
            // value even if Atualizar then throws on one of its assertions.
            dto.Ativo = ativo;
            return await Atualizar(dto);
        }

        public IEnumerable<SegmentacaoDto> Obter()
		{
			// Keeps only active records. 'Nenhum' is not excluded here, so it appears if it is
			// active.
			return _segmentacaoRepositoryRead.GetAll().Where(x => x.Ativo).ProjectedAsCollectionDto();
		}

		public IEnumerable<SegmentacaoDto> ObterTodos()
		{
			// Returns both active and inactive records, except 'Nenhum'.
			return _segmentacaoRepositoryRead.GetAll().Where(x => !EhNenhum(x)).ProjectedAsCollectionDto();
		}

		private Segmentacao Localizar(string id)
		{
			// Compares the string form of each stored Id with the given id, so the id must be
			// written exactly as Id.ToString() writes it. If nothing matches, the result is null,
			// which Atualizar rejects.
			return _segmentacaoRepositoryRead.GetAll().FirstOrDefault(x => x.Id.ToString().Equals(id));
		}

		private static bool EhNenhum(Segmentacao segmentacao)
		{
			return segmentacao.IsNotNull() && DescricaoNenhum.Equals(segmentacao.Descricao, StringComparison.OrdinalIgnoreCase);
		}
    }
}
