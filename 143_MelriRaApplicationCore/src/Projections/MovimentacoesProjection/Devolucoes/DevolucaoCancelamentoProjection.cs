/*
 * Maps a sale-cancellation record to a CancelamentoDevolucaoDto, returning a
 * CancelamentoDevolucaoDtoNull object instead of null when there is no record.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class DevolucaoCancelamentoProjection
    {
        public static CancelamentoDevolucaoDto ProjectedAsDto(this RegistroVendaCancelamento cancelamento)
        {
            // A missing cancellation gives the null-object DTO, so callers such as the devolution
            // projection can assign it without checking for null.
            if (!cancelamento.IsNotNull()) return new CancelamentoDevolucaoDtoNull();
            
            var dto = new CancelamentoDevolucaoDto
            {
                DataHora = cancelamento.DataHora,
                NomeUsuario = cancelamento.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
            };

            return dto;
        }
    }
}
