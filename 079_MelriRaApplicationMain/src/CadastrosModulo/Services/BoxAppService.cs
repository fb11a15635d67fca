/*
 * Plugs Box conversions into the generic CrudAtivarDesativarAppService base. The base receives the
 * read and write repositories, and it calls these overrides to turn DTOs into entities and
 * entities back into DTOs, for single items and for lists. All of the mapping itself is delegated
 * to BoxProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class BoxAppService : CrudAtivarDesativarAppService<Box, BoxDto>, IBoxAppService
	{
		#region Constructor

		public BoxAppService(IRepositoryRead<Box> boxRepositoryRead, IRepositoryWrite<Box> boxRepositoryWrite) : base(boxRepositoryRead, boxRepositoryWrite)
		{
		}

		#endregion

		#region IApplicationService Members

		protected override Box Morfar(BoxDto dto)
		{
			return BoxProjection.Morfar(dto);
		}

		protected override BoxDto Projetar(Box objeto)
		{
			return BoxProjection.ProjectedAsDto(objeto);
		}

		/// <summary>
		/// The whole sequence goes to BoxProjection in a single call.
		/// </summary>
		protected override IEnumerable<BoxDto> Projetar(IEnumerable<Box> lista)
		{
			return BoxProjection.ProjectedAsCollectionDto(lista);
		}

		#endregion
	}
}
