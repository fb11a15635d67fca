/*
 * Maps a TotalParcelas aggregate onto a TotalDto as an extension method, handing back a
 * TotalDtoNull instance rather than null when there is nothing to map.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{   public static class TotalParcelasProjection
    {
        public static TotalDto ProjectedAsDto(this TotalParcelas totalParcelas)
        {
            // TotalPago is read from TotalQuitado, while the other three totals copy across under
            // matching names.
            return !HelperObject.IsNull(totalParcelas)
                ? new TotalDto()
                {
                    TotalAtrasado = totalParcelas.TotalAtrasado
                    , TotalPendente = totalParcelas.TotalPendente
                    , TotalEmAberto = totalParcelas.TotalEmAberto
                    , TotalPago = totalParcelas.TotalQuitado
                }
                : new TotalDtoNull();
        }
    }
}
