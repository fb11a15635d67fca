/*
 * Copies a status type's code, description and colour into TipoStatusContratoDto, turning a
 * missing description or colour into an empty string.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
	public static class TipoStatusContratoProjection
	{
		/// <summary>
		/// tipoStatus itself is read without a null check, unlike the StatusContrato projection, so
		/// callers must pass a value.
		/// </summary>
		public static TipoStatusContratoDto ProjectedAsDto( this TipoStatusContrato tipoStatus )
		{
			return new TipoStatusContratoDto
			{
				Codigo = tipoStatus.Codigo,
				Descricao = tipoStatus.Descricao.ToStringEmptyWhenNull(),
				Cor = tipoStatus.Cor.ToStringEmptyWhenNull()
			};
		}
	}
}
