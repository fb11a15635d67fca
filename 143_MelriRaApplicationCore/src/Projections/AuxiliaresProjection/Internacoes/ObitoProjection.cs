/*
 * Maps death records between the Obito domain type and ObitoDto, one at a time or as sequences. A
 * missing entity projects to an ObitoDtoNull, and an ObitoDtoNull morphs back to null. Callers on
 * the domain side must therefore expect null elements. The collection methods return lazy LINQ
 * sequences, so each element is converted only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes
{
    public static class ObitoProjection
    {
        /// <summary>
        /// VeterinarioReferencia becomes an empty string when it holds its type's default value.
        /// Causa, Relatorio and Usuario become empty strings instead of null.
        /// </summary>
        public static ObitoDto ProjectedAsDto(this Obito obito)
        {
            if (obito.IsNull())
            {
                return new ObitoDtoNull();
            }

            if (!obito.IsNull())
                return new ObitoDto
                {
                    VeterinarioReferencia = obito.VeterinarioReferencia.ToStringEmptyWhenDefault(),
                    DataHora = obito.DataHora,
                    Causa = obito.Causa.ToStringEmptyWhenNull(),
                    Relatorio = obito.Relatorio.ToStringEmptyWhenNull(),
                    Usuario = obito.Usuario.ToStringEmptyWhenNull()
                };
            return new ObitoDtoNull();
        }

        /// <summary>
        /// An ObitoDtoNull gives null. Otherwise each DTO field goes to its factory setter,
        /// including the string VeterinarioReferencia as it stands, and Criar returns the entity.
        /// </summary>
        public static Obito Morfar(this ObitoDto obitoDto)
        {
            if (!obitoDto.Is<ObitoDtoNull>())
            {
                return FluentFactory<ObitoFactory>
                    .Init()
                    .SetarVeterinarioReferencia(obitoDto.VeterinarioReferencia)
                    .SetarDataHora(obitoDto.DataHora)
                    .SetarCausa(obitoDto.Causa)
                    .SetarRelatorio(obitoDto.Relatorio)
                    .SetarUsuario(obitoDto.Usuario)
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<Obito> MorfarCollection(this IEnumerable<ObitoDto> altasDto)
        {
            // The list built here only tests for items. The Select then runs over the original
            // sequence, so a non-empty input is read again when the result is enumerated.
            if (altasDto.ToListEmptyWhenNull().Any())
            {
                return
                    altasDto.Select(entradaDto => entradaDto.Morfar());
            }
            return Enumerable.Empty<Obito>();
        }

        public static IEnumerable<ObitoDto> ProjectedAsCollectionDto(this IEnumerable<Obito> altas)
        {
            var entradas = altas.ToListEmptyWhenNull();
            if (entradas.Any())
            {
                return
                    entradas
                        .Select(obito => obito.ProjectedAsDto());
            }
            // A null or empty input gives an empty List<ObitoDtoNull>, typed as
            // IEnumerable<ObitoDto> through covariance.
            IEnumerable<ObitoDto> list = new List<ObitoDtoNull>();
            return list;
        }
    }
}
