/*
 * Converts CodigoDescricao code/description pairs to DTOs and back, one at a time or as sequences.
 * The collection methods call the single-item methods for each element, so null handling is
 * decided there: projecting to a DTO accepts a null entity, while converting back reads the DTO
 * without a null check.
 */
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class CodigoDescricaoProjection
    {
        /// <summary>
        /// A null entity yields an empty DTO rather than null, so the collection projection below
        /// never yields null items.
        /// </summary>
        public static CodigoDescricaoDto ProjectedAsDto(this CodigoDescricao codigoDescricao)
        {
            if (codigoDescricao != null)
            {
                return new CodigoDescricaoDto
                {
                    Codigo = codigoDescricao.Codigo,
                    Descricao = codigoDescricao.Descricao
                };
            }

            return new CodigoDescricaoDto();
        }

        public static IEnumerable<CodigoDescricaoDto> ProjectedAsCollectionDto(this IEnumerable<CodigoDescricao> codigosDescricao)
        {
            var lista = codigosDescricao.ToListEmptyWhenNull();

            // Empty input returns a built list. Otherwise the Select below is lazy and runs the
            // projection again on every enumeration.
            if (!lista.Any())
            {
                return new List<CodigoDescricaoDto>();
            }

            return lista.Select(x => x.ProjectedAsDto());
        }

        /// <summary>
        /// Expects a non-null DTO, because reading Codigo from null throws NullReferenceException.
        /// </summary>
        public static CodigoDescricao Morfar(this CodigoDescricaoDto codigoDescricaoDto)
        {
            return FluentFactory<CodigoDescricacaoFactory>.Init()
                .SetarCodigo(codigoDescricaoDto.Codigo)
                .SetarDescricao(codigoDescricaoDto.Descricao)
                .Criar();
        }

        public static IEnumerable<CodigoDescricao> MorfarCollection(this IEnumerable<CodigoDescricaoDto> listaCodigoDescricao)
        {
            return listaCodigoDescricao.Select(x => x.Morfar());
        }
    }
}
