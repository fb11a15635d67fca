/*
 * Converts Room aggregates to RoomDto objects and back, including sequences of them. The nested
 * addons, children ages, daily rates and guest are delegated to their own projections in both
 * directions, so a room DTO carries a full tree of DTOs. Adults, Children and MealPlan are copied
 * as they are, while the dates, identifiers, status, remark and total pass through
 * ToStringOrEmpty. Both collection methods return an empty sequence when the input has no items
 * and otherwise map lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class RoomProjection
    {
        public static RoomDto ProjectedAsDto(this Room room)
        {
            return new RoomDto
                {
                    Addons = room.Addons.ProjectedAsCollectionDto(),
                    Adults = room.Adults,
                    AgeChildren = room.AgeChildren.ProjectedAsCollectionDto(),
                    ArrivalDate = room.ArrivalDate.ToStringOrEmpty(),
                    Children = room.Children,
                    DailyRates = room.DailyRates.ProjectedAsCollectionDto(),
                    DepartureDate = room.DepartureDate.ToStringOrEmpty(),
                    Guest = room.Guest.ProjectedAsDto(),
                    MealPlan = room.MealPlan,
                    Remark = room.Remark.ToStringOrEmpty(),
                    RoomLocatorId = room.RoomLocatorId.ToStringOrEmpty(),
                    RoomTypeId = room.RoomTypeId.ToStringOrEmpty(),
                    IdHunit = room.IdHunit.ToStringOrEmpty(),
                    Status = room.Status.ToStringOrEmpty(),
                    TotalValue = room.TotalValue.ToStringOrEmpty()
                };
        }

        public static IEnumerable<RoomDto> ProjectedAsCollectionDto(this IEnumerable<Room> rooms)
        {
            // The list is built once, so the emptiness check and the later Select read the same
            // items.
            var collection = rooms.ToListEmptyWhenNull();

            if (!collection.Any())
            {
                return Enumerable.Empty<RoomDto>();
            }

            return collection.Select(ProjectedAsDto);
        }


        public static Room Morfar(this RoomDto dto)
        {
            // Each nested collection is converted through its MorfarCollection before being passed
            // to its Com method, mirroring the outbound projection field by field.
            return Room
                .Criar()
                .ComAddons(dto.Addons.MorfarCollection())
                .ComAdults(dto.Adults)
                .ComAgeChildren(dto.AgeChildren.MorfarCollection())
                .ComArrivalDate(dto.ArrivalDate)
                .ComChildren(dto.Children)
                .ComDailyRates(dto.DailyRates.MorfarCollection())
                .ComDepartureDate(dto.DepartureDate)
                .ComGuest(dto.Guest.Morfar())
                .ComIdHunit(dto.IdHunit)
                .ComMealPlan(dto.MealPlan)
                .ComRemark(dto.Remark)
                .ComRoomLocatorId(dto.RoomLocatorId)
                .ComRoomTypeId(dto.RoomTypeId)
                .ComStatus(dto.Status)
                .ComTotalValue(dto.TotalValue);
        }

        public static IEnumerable<Room> MorfarCollection(this IEnumerable<RoomDto> rooms)
        {
            // Unlike the outbound method, Select here runs over the original rooms argument, not
            // over the list built for the emptiness test.
            return !rooms.ToListEmptyWhenNull().Any()
                ? Enumerable.Empty<Room>()
                : rooms.Select(Morfar);
        }
    }
}
