/*
 * Supplies the FormatoAro-specific parts of the generic CRUD service. FormatoAroProjection does
 * the conversions both ways: from DTO to domain object, and from one domain object or a list of
 * them to DTOs. The read and write repositories go straight to the base class unchanged. The two
 * DTO helpers do no lookups of their own.
 */
using MelriRa.Application.Core.Constants;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.CommonModulo;
using MelriRa.Application.Core.Extensions;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Application.Main.Dto.Common;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormatosAro;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	public class FormatoAroAppService : CrudAppService<FormatoAro, FormatoAroDto>, IFormatoAroAppService
	{
		public FormatoAroAppService(IRepositoryRead<FormatoAro> formatoAroRepositoryRead,
			IRepositoryWrite<FormatoAro> formatoAroRepositoryWrite)
			: base(formatoAroRepositoryRead, formatoAroRepositoryWrite)
		{
		}

		protected override FormatoAro Morfar(FormatoAroDto dto)
		{
			return FormatoAroProjection.Morfar(dto);
		}

		protected override FormatoAroDto Projetar(FormatoAro objeto)
		{
			return FormatoAroProjection.ProjectedAsDto(objeto);
		}

		protected override IEnumerable<FormatoAroDto> Projetar(IEnumerable<FormatoAro> lista)
		{
			return FormatoAroProjection.ProjectedAsCollectionDto(lista);
		}

		/// <summary>
		/// Returns the caller's DTO unchanged, wrapped in a task started with
		/// Task.Factory.StartNew.
		/// </summary>
		public Task<FormatoAroDto> PreencherDto(FormatoAroDto dto)
		{
			return Task.Factory.StartNew(() => dto);
		}

		/// <summary>
		/// Returns a new, empty FormatoAroDto on a task, with no repository access.
		/// </summary>
		public Task<FormatoAroDto> ObterDto()
		{
			return Task.Factory.StartNew(() => new FormatoAroDto());
		}
	}
}
