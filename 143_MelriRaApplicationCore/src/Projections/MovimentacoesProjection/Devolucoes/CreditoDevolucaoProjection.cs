/*
 * Converts a CreditoDevolucao domain object into its DTO with the user name and timestamp, and
 * returns a CreditoDevolucaoDtoNull object when the input is null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class CreditoDevolucaoProjection
    {
        public static CreditoDevolucaoDto ProjectedAsDto(this CreditoDevolucao credito)
        {
            // DataHora goes straight to Data, and a null user name becomes an empty string through
            // the final null-coalescing step.
            if (!credito.IsNull())
                return new CreditoDevolucaoDto
                {
                    NomeUsuario = credito.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    Data = credito.DataHora
                };

            return new CreditoDevolucaoDtoNull();
        }
    }
}
