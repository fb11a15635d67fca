/*
 * Maps fuel-dispense records (Abastecimento) onto the DTO used by the mobile side, one record at a
 * time or as a sequence. Dates become fixed-pattern text and product fields become strings, while
 * pump, nozzle, tank and money values are copied unchanged.
 */
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
	public static class AbastecimentoMobileProjection
	{
		/// <summary>
		/// Assumes abastecimento is not null: its members are read without any check. Both dates
		/// use "dd/MM/yyyy HH:mm", which gives a two-digit day and month, a four-digit year and a
		/// 24-hour time without seconds. In .NET the "/" and ":" in that pattern are replaced by
		/// the current culture's separators.
		/// </summary>
		public static AbastecimentoMobileDto ProjectectAsMobileDto(this Abastecimento abastecimento)
		{
			return new AbastecimentoMobileDto
			{
				IdAbastecimento = abastecimento.Id,
				NumeroBico = abastecimento.NumeroDoBicoNoSoftware,
				ProdutoServicoEmpresaReferencia = abastecimento.IdProduto.ToStringEmptyWhenNull(),
				CombustivelDescricao = abastecimento.DescricaoProduto.ToStringEmptyWhenNull(),
				DataHora = abastecimento.DataHora.ToString("dd/MM/yyyy HH:mm"),
				DataInclusao = abastecimento.DataInclusao.ToString("dd/MM/yyyy HH:mm"),
				PrecoUnitario = abastecimento.PrecoUnitario,
				Litros = abastecimento.Litros,
				ValorTotal = abastecimento.ValorTotal,
				EncerranteFinal = abastecimento.EncerranteFinal,
				Cliente = abastecimento.Cliente,
				Frentista = abastecimento.Frentista,
				NumeroBomba = abastecimento.NumeroDaBomba,
				NumeroTanque = abastecimento.NumeroDoTanque
			};
		}

		public static IEnumerable<AbastecimentoMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Abastecimento> abastecimentos)
		{
			// The list is built right away, but the Select below runs lazily, so each DTO is built
			// only when the result is enumerated.
			var abastecimentosList = abastecimentos.ToListEmptyWhenNull();

			return (!abastecimentosList.Any() ? Enumerable.Empty<AbastecimentoMobileDto>() :
				abastecimentosList.Select(ProjectectAsMobileDto));
		}
	}
}
