/*
 * Wraps a sequence of room entries. A Rooms becomes a RoomsDto whose Room property is filled by
 * the room collection projection, and Morfar rebuilds a Rooms through Criar and ComRoom from the
 * DTO's room list. The collection methods return an empty sequence when the input has no items and
 * otherwise map lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class RoomsProjection
    {
        public static RoomsDto ProjectedAsDto(this Rooms rooms)
        {
            return new RoomsDto
                {
                    Room = rooms.Room.ProjectedAsCollectionDto()
                };
        }

        public static IEnumerable<RoomsDto> ProjectedAsCollectionDto(this IEnumerable<Rooms> rooms)
        {
            var collection = rooms.ToListEmptyWhenNull();

            if (!collection.Any())
            {
                return Enumerable.Empty<RoomsDto>();
            }

            return collection.Select(ProjectedAsDto);
        }


        public static Rooms Morfar(this RoomsDto dto)
        {
            return Rooms
                .Criar()
                .ComRoom(dto.Room.MorfarCollection());
        }

        public static IEnumerable<Rooms> MorfarCollection(this IEnumerable<RoomsDto> rooms)
        {
            // Emptiness is tested on a list copy, and Select then maps the original rooms
            // argument.
            return !rooms.ToListEmptyWhenNull().Any()
                ? Enumerable.Empty<Rooms>()
                : rooms.Select(Morfar);
        }
    }
}
