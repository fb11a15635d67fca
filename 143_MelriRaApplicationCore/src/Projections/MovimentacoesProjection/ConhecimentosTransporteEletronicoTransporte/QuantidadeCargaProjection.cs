/*
 * Maps cargo quantity records (QuantidadeCarga) to QuantidadeCargaDto and back. Quantidade, Valor,
 * TipoMedida and UnidadeMedidaCarga are copied as they are, with no string normalization. A
 * missing entity becomes a default DTO, while a missing DTO becomes null. The collection variants
 * turn a null or empty input into Enumerable.Empty and otherwise apply the single-item mapping
 * lazily through Select.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class QuantidadeCargaProjection
    {
        public static QuantidadeCargaDto ProjectedAsDto(this QuantidadeCarga quantidadeCarga)
        {
            if (!quantidadeCarga.IsNull())
            {
                return new QuantidadeCargaDto()
                {
                    Quantidade = quantidadeCarga.Quantidade,
                    Valor = quantidadeCarga.Valor,
                    TipoMedida = quantidadeCarga.TipoMedida,
                    UnidadeMedidaCarga = quantidadeCarga.UnidadeMedidaCarga
                };
            }

            return new QuantidadeCargaDto();
        }

        /// <summary>
        /// Callers must use the name ProjectedAsCollecionDto as spelled; it plays the same role as
        /// ProjectedAsCollectionDto in the sibling projections.
        /// </summary>
        public static IEnumerable<QuantidadeCargaDto> ProjectedAsCollecionDto(this IEnumerable<QuantidadeCarga> quantidadesCarga)
        {
            var quantidadesCargaList = quantidadesCarga.ToListEmptyWhenNull();

            if (!quantidadesCargaList.Any())
                return Enumerable.Empty<QuantidadeCargaDto>();

            // Each element maps to exactly one DTO, in the same order; the mapping runs only when
            // the result is enumerated.
            return quantidadesCargaList.Select(ProjectedAsDto);
        }

        public static QuantidadeCarga Morfar(this QuantidadeCargaDto dto)
        {
            if (!dto.IsNull())
            {
                return QuantidadeCarga
                    .Criar()
                    .ComQuantidade(dto.Quantidade)
                    .ComUnidadeMedidaCarga(dto.UnidadeMedidaCarga)
                    .ComValor(dto.Valor)
                    .ComTipoMedida(dto.TipoMedida)
                    .Build();
            }

            // Returning null instead of an empty entity lets callers tell a missing DTO apart from
            // one holding zero values.
            return null;
        }

        public static IEnumerable<QuantidadeCarga> MorfarCollection(this IEnumerable<QuantidadeCargaDto> dtos)
        {
            var dtosList = dtos.ToListEmptyWhenNull();

            if (!dtosList.Any())
                return Enumerable.Empty<QuantidadeCarga>();

            return dtosList.Select(Morfar);
        }
    }
}
