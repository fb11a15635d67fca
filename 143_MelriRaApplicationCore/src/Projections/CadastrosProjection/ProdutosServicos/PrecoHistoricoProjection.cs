/*
 * Projects price-history entries into DTOs that carry the price, the date and a reformatted user
 * name.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class PrecoHistoricoProjection
    {
        #region ProjectedAsDto / Montar o Dto

        public static PrecoHistoricoDto ProjectedAsDto(this PrecoHistorico precoHistorico)
        {
            // The user name is lowercased before PrimeiraLetraMaiuscula is applied, and a null
            // name becomes an empty string.
            var dto = new PrecoHistoricoDto {
                Preco = precoHistorico.Preco,
                Data = precoHistorico.Data,
                NomeUsuario = precoHistorico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty 
            };
            return dto;
        }

        /// <summary>
        /// Null or empty input gives an empty sequence. Otherwise the original sequence is
        /// projected lazily with Select.
        /// </summary>
        public static IEnumerable<PrecoHistoricoDto> ProjectedAsCollectionDto(this IEnumerable<PrecoHistorico> precosHistorico)
        {
            var listPrecosHistorico = precosHistorico.ToListEmptyWhenNull();
            return listPrecosHistorico.Any() 
                        ? precosHistorico.Select(ProjectedAsDto)
                        : Enumerable.Empty<PrecoHistoricoDto>();
        }

        #endregion
    }
}
