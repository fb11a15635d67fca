/*
 * Supplies the Profissao mapping hooks for the generic CrudAtivarDesativarAppService base, which
 * owns the repositories and the operations. The base calls Morfar to build an entity from a DTO
 * and calls Projetar to turn single entities or lists back into DTOs. Each hook delegates directly
 * to ProfissaoProjection.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class ProfissaoAppService : CrudAtivarDesativarAppService<Profissao, ProfissaoDto>, IProfissaoAppService
	{
		public ProfissaoAppService(IRepositoryRead<Profissao> profissaoRepositoryRead, IRepositoryWrite<Profissao> profissaoRepositoryWrite) : base(profissaoRepositoryRead, profissaoRepositoryWrite)
		{
		}

		protected override Profissao Morfar(ProfissaoDto dto)
		{
			return ProfissaoProjection.Morfar(dto);
		}

		protected override ProfissaoDto Projetar(Profissao objeto)
		{
			return ProfissaoProjection.ProjectedAsDto(objeto);
		}

		/// <summary>
		/// The list overload hands the sequence to ProfissaoProjection as is.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<ProfissaoDto> Projetar(System.Collections.Generic.IEnumerable<Profissao> lista)
		{
			return ProfissaoProjection.ProjectedAsCollectionDto(lista);
		}
	}
}
