/*
 * Adds a unit of measure through a plain write repository, without the CRUD base class used by Box
 * and Profissao. The DTO is checked and then mapped to an entity by UnidadeMedidaProjection. The
 * entity is then passed to the repository and projected back to a DTO.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class UnidadeMedidaAppService : IUnidadeMedidaAppService
	{
		private readonly IRepositoryBaseWrite<UnidadeMedida> _unidadeMedidaRepositoryWrite;

		public UnidadeMedidaAppService(IRepositoryBaseWrite<UnidadeMedida> unidadeMedidaRepositoryWrite)
		{
			_unidadeMedidaRepositoryWrite = unidadeMedidaRepositoryWrite;
		}

		public async Task<UnidadeMedidaDto> Adicionar(UnidadeMedidaDto unidadeMedidaDto)
		{
			AssertionConcern.AssertArgumentNotNull(unidadeMedidaDto, "UnidadeMedidaDto");

			var unidadeMedida = UnidadeMedidaProjection.Morfar(unidadeMedidaDto);

			_unidadeMedidaRepositoryWrite.Add(unidadeMedida);

			// The projection runs after Add, so the returned DTO shows the entity as it stands
			// after that call, not the raw input.
			return await Task.Factory.StartNew(() => UnidadeMedidaProjection.ProjectedAsDto(unidadeMedida));
		}
	}
}
