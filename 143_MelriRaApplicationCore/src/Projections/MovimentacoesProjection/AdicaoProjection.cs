/*
 * Converts import additions between the domain Adicao and AdicaoDto, one item at a time or as
 * collections. A null entity becomes the AdicaoDtoNull null object, and that null object maps back
 * to a null entity. An empty entity collection becomes an empty List<AdicaoDtoNull>, which
 * MorfarCollection recognises and turns into null instead of an empty sequence.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class AdicaoProjection
    {
        /// <summary>
        /// String fields go through ToStringEmptyWhenNull so the DTO carries strings where the
        /// entity may hold null; numeric fields are copied as they are.
        /// </summary>
        public static AdicaoDto ProjectedAsDto(this Adicao adicao)
        {
            if (adicao.IsNull())
                return new AdicaoDtoNull();

            return new AdicaoDto
            {
                Numero = adicao.Numero,
                CodigoFabricante = adicao.CodigoFabricante.ToStringEmptyWhenNull(),
                NumeroDrawback = adicao.NumeroDrawback.ToStringEmptyWhenNull(),
                Sequencia = adicao.Sequencia,
                ValorDesconto = adicao.ValorDesconto,
            };
        }

        public static Adicao Morfar(this AdicaoDto adicaoDto)
        {
            // The null-object DTO is the marker for an absent addition, so it maps back to null
            // rather than to an entity built from empty values.
            if(adicaoDto.Is<AdicaoDtoNull>())
                return null;

            return FluentFactory<AdicaoFactory>.Init()
                                               .SetarNumero(adicaoDto.Numero)
                                               .SetarCodigoFabricante(adicaoDto.CodigoFabricante)
                                               .SetarSequencia(adicaoDto.Sequencia)
                                               .SetarValorDesconto(adicaoDto.ValorDesconto)
                                               .SetarNumeroDrawback(adicaoDto.NumeroDrawback)
                                               .Criar();
        }

        public static IEnumerable<Adicao> MorfarCollection(this IEnumerable<AdicaoDto> adicoesDtos)
        {
            // The empty result of ProjectedAsCollectionDto is typed List<AdicaoDtoNull>, which
            // this check tests for and turns into null; any other input is mapped lazily, so each
            // Morfar runs only when the result is enumerated.
            if (!adicoesDtos.Is<IEnumerable<AdicaoDtoNull>>())
                return adicoesDtos.Select(a => a.Morfar());

            return null;
        }

        public static IEnumerable<AdicaoDto> ProjectedAsCollectionDto(this IEnumerable<Adicao> adicoes)
        {
            // Materialising once lets Any and Select share the same list instead of enumerating
            // the source twice.
            var adicoesLista = adicoes.ToListEmptyWhenNull();

            if (adicoesLista.Any())
                return adicoesLista.Select(ProjectedAsDto);

            // The list is typed with the null-object element so MorfarCollection can tell this
            // empty result apart; covariance lets it be returned as IEnumerable<AdicaoDto>.
            IEnumerable<AdicaoDto> retornoVazio = new List<AdicaoDtoNull>();

            return retornoVazio;
        }
    }
}
