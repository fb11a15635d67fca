/*
 * Copies the four measures Peso, Altura, Largura and Comprimento between Dimencoes and
 * DimencoesDto in both directions, with no conversion.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class DimencoesProjection
    {
        /// <summary>
        /// Neither method here checks for null, so a null argument throws NullReferenceException on
        /// its first member read.
        /// </summary>
        public static DimencoesDto ProjectedAsDto(this Dimencoes dimencoes)
        {
            return new DimencoesDto
            {
                Peso = dimencoes.Peso,
                Altura = dimencoes.Altura,
                Largura = dimencoes.Largura,
                Comprimento = dimencoes.Comprimento,
            };
        }

        public static Dimencoes Morfar(this DimencoesDto dto)
        {
            return
                Dimencoes.Criar()
                .ComPeso(dto.Peso)
                .ComAltura(dto.Altura)
                .ComComprimento(dto.Comprimento)
                .ComLargura(dto.Largura);
        }
    }
}
