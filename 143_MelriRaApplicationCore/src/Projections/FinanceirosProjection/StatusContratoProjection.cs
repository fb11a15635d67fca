/*
 * Projects a contract status into StatusContratoDto by wrapping the projection of its
 * TipoStatusContrato. A null status returns StatusContratoDtoNull instead.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
	public static class StatusContratoProjection
	{
		public static StatusContratoDto ProjectedAsDto( this StatusContrato status )
		{
			if (!status.IsNull())
			{
				return new StatusContratoDto
				{
					TipoStatusContrato = status.Status.ProjectedAsDto()
				};
			}
			
			return new StatusContratoDtoNull();
		}
	}
}
