/*
 * Maps Jornada aggregates and their BicoJornada entries to DTOs and back. The outbound path fills
 * the DTO fields, projects the nested Bicos through the collection overload, then passes the
 * result to EntityProjection. The inbound Morfar path parses string ids into ObjectIds and
 * rebuilds each BicoJornada before constructing the Jornada. Collection overloads materialise the
 * input once and return a deferred Select, so each item is projected every time the result is
 * enumerated.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class JornadaProjection
    {
        public static JornadaDto ProjectedAsDto(this Jornada jornada)
        {
            // A null jornada yields the JornadaDtoNull object instead of a null reference.
            if (HelperObject.IsNull(jornada)) { return new JornadaDtoNull(); }

            var jornadaDto = new JornadaDto
            {
                DataHoraAbertura = jornada.Abertura,
                DataHoraFechamento = jornada.Fechamento,
                Bicos = jornada.Bicos.ProjectedAsCollectionDto()
            };

            // The cast back throws InvalidCastException if EntityProjection returns an object that
            // is not a JornadaDto.
            return (JornadaDto)EntityProjection.ProjectedAsDto(jornadaDto, jornada);
        }

        public static IEnumerable<JornadaDto> ProjectedAsCollectionDto(this IEnumerable<Jornada> jornadas)
        {
            var jornadasList = HelperIEnumerable.ToListEmptyWhenNull(jornadas);
            if (!jornadasList.Any()) { return Enumerable.Empty<JornadaDto>(); }

            return jornadasList.Select(j => j.ProjectedAsDto());
        }

        public static IEnumerable<BicoJornadaDto> ProjectedAsCollectionDto(this IEnumerable<BicoJornada> bicos)
        {
            var bicosList = HelperIEnumerable.ToListEmptyWhenNull(bicos);
            if (!bicosList.Any()) { return Enumerable.Empty<BicoJornadaDto>(); }

            return bicosList.Select(b => b.ProjectedAsDto());
        }

        public static BicoJornadaDto ProjectedAsDto(this BicoJornada bico)
        {
            return new BicoJornadaDto
            {
                NumeroTanque = bico.NumeroTanque,
                NumeroBomba = bico.NumeroBomba,
                BicoReferencia = bico.BicoReferencia.ToStringEmptyWhenDefault(),
                Combustivel = bico.Combustivel.ToStringEmptyWhenNull(),
                EncerranteInicial = bico.EncerranteInicial,
                EncerranteFinal = bico.EncerranteFinal,
                Numero = bico.Numero
            };
        }

        public static Jornada Morfar(this JornadaDto jornadaDto, string idEmpresa)
        {
            // A blank or whitespace Id becomes ObjectId.Empty; any other value must be a valid
            // ObjectId string, or Parse throws.
            var id = string.IsNullOrWhiteSpace(jornadaDto.Id) ? ObjectId.Empty : ObjectId.Parse(jornadaDto.Id);

            // idEmpresa is parsed without a blank check, so it must hold a valid ObjectId string.
            return new Jornada(ObjectId.Parse(idEmpresa), jornadaDto.DataHoraAbertura,
                jornadaDto.DataHoraFechamento, jornadaDto.Bicos.MorfarCollection(), id);
        }

        public static IEnumerable<BicoJornada> MorfarCollection(this IEnumerable<BicoJornadaDto> bicosDto)
        {
            var bicosDtoList = HelperIEnumerable.ToListEmptyWhenNull(bicosDto);
            if (!bicosDtoList.Any()) { return Enumerable.Empty<BicoJornada>(); }

            return bicosDtoList.Select(b => b.Morfar());
        }

        public static BicoJornada Morfar(this BicoJornadaDto bicoDto)
        {
            // BicoReferencia is parsed strictly. Because MorfarCollection uses a deferred Select,
            // a bad value throws only when the bico sequence is enumerated.
            return new BicoJornada(bicoDto.Combustivel, bicoDto.NumeroTanque, bicoDto.NumeroBomba,
                ObjectId.Parse(bicoDto.BicoReferencia), bicoDto.Numero, bicoDto.EncerranteInicial, bicoDto.EncerranteFinal);
        }
    }
}
