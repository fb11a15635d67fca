/*
 * Maps a cash-flow aggregate into two read models: the full FluxoCaixaDto and the narrower
 * SaldoContaAnualDto. Both public methods copy scalar fields and send the pending and regular item
 * lists through the same private collection projection. That projection converts each item with
 * the private per-item mapper. Each call builds fresh DTOs, and no state is shared between calls.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
	public static class FluxoCaixaProjection
	{
		public static FluxoCaixaDto ProjectedAsDto( this MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa.FluxoCaixa fluxoCaixa )
		{
			return new FluxoCaixaDto
			{
				DataInicial = fluxoCaixa.DataInicial,
				DataFinal = fluxoCaixa.DataFinal,
				Consolidado = fluxoCaixa.Consolidado,
				ContaId = fluxoCaixa.ContaReferencia.ToStringEmptyWhenDefault(),
				DataSaldoAnterior = fluxoCaixa.DataSaldoAnterior,
				Saldo = fluxoCaixa.Saldo,
				ItensPendentes = fluxoCaixa.ItensPendentes.ProjectedAsCollectionDto(),
				Itens = fluxoCaixa.Itens.ProjectedAsCollectionDto(),
				ValorAtrasoPagar = fluxoCaixa.ValorAtrasoPagar,
				ValorAtrasoPagarCorrigido = fluxoCaixa.ValorAtrasoPagarCorrigido,
				ValorAtrasoReceber = fluxoCaixa.ValorAtrasoReceber,
				ValorAtrasoReceberCorrigido = fluxoCaixa.ValorAtrasoReceberCorrigido,
				ValorChequeEmitidoPreDatado = fluxoCaixa.ValorChequeEmitidoPreDatado,
				ValorChequeRecebidoPreDatado = fluxoCaixa.ValorChequeRecebidoPreDatado
			};
		}

		/// <summary>
		/// Both public projections use this. The items are first materialized into a list. A
		/// non-empty list comes back as a deferred Select, so the per-item mapping runs each time
		/// the result is enumerated. An empty list yields Enumerable.Empty instead.
		/// </summary>
		private static IEnumerable<FluxoCaixaItemDto> ProjectedAsCollectionDto( this IEnumerable<FluxoCaixaItem> itens )
		{
			var fluxosCaixa = itens.ToListEmptyWhenNull();
			if( fluxosCaixa.Any() )
			{
				return fluxosCaixa.Select( ProjectedAsDto );
			}
			return Enumerable.Empty<FluxoCaixaItemDto>();
		}

		private static FluxoCaixaItemDto ProjectedAsDto( this FluxoCaixaItem fluxoCaixaItem )
		{
			return new FluxoCaixaItemDto
			{
				Data = fluxoCaixaItem.Data,
				Receber = fluxoCaixaItem.Receber,
				Pagar = fluxoCaixaItem.Pagar,
				Saldo = fluxoCaixaItem.Saldo,
				SaldoAnterior = fluxoCaixaItem.SaldoAnterior,
				SaldoFinal = fluxoCaixaItem.SaldoFinal
			};
		}
		
		/// <summary>
		/// Carries the same period, account and item data as ProjectedAsDto, but leaves out the
		/// balance, the previous-balance date, the overdue amounts and the post-dated cheque
		/// values.
		/// </summary>
		public static SaldoContaAnualDto ProjectedAsSaldoContaAnualDto( this MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa.FluxoCaixa fluxoCaixa )
		{
			return new SaldoContaAnualDto
			{
				DataInicial = fluxoCaixa.DataInicial,
				DataFinal = fluxoCaixa.DataFinal,
				Consolidado = fluxoCaixa.Consolidado,
				ContaId = fluxoCaixa.ContaReferencia.ToStringEmptyWhenDefault(),
				ItensPendentes = fluxoCaixa.ItensPendentes.ProjectedAsCollectionDto(),
				Itens = fluxoCaixa.Itens.ProjectedAsCollectionDto()
			};
		}
	}
}
