/*
 * Converts an AjusteEstoqueMei domain object into its DTO by copying the user name and timestamp,
 * and returns an AjusteEstoqueMeiDtoNull object instead of null when the input is null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class AjusteEstoqueMeiProjection
    {
        public static AjusteEstoqueMeiDto ProjectedAsDto(this AjusteEstoqueMei ajuste)
        {
            // The name is lowercased before PrimeiraLetraMaiuscula runs, and a null name ends as
            // an empty string.
            if (!ajuste.IsNull())
                return new AjusteEstoqueMeiDto
                {
                    NomeUsuario = ajuste.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    Data = ajuste.DataHora
                };

            return new AjusteEstoqueMeiDtoNull();
        }
    }
}
