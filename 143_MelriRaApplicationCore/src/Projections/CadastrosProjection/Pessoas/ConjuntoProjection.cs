/*
 * Converts Conjunto aggregates to ConjuntoDto and back. The main and secondary vehicles are handed
 * to the VeiculoProjection extensions. A null entity becomes a ConjuntoDtoNull, and a
 * ConjuntoDtoNull becomes null again, so an absent value survives a round trip without null checks
 * on the DTO side.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ConjuntoProjection
    {
        public static ConjuntoDto ProjectedAsDto(this Conjunto conjunto)
        {
            if (HelperObject.IsNull(conjunto))
                return new ConjuntoDtoNull();

            var conjuntoDto = new ConjuntoDto
            {
                Descricao = conjunto.Descricao.ToStringEmptyWhenNull(),
                VeiculoPrincipal = conjunto.VeiculoPrincipal.ProjectedAsDto(),
                VeiculosSecundarios = conjunto.VeiculosSecundarios.ProjectedAsCollectionDto().ToList()
            };

            return conjuntoDto;
        }

        public static IEnumerable<ConjuntoDto> ProjectedAsCollectionDto(this IEnumerable<Conjunto> conjuntos)
        {
            var conjuntosList = conjuntos.ToListEmptyWhenNull();

            if (conjuntosList.Any())
            {
                var conjuntosDto = conjuntosList.Select(c => c.ProjectedAsDto()).ToList();
                return conjuntosDto;
            }

            return Enumerable.Empty<ConjuntoDto>();
        }

        public static Conjunto Morfar(this ConjuntoDto conjuntoDto)
        {
            if (HelperObject.Is<ConjuntoDtoNull>(conjuntoDto))
                return null;

            // The secondary vehicles arrive as a lazy Select, so Morfar runs on each VeiculoDto
            // only when the constructor or later code enumerates them.
            var conjunto = new Conjunto(
                conjuntoDto.Descricao,
                conjuntoDto.VeiculoPrincipal.Morfar(),
                conjuntoDto.VeiculosSecundarios.MorfarCollection());

            return conjunto;
        }

        public static IEnumerable<Conjunto> MorfarCollection(this IEnumerable<ConjuntoDto> conjuntosDto)
        {
            var conjuntoDtoList = conjuntosDto.ToListEmptyWhenNull();

            // There is no ToList here, unlike ProjectedAsCollectionDto, so each enumeration of the
            // result calls Morfar again and builds new Conjunto objects.
            if (conjuntoDtoList.Any())
                return conjuntoDtoList.Select(c => c.Morfar());

            return Enumerable.Empty<Conjunto>();
        }
    }
}
